/*
 * Runs a defensive nut whose shield layer takes damage and healing before the nut's own health,
 * with full, half or worn shield and helmet sprites chosen by shield HP. While its shield is
 * intact and nothing is mounted, the nut polls about every 0.1 s for a shielded zombie within
 * medium range in its row. It pulls that zombie's shield onto itself and, after digestShieldTime,
 * heals by the shield's HP and discards it.
 */
using System.Collections;
using UnityEngine;

public class ScutumTallNut : DefensePlant
{
    #region 盾牌高坚

    [Header("盾牌高坚")]
        [Tooltip("是否拥有盾牌（自身）")]
        public bool isHaveShield = false;
        [Tooltip("是否挂有盾牌（僵尸）")]
        public bool isMountShield = false;
        [Tooltip("销毁盾牌时间")]
        public float digestShieldTime = 40;
        [Tooltip("盾牌最大血量")]
        public int shieldMaxHP = 4000;
        [Tooltip("盾牌当前血量")]
        public int shieldCurrentHP = 4000;
        /// <summary>
        /// Thresholds: 2666 or more shows full sprites, 1333 to 2665 shows half, and below 1333
        /// shows worn.
        /// </summary>
        [Tooltip("盾牌半残血量")]
        public int shieldHalfHP = 2666;
        [Tooltip("盾牌破损血量")]
        public int shieldWornHP = 1333;

        #endregion
        
        #region 盾牌高坚

        [Space]
        [Tooltip("坚果精灵")]
        public SpriteRenderer nutSr;
        [Tooltip("满血状态坚果图像")]
        public Sprite fullNutSprite;
        [Tooltip("半血状态坚果图像")]
        public Sprite halfNutSprite;
        [Tooltip("残缺状态坚果图像")]
        public Sprite wornNutSprite;
        
        [Space]
        [Tooltip("头盔精灵")]
        public SpriteRenderer helmetSr;
        [Tooltip("满血状态头盔图像")]
        public Sprite fullHelmetSprite;
        [Tooltip("半血状态头盔图像")]
        public Sprite halfHelmetSprite;
        [Tooltip("残缺状态头盔图像")]
        public Sprite wornHelmetSprite;
        
        [Space]
        [Tooltip("盾牌精灵")]
        public SpriteRenderer shieldSr;
        [Tooltip("满血状态盾牌图像")]
        public Sprite fullShieldSprite;
        [Tooltip("半血状态盾牌图像")]
        public Sprite halfShieldSprite;
        [Tooltip("残缺状态盾牌图像")]
        public Sprite wornShieldSprite;
        

        private float detectTime = 0.1f;
        /// <summary>
        /// Counts down in DetectShieldUpdate and resets to detectTime at zero, so zombie lookups
        /// happen about every 0.1 s instead of every frame.
        /// </summary>
        private float detectTimer = 0.1f;
        private ZombieShieldArmor zombieShield = null;

        #endregion

        public override PlantType plantType => PlantType.盾牌高坚;

        public override bool CanBeJump => false;

        public override void InitPlant(Cell _plantCell)
        {
            base.InitPlant(_plantCell);
            // Every planting starts with a full shield and with the shield and helmet renderers
            // visible.
            InitShield();
        }

        protected override void EnableAwakeUpdate()
        {
            base.EnableAwakeUpdate();
            if(isHaveShield && !isMountShield)
                DetectShieldUpdate();
        }

        private void InitShield()
        {
            isHaveShield = true;
            shieldCurrentHP = shieldMaxHP;
            shieldSr.gameObject.SetActive(true);
            helmetSr.gameObject.SetActive(true);
            shieldSr.sprite = fullShieldSprite;
            helmetSr.sprite = fullHelmetSprite;
        }

        protected override void InFullState()
        {
            base.InFullState();
            nutSr.sprite = fullNutSprite;
        }

        protected override void InHalfState()
        {
            base.InHalfState();
            nutSr.sprite = halfNutSprite;
        }

        protected override void InWornState()
        {
            base.InWornState();
            nutSr.sprite = wornNutSprite;
        }

        protected override void LostCurrentHP(int _damage)
        {
            if (isHaveShield)
            {
                // Damage smaller than the shield only lowers the shield. Otherwise the overflow
                // hits the nut: with 4000 shield HP, 4500 damage lowers CurrentHP by 500 and
                // removes the shield, while exactly 4000 removes it with no overflow.
                if (_damage < shieldCurrentHP)
                {
                    shieldCurrentHP -= _damage;
                    EventWhenShildTakeDamage();
                }
                else
                {
                    int restDamage = _damage - shieldCurrentHP;
                    // Subtracts directly from CurrentHP rather than going through
                    // base.LostCurrentHP.
                    CurrentHP -= restDamage;
                    LostShield();
                }
            }
            else
            {
                base.LostCurrentHP(_damage);
            }
        }

        protected override void HealCurrentHP(int _healHP)
        {
            if (isHaveShield)
            {
                // While the shield exists, healing goes only to it, clamped at shieldMaxHP, so any
                // excess never reaches the nut.
                ShieldHealHP(_healHP);
            }
            else
            {
                base.HealCurrentHP(_healHP);
            }
        }

        private void EventWhenShildTakeDamage()
        {
            if (shieldCurrentHP >= shieldHalfHP)
            {
                shieldSr.sprite = fullShieldSprite;
                helmetSr.sprite = fullHelmetSprite;
            }
            else if (shieldCurrentHP >= shieldWornHP && shieldCurrentHP < shieldHalfHP)
            {
                shieldSr.sprite = halfShieldSprite;
                helmetSr.sprite = halfHelmetSprite;
            }
            else if (shieldCurrentHP >= 0 && shieldCurrentHP < shieldWornHP)
            {
                shieldSr.sprite = wornShieldSprite;
                helmetSr.sprite = wornHelmetSprite;
            }
        }

        private void LostShield()
        {
            isHaveShield = false;
            shieldSr.gameObject.SetActive(false);
            helmetSr.gameObject.SetActive(false);
        }

        private void ShieldHealHP(int _healAmount)
        {
            shieldCurrentHP += _healAmount;
            if (shieldCurrentHP > shieldMaxHP)
            {
                shieldCurrentHP = shieldMaxHP;
            }
        }

        private void DetectShieldUpdate()
        {
            detectTimer -= Time.deltaTime;
            if (detectTimer <= 0f)
            {
                detectTimer = detectTime;
                // The timer is already reset, so an empty field or a missing match simply waits
                // for the next tick.
                if (!ZombieManager.Instance.IsHaveZombie()) return;
                var targetZombie =
                    ZombieManager.Instance.GetLineHaveShieldZombie(currentCell.point.y, transform.position,
                        mediumDetectDis);
                if (targetZombie == null) return;
                anim.SetTrigger("AbsorbTrig");
                AudioManager.Instance.PlayMagnetismSfx();
                // Set even when the zombie has no armor object, so detection pauses for the full
                // digest time in that case as well.
                isMountShield = true;
                ZombieShieldArmor zombieShieldArmor = targetZombie.shieldArmor;
                // Read before LostShieldAromr, so the heal amount is the armor's HP at the moment
                // it was taken.
                int zombieShieldArmorHp = targetZombie.ShieldArmorHP; 
                if (zombieShieldArmor != null)
                {
                    zombieShield =
                        ToolManager.Instance.CreateAShieldArmorFromZombieToPlant(zombieShieldArmor.gameObject,
                            targetZombie.transform.position, transform.position, 1f);
                    // The returned armor is parented to the plant and kept in zombieShield so
                    // LostZombieShield can destroy it later.
                    zombieShield.transform.SetParent(transform);
                    targetZombie.LostShieldAromr();
                }
                StartCoroutine(DelayDigestShield(digestShieldTime,zombieShieldArmorHp));
            }
        }

        private IEnumerator DelayDigestShield(float _digestTime, int _healAmount)
        {
            yield return new WaitForSeconds(_digestTime);
            // Heals first, then clears isMountShield, which re-enables detection if the nut's own
            // shield still exists.
            HealingHP(_healAmount);
            LostZombieShield();
        }

        private void LostZombieShield()
        {
            isMountShield = false;
            if (zombieShield != null)
            {
                zombieShield.SelfDestroy();
                zombieShield = null;
            }
        }

        protected override void ResetState()
        {
            base.ResetState();
            // A reset plant drops the mount flag and any carried zombie shield.
            LostZombieShield();
        }
}
