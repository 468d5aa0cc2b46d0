/*
 * Runs a plant that casts five fixed rays around itself. When any ray meets a live, uncharmed,
 * detectable zombie, the plant starts its shoot animation. The animation then calls ShootBullet,
 * which fires one bullet from each shoot point and starts the cooldown, with each bullet rolled
 * separately to be a ram-horn or a star bullet. On the same awake update a production timer counts
 * down and triggers a second animation, whose event calls ProduceStarLight to emit a small star
 * light. The sort hooks show or hide the face sprites.
 */
using UnityEngine;

public class AriesCarambola : ShootPlant
{
    #region 白羊桃

        #region 射击相关

        /// <summary>
        /// Origins of the five detection rays and of the bullets fired along them. The order 1 to 5
        /// pairs each point with one fixed direction in CollisionCheckZombie, ShootBullet and
        /// OnDrawGizmos.
        /// </summary>
        [SerializeField] private Transform shootPoint1;
        [SerializeField] private Transform shootPoint2;
        [SerializeField] private Transform shootPoint3;
        [SerializeField] private Transform shootPoint4;
        [SerializeField] private Transform shootPoint5;
        /// <summary>
        /// Ray length in world units, shared by the detection rays and the gizmo lines, so the
        /// editor shows the range that is actually checked.
        /// </summary>
        [SerializeField] private float zombieCheckDistance;
        [SerializeField] private LayerMask whatIsZombie;
        [Header("白羊桃")]
        [Header("射击相关")]
        [Tooltip("射击羊角子弹概率")]
        public int probabilityToShootRamHornBullet = 20;

        /// <summary>
        /// Results of the latest raycasts, overwritten on every CollisionCheckZombie call.
        /// </summary>
        private RaycastHit2D isZombieDetected1;
        private RaycastHit2D isZombieDetected2;
        private RaycastHit2D isZombieDetected3;
        private RaycastHit2D isZombieDetected4;
        private RaycastHit2D isZombieDetected5;

        #endregion

        #region 生产相关

        [Header("生产相关")]
        [Tooltip("生产时间间隔")]
        public float produceDuration = 36;
        [Tooltip("生产计时器")]
        public float produceTimer = 36;

        #endregion

        #region 脸部部分 (设计师注意：在挂载白羊桃时，按排列顺序赋值脸部部分的图像精灵，由下到上)

        [Space]
        [Tooltip("脸部部分")]
        public SpriteRenderer[] facePart;

        #endregion

        #endregion

        public override PlantType plantType => PlantType.白羊桃;

        protected override void EnableAwakeUpdate()
        {
            base.EnableAwakeUpdate();
            ProduceStarLightUpdate();
        }

        public override void InitPlant(Cell _plantCell)
        {
            base.InitPlant(_plantCell);
            produceTimer = produceDuration;
        }

        protected override void ShowHideSort()
        {
            for (int i = 0; i < facePart.Length; i++)
            {
                facePart[i].gameObject.SetActive(true);
            }
        }

        protected override void HideHideSort()
        {
            // Starts at index 1, so the first face part stays visible while every other one is
            // hidden. ShowHideSort turns all of them back on.
            for (int i = 1; i < facePart.Length; i++)
            {
                facePart[i].gameObject.SetActive(false);
            }
        }

        protected override void JudgeShootUpdate()
        {
            base.JudgeShootUpdate();

            // Clearing canShoot stops this check from firing again until the cooldown restores it.
            // The actual bullets leave later, when the animation calls ShootBullet.
            if (CollisionCheckZombie())
            {
                anim.SetTrigger("Shoot");
                this.canShoot = false;
            }
        }

        private bool CollisionCheckZombie()
        {
            bool result = false;
            // The raycast uses each direction only for its heading: (3,2) and (3,-2) are diagonals
            // toward +x, (0,3) and (0,-3) point straight up and down, and (-3,0) points straight
            // back. Each ray is checked out to zombieCheckDistance.
            isZombieDetected1 = Physics2D.Raycast(shootPoint1.position, new Vector2(3, 2), zombieCheckDistance, whatIsZombie);
            isZombieDetected2 = Physics2D.Raycast(shootPoint2.position, new Vector2(3, -2), zombieCheckDistance, whatIsZombie);
            isZombieDetected3 = Physics2D.Raycast(shootPoint3.position, new Vector2(0, 3), zombieCheckDistance, whatIsZombie);
            isZombieDetected4 = Physics2D.Raycast(shootPoint4.position, new Vector2(0, -3), zombieCheckDistance, whatIsZombie);
            isZombieDetected5 = Physics2D.Raycast(shootPoint5.position, new Vector2(-3, 0), zombieCheckDistance, whatIsZombie);

            // RaycastHit2D converts to true only when it hit a collider, so the first argument is
            // the hit test and the rest filter the zombie's state. One qualifying ray is enough.
            if (
                IsZombieDetected(isZombieDetected1,isZombieDetected1.collider) ||
                IsZombieDetected(isZombieDetected2,isZombieDetected2.collider) ||
                IsZombieDetected(isZombieDetected3,isZombieDetected3.collider) ||
                IsZombieDetected(isZombieDetected4,isZombieDetected4.collider) ||
                IsZombieDetected(isZombieDetected5,isZombieDetected5.collider)
            )
            {
                result = true;
            }

            return result;
        }

        private bool IsZombieDetected(bool _isZombieDetected,Collider2D _collison)
        {
            bool result = false;

            // The conditions short-circuit in order, so the Zombie lookups run only once a
            // collider exists and carries a Zombie component. Dying, charmed or undetectable
            // zombies do not count.
            if (
                _isZombieDetected && _collison != null && _collison.GetComponent<Zombie>() != null &&
                !_collison.GetComponent<Zombie>().isDying && !_collison.GetComponent<Zombie>().isBeCharm &&
                _collison.GetComponent<Zombie>().CanBeDetect()
            )
            {
                result = true;
            }

            return result;
        }

        public void ShootBullet()
        {
            // Five independent rolls, so one volley can mix bullet kinds. At 20, all five come out
            // ram-horn with chance 0.2^5, about 0.03%.
            bool isShootRamHornBullet1 = Random.Range(0, 100) < probabilityToShootRamHornBullet;
            bool isShootRamHornBullet2 = Random.Range(0, 100) < probabilityToShootRamHornBullet;
            bool isShootRamHornBullet3 = Random.Range(0, 100) < probabilityToShootRamHornBullet;
            bool isShootRamHornBullet4 = Random.Range(0, 100) < probabilityToShootRamHornBullet;
            bool isShootRamHornBullet5 = Random.Range(0, 100) < probabilityToShootRamHornBullet;

            // Velocities mirror the ray directions. With bulletSpeedValue 6 the diagonals get (6,
            // 4) and (6, -4), the vertical shots (0, 6) and (0, -6), and the back shot (-6, 0), so
            // the diagonal bullets move faster than the straight ones.
            ChooseBulletShoot(isShootRamHornBullet1,shootPoint1.position,new Vector3(bulletSpeedValue,bulletSpeedValue*2/3));
            ChooseBulletShoot(isShootRamHornBullet2,shootPoint2.position,new Vector3(bulletSpeedValue,-bulletSpeedValue*2/3));
            ChooseBulletShoot(isShootRamHornBullet3,shootPoint3.position,new Vector3(0,bulletSpeedValue));
            ChooseBulletShoot(isShootRamHornBullet4,shootPoint4.position,new Vector3(0,-bulletSpeedValue));
            ChooseBulletShoot(isShootRamHornBullet5,shootPoint5.position,new Vector3(-bulletSpeedValue,0));

            // The cooldown starts once, after all five bullets, not once per bullet.
            CdEnter();
        }

        /// <summary>
        /// The velocity reaches ShootRamHornBullet as a Vector3 through Unity's implicit
        /// Vector2-to-Vector3 conversion, with z set to 0.
        /// </summary>
        private void ChooseBulletShoot(bool _isShootRamHornBullet,Vector3 _shootPos,Vector2 _bulletSpeed)
        {
            if (_isShootRamHornBullet)
                ShootRamHornBullet(_shootPos,_bulletSpeed);
            else 
                ShootStarBullet(_shootPos,_bulletSpeed);
        }

        private void ShootRamHornBullet(Vector3 _shootPos,Vector3 _shootDir)
        {
            var ramHornBullet =
                PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.ramHornBullet).GetComponent<RamHornBullet>();
            ramHornBullet.transform.SetParent(BulletManager.Instance.transform);
            // Ram-horn bullets receive the speed and the velocity vector as separate arguments,
            // while star bullets receive only the vector.
            ramHornBullet.InitCatapultBullet(attackValue,_shootPos,bulletSpeedValue,_shootDir);
        }

        private void ShootStarBullet(Vector3 _shootPos,Vector2 _bulletSpeed)
        {
            var bullet =
                PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.starBullet).GetComponent<StarBullet>();
            bullet.transform.SetParent(BulletManager.Instance.transform);
            // Passes false and 0 where the Marksman arrow passes true and its row index, and the
            // shadow height as the last argument.
            bullet.InitStarBullet(attackValue,_shootPos,_bulletSpeed,false,0,shadow.transform.position.y);
        }

        private void OnDrawGizmos()
        {
            Gizmos.color = Color.yellow;
            // Each direction is normalized so the drawn line is exactly zombieCheckDistance long,
            // matching the ray length.
            Gizmos.DrawLine(shootPoint1.position,shootPoint1.position + new Vector3(3,2).normalized*zombieCheckDistance);
            Gizmos.DrawLine(shootPoint2.position,shootPoint2.position + new Vector3(3,-2).normalized*zombieCheckDistance);
            Gizmos.DrawLine(shootPoint3.position,shootPoint3.position + new Vector3(0,3).normalized*zombieCheckDistance);
            Gizmos.DrawLine(shootPoint4.position,shootPoint4.position + new Vector3(0,-3).normalized*zombieCheckDistance);
            Gizmos.DrawLine(shootPoint5.position,shootPoint5.position + new Vector3(-3,0).normalized*zombieCheckDistance);
        }

        private void ProduceStarLightUpdate()
        {
            // On expiry the timer is reset to the full duration rather than carrying the
            // overshoot. With produceDuration 36, a production animation starts roughly every 36
            // seconds of awake updates.
            produceTimer -= Time.deltaTime;
            if (produceTimer <= 0f)
            {
                produceTimer = produceDuration;
                anim.SetTrigger("ProduceTrig");
            }
        }

        public void ProduceStarLight()
        {
            // Runs from the production animation event. The star light comes from the pool, is
            // reset by InitSun and jumps out from the plant's position.
            var sun = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.smallStarLight).GetComponent<Sun>();
            sun.InitSun();
            sun.JumpFrom(transform.position);
        }
}
