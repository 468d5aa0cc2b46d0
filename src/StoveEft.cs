/*
 * A burning area effect laid over one line. Every burnTime seconds, Update checks a rangeX by
 * rangeY box at the effect's position and burns each uncharmed zombie whose current cell is on
 * lineNum, showing a short combustion effect on it. InitEft also spawns an orange air mass
 * particle. InitStoveEft then sets the line and starts the timer that ends the effect with a
 * doubled combustion. Star and fire star bullets passing through are replaced by star flame
 * bullets.
 */
using System.Collections;
using UnityEngine;

public class StoveEft : BaseEffect
{
    [Header("天炉")]
    [Tooltip("燃烧长度")]
    public float rangeX;
    [Tooltip("燃烧高度")]
    public float rangeY;
    [Tooltip("当前行数")]
    public int lineNum;
    [Tooltip("燃烧伤害")]
    public int burnDamage;
    [Tooltip("燃烧时间间隔")]
    public float burnTime;
    [Tooltip("燃烧时间计时器")]
    public float burnTimer;
    public override string startAnimName
    {
        get { return "天炉特效"; }
    }

    public override GameObject prefabForPoolObj
    {
        get { return GameManager.Instance.GameConf.stoveEft; }
    }

    /// <summary>
    /// Replaces the base Awake without calling it; only the Animator in the children is looked up.
    /// </summary>
    protected override void Awake()
    {
        anim = GetComponentInChildren<Animator>();
    }

    private void Update()
    {
        // The timer is reset to burnTime rather than carried over, so burns are at least burnTime
        // apart; a starting value of zero burns on the first frame.
        burnTimer -= Time.deltaTime;
        if (burnTimer <= 0)
        {
            burnTimer = burnTime;
            // An angle of 0 gives an axis-aligned box centred on the effect, the same box drawn by
            // OnDrawGizmos.
            Collider2D[] zombieColls = Physics2D.OverlapBoxAll(transform.position, new Vector2(rangeX, rangeY), 0);
            foreach (var zombieColl in zombieColls)
            {
                // The line check excludes zombies from a neighbouring line even when the box
                // reaches into it.
                if (zombieColl.GetComponent<Zombie>() != null && !zombieColl.GetComponent<Zombie>().isBeCharm && zombieColl.GetComponent<Zombie>().currentCell.point.y == lineNum)
                {
                    var zombie = zombieColl.GetComponent<Zombie>();
                    zombie.TakeFireDamage(burnDamage);
                    var fireCombustionEft = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.fireStarBulletCombustionEft).GetComponent<FireCombustion>();
                    fireCombustionEft.InitEft(zombie.transform.position);
                    // The flame comes from the pool and is removed 0.41 seconds later.
                    fireCombustionEft.DoSelfDestroy(0.41f);
                }
            }
        }
    }

    public override void InitEft(Vector2 _pos)
    {
        base.InitEft(_pos);
        // The air mass is created with Instantiate rather than taken from the pool.
        var Eft = Instantiate(GameManager.Instance.GameConf.orangeAirMassEft);
        Eft.InitParticleEft(_pos);
    }

    /// <summary>
    /// Until this is called, Update filters by whatever lineNum already holds, and the effect has
    /// no end time.
    /// </summary>
    public void InitStoveEft(float _existenceTime, int _lineNum)
    {
        lineNum = _lineNum;
        StartCoroutine(DelayDestroy(_existenceTime));
    }

    IEnumerator DelayDestroy(float _delayTime)
    {
        yield return new WaitForSeconds(_delayTime);
        var fireCombustionEft = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.fireStarBulletCombustionEft).GetComponent<FireCombustion>();
        fireCombustionEft.InitEft(transform.position);
        // The closing flame is scaled to twice the size it has when taken from the pool.
        fireCombustionEft.transform.localScale = fireCombustionEft.transform.localScale * 2f;
        fireCombustionEft.DoSelfDestroy(0.41f);
        SelfEftDestroy();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<StarBullet>() != null)
        {
            // Only these two types are converted. The new bullet uses its own default attack but
            // keeps the old bullet's position, speed, line restriction, line and shadow height;
            // the old bullet is then removed.
            if (collision.GetComponent<StarBullet>().bulletType == BulletType.星星子弹 || collision.GetComponent<StarBullet>().bulletType == BulletType.火焰星星子弹)
            {

                StarBullet bullet = collision.GetComponent<StarBullet>();
                StarFlameBullet starFlame = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.starFlameBullet).GetComponent<StarFlameBullet>();
                starFlame.InitStarBullet(starFlame.DefaultAttackValue, bullet.transform.position, bullet.bulletSpeed, bullet.isOnlyLine, bullet.lineNum, bullet.bulletShadow.transform.position.y);
                bullet.SelfDestroy();
            }
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(transform.position, new Vector3(rangeX, rangeY));
    }
}
