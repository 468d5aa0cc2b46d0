/*
 * Runs a plant that shoots once a zombie is ahead in its own row or in either neighbouring row,
 * and every shot totals three arrows. A pooled sign effect appears where it is planted. The shoot
 * animation calls Shoot, which fires one straight arrow at once. Depending on where the row sits,
 * Shoot then adds delayed straight arrows, angled arrows into adjacent rows, or both.
 */
using System.Collections;
using UnityEngine;

public class Marksman : ShootPlant
{
    #region 神射手

    [Header("神射手")]
        [Tooltip("射击点")]
        public Transform shootPointTransform;

        #endregion

        public override PlantType plantType => PlantType.神射手;

        public override PlantQualityType plantQualityType => PlantQualityType.稀有植物;

        public override void InitPlant(Cell _plantCell)
        {
            base.InitPlant(_plantCell);
            var sign = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.sagittariusSign).GetComponent<SagittariusSign>();
            sign.InitEft(transform.position);
        }
        
        protected override void JudgeShootUpdate()
        {
            base.JudgeShootUpdate();

            // At the edges, rows beyond the field are queried too. Nothing fires unless at least
            // one of the three lookups returns a zombie.
            if (!ZombieManager.Instance.IsHaveZombie()) return;
            Zombie targetZombie =
                ZombieManager.Instance.GetFrontNearestShootZombie(currentCell.point.y, transform.position);
            Zombie nextLineZombie =
                ZombieManager.Instance.GetFrontNearestShootZombie(currentCell.point.y + 1, transform.position);
            Zombie preLineZombie =
                ZombieManager.Instance.GetFrontNearestShootZombie(currentCell.point.y - 1, transform.position);
            if (targetZombie == null && nextLineZombie == null && preLineZombie == null) return;
            anim.SetTrigger("Shoot");
            canShoot = false;
        }

        public override void Shoot()
        {
            ShootAnArrowBullet();
            // The single-row case is tested first because there row 0 is also the last row. Each
            // branch totals three arrows. For example, with five rows and the plant in row 0, it
            // fires one straight arrow, another straight arrow after 0.35 s, and one arrow toward
            // row 1.
            if (CellManager.Instance.line == 1)
            {
                StartCoroutine(DelayShoot(0.35f));
                StartCoroutine(DelayShoot(0.7f));
            }
            else if(currentCell.point.y == 0)
            {
                StartCoroutine(DelayShoot(0.35f));
                ShootPreviousLine();
            }
            else if(currentCell.point.y == CellManager.Instance.line - 1)
            {
                StartCoroutine(DelayShoot(0.35f));
                ShootNextLine();
            }
            else
            {
                ShootPreviousLine();
                ShootNextLine();
            }
            // The cooldown and the sound start right away, before the delayed arrows leave.
            CdEnter();
            AudioManager.Instance.PlayShootSfx();
        }

        private IEnumerator DelayShoot(float _delayTime)
        {
            yield return new WaitForSeconds(_delayTime);
            ShootAnArrowBullet();
        }
        
        private void ShootAnArrowBullet()
        {
            var bullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.arrowBullet).GetComponent<ArrowBullet>();
            bullet.InitStarBullet(attackValue,shootPointTransform.position,new Vector2(bulletSpeedValue,0),true,currentCell.point.y,shadow.transform.position.y);
        }

        private void ShootPreviousLine()
        {
            var bullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.arrowBullet).GetComponent<ArrowBullet>();
            // Targets point.y + 1 with velocity (5, 5), rising diagonally. ShootNextLine mirrors
            // this with point.y - 1 and (5, -5).
            bullet.InitOtherLineArrowBullet(attackValue,shootPointTransform.position,new Vector2(5,5),currentCell.point.y + 1,shadow.transform.position.y);
        }
        
        private void ShootNextLine()
        {
            var bullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.arrowBullet).GetComponent<ArrowBullet>();
            bullet.InitOtherLineArrowBullet(attackValue,shootPointTransform.position,new Vector2(5,-5),currentCell.point.y - 1,shadow.transform.position.y);
        }
}
