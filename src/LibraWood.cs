/*
 * A plant that converts star-family bullets passing through its trigger. Depending on bulletType,
 * it replaces the pooled original with a FireStarBullet at double damage, a plain star bullet at
 * +5 damage, or a FireArrowBullet at double damage. Each conversion raises transStarBulletNum up
 * to 50, and on death BulletManager spawns that many pink bullets one by one from the plant's
 * position. IlluminateMist, called separately, makes nearby mist from MistManager transparent.
 */
using UnityEngine;

// 天秤树桩
public class LibraWood : Plant
{
    public override PlantType plantType { get => PlantType.天秤树桩; }

    [Header("天秤树桩")]
    [Tooltip("转化的子弹数量")] public int transStarBulletNum = 0;
    private float lightRadius = 1.5f;

    // 初始化
    public override void InitPlant(Cell _plantCell)
    {
        base.InitPlant(_plantCell);

        // 初始化状态
        transStarBulletNum = 0;
    }

    // 触发子弹转换
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A sleeping stump lets bullets pass unconverted.
        if (isSleep) return;

        if (collision.GetComponent<StarBullet>() != null)
        {
            StarBullet sb = collision.GetComponent<StarBullet>();

            // Every bullet this stump creates has haveBeTransByTheLibraWood set to this stump, so
            // a converted bullet still overlapping the trigger is not converted again by the same
            // stump, though another stump may convert it.
            if (sb.canBeTransToOtherBullet && sb.haveBeTransByTheLibraWood != this)
            {
                switch (sb.bulletType)
                {
                    case BulletType.星星子弹:
                        // 生成火焰星星子弹
                        CreateFireStarBullet(sb.attackValue, sb.transform.position, sb.bulletSpeed, sb.isOnlyLine, sb.lineNum);

                        // 向着子弹池销毁 星星子弹
                        DestroyOriginalStarBullet(sb);

                        break;
                    case BulletType.寒冰星星子弹:
                        // 生成星星子弹
                        CreateStarBullet(sb.attackValue, sb.transform.position, sb.bulletSpeed, sb.isOnlyLine, sb.lineNum);

                        // 向着子弹池销毁 星星子弹
                        DestroyOriginalStarBullet(sb);
                        break;
                    case BulletType.金箭子弹:
                        // 生成火焰金箭子弹
                        CreateFireArrowBullet(sb.attackValue, sb.transform.position, sb.bulletSpeed, sb.isOnlyLine, sb.lineNum);

                        DestroyOriginalStarBullet(sb);

                        break;
                }

                // Counted for any eligible bullet that reaches this point, whichever case ran; the
                // cap limits death to at most 50 pink bullets.
                if (transStarBulletNum < 50) transStarBulletNum++;
            }
        }
    }

    // 向子弹池销毁源子弹
    private void DestroyOriginalStarBullet(StarBullet _sb)
    {
        _sb.SelfDestroy();
    }

    // 产生子弹
    private void CreateStarBullet(int _originalAttackValue, Vector3 _createPos, Vector2 _bulletSpeed, bool _isOnlyLine, int _lineNum)
    {
        StarBullet bullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.starBullet).GetComponent<StarBullet>();
        // The replacement keeps position, speed and row but takes this stump's shadow height; an
        // original attack of 10 becomes 15.
        bullet.InitStarBullet(_originalAttackValue + 5, _createPos, _bulletSpeed, _isOnlyLine, _lineNum, shadow.transform.position.y);

        bullet.haveBeTransByTheLibraWood = this;
    }
    private void CreateFireStarBullet(int _originalAttackValue, Vector3 _createPos, Vector2 _bulletSpeed, bool _isOnlyLine, int _lineNum)
    {
        FireStarBullet bullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.fireStarBullet).GetComponent<FireStarBullet>();
        // Doubled: an attack of 10 becomes 20.
        bullet.InitStarBullet(_originalAttackValue * 2, _createPos, _bulletSpeed, _isOnlyLine, _lineNum, shadow.transform.position.y);

        bullet.haveBeTransByTheLibraWood = this;

        AudioManager.Instance.PlayStarBulletIgniteSfx();
    }
    private void CreateFireArrowBullet(int _originalAttackValue, Vector3 _createPos, Vector2 _bulletSpeed, bool _isOnlyLine, int _lineNum)
    {
        FireArrowBullet bullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.fireArrowBullet).GetComponent<FireArrowBullet>();
        bullet.InitStarBullet(_originalAttackValue * 2, _createPos, _bulletSpeed, _isOnlyLine, _lineNum, shadow.transform.position.y);

        bullet.haveBeTransByTheLibraWood = this;

        AudioManager.Instance.PlayStarBulletIgniteSfx();
    }

    // 天秤树桩驱散雾
    public void IlluminateMist()
    {
        // Does nothing when MistManager.Instance is null.
        if (MistManager.Instance != null)
        {
            for (int j = 0; j < MistManager.Instance.mistList.Count; j++)
            {
                // 检测到在雾的附近
                if(Vector2.Distance(transform.position, MistManager.Instance.mistList[j].transform.position) < lightRadius)
                {
                    MistManager.Instance.mistList[j].BecomeTransparent();
                }
            }
        }
       
    }

    // 死亡反应
    protected override void TheSecondLanguageOfDeath()
    {
        // 向子弹管理器下达命令，逐个生成粉色子弹
        BulletManager.Instance.CreatePinkBulletOneByOne(transStarBulletNum, transform.position);
    }
}
