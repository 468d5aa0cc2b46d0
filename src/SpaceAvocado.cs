/*
 * Runs an amphibious shooter that fires bursts of star bullets at the nearest zombie ahead in its
 * row while out of water. In an unoccupied pool cell it hides its shadow and shows a water mask
 * instead. Each burst uses a randomly drawn star type, previewed on starSr. A zombie within short
 * range in its row, including one under water, kills the plant.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpaceAvocado : ShootPlant
{
    [Header("空间鳄梨")]
        [Tooltip("是否处于水中")]
        public bool isInwater = false;
        [Tooltip("水面遮罩")]
        public SpriteMask waterMask;
        [Tooltip("射击点")]
        public Transform shootTransform;
        [Tooltip("射击子弹数量")]
        public int shootNum;
        [Tooltip("撕咬伤害")]
        public int sprintMaulAttackValue = 1000;
        private StarBullet nextStarBullet;
        [Tooltip("星星子弹")]
        public List<StarBullet> starBulletList = new List<StarBullet>();
        [Tooltip("星星图像")]
        public List<Sprite> starBulletSpriteList = new List<Sprite>();
        [Tooltip("星星样式")]
        public SpriteRenderer starSr;

        public override PlantType plantType => PlantType.空间鳄梨;
        public override PlantQualityType plantQualityType => PlantQualityType.稀有植物;

        public override bool CanGrowInWater => true;
        
        protected override void Start()
        {
            base.Start();
            // The mask stays off until ChangeIsInWater finds the plant in water.
            waterMask.gameObject.SetActive(false);
        }

        public override void InitPlant(Cell _plantCell)
        {
            base.InitPlant(_plantCell);
            ConfirmStarBulletType();
        }

        public override void SetSrArraySort()
        {
            base.SetSrArraySort();
            // One above the highest and one below the lowest sorting order, so the mask range
            // covers every renderer of the plant.
            waterMask.frontSortingOrder = GetMaxSrSortingOrder() + 1;
            waterMask.backSortingOrder = GetMinSrSortingOrder() - 1;
        }

        public void ChangeIsInWater()
        {
            // A vehicle on a pool cell counts as dry ground, so the plant keeps its shadow and can
            // shoot.
            if (currentCell.cellType == CellType.池水 && !currentCell.isHaveVehicleOnCell)
            {
                isInwater = true;
                waterMask.gameObject.SetActive(true);
                shadow.SetActive(false);
            }
            else
            {
                isInwater = false;
                waterMask.gameObject.SetActive(false);
                shadow.SetActive(true);
            }
        }
        
        protected override void EnableAwakeUpdate()
        {
            base.EnableAwakeUpdate();
            if(!ZombieManager.Instance.IsHaveZombie()) return;
            var nearZombie = ZombieManager.Instance.GetZombieAndUndertWater(currentCell.point.y, transform.position,shortDetectDis);
            if(nearZombie == null) return;
            // Checked on every awake update; a match within shortDetectDis kills the plant at
            // once.
            Die();
        }

        protected override void JudgeShootUpdate()
        {
            base.JudgeShootUpdate();
            // In water the plant never starts a shot.
            if (!isInwater)
            {
                if(!ZombieManager.Instance.IsHaveZombie()) return;
                var zombie = ZombieManager.Instance.GetFrontNearestShootZombie(currentCell.point.y, transform.position);
                if(zombie == null) return;
                anim.SetTrigger("Shoot");
                canShoot = false;
            }
        }

        public override void Shoot()
        {
            base.Shoot();
            StartCoroutine(DelayShoot());
            AudioManager.Instance.PlayShootSfx();
            // The cooldown starts right away, while DelayShoot is still firing the burst.
            CdEnter();
        }

        //这里的Triigger和修改图片均由动画事件控制，防止出现错位
        public void ConfirmStarBulletType()
        {
            // One index picks both the sprite and the prefab, so the two lists must stay aligned
            // and the sprite list must be at least as long. An empty bullet list leaves no valid
            // index.
            int starType = Random.Range(0, starBulletList.Count);
            starSr.sprite = starBulletSpriteList[starType];
            nextStarBullet = starBulletList[starType];
        }

        private IEnumerator DelayShoot()
        {
            int currentShootNum = 0;
            // nextStarBullet is read on every pass, so if ConfirmStarBulletType runs mid-burst,
            // the remaining bullets switch type. With shootNum 3, bullets leave at 0, 0.3 and 0.6
            // s; a value of 0 or less fires none.
            while (currentShootNum < shootNum)
            {
                //生成下批次子弹
                StarBullet newStarBullet = PoolManager.Instance.GetObj(nextStarBullet.gameObject).GetComponent<StarBullet>();
                // Damage comes from the bullet's own DefaultAttackValue, not from the plant's
                // attackValue.
                newStarBullet.InitStarBullet(newStarBullet.DefaultAttackValue,shootTransform.position,new Vector2(bulletSpeedValue,0),true,currentCell.point.y,shadow.transform.position.y);
                currentShootNum++;
                yield return new WaitForSeconds(0.3f);
            }
        }
        
        protected override void TheSecondLanguageOfDeath() => SprintMaul();

        private void SprintMaul()
        {
            var bullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.avocadoSprintBullet).GetComponent<AvocadoSprintBullet>();
            // Uses sprintMaulAttackValue and a fixed (3, 0) velocity, and hands the bullet the
            // plant's cell.
            bullet.InitSpikeBullet(sprintMaulAttackValue,transform.position,new Vector2(3,0),true,currentCell.point.y);
            bullet.InitCurrentCell(currentCell);
        }
}
