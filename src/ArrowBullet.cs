/*
 * Lets a star bullet fly diagonally into a neighbouring lane. The init call records the target
 * lane's y, and each frame Update snaps the arrow onto that y and drops its vertical speed once it
 * gets there, after which it flies straight along the lane.
 */
using UnityEngine;

/// <summary>
/// 金箭子弹：也能斜射到相邻的行，到达那一行后沿行直飞
/// </summary>
public class ArrowBullet : StarBullet
{
    private bool isChangingLine = false;
    private float targetLinePosY;

    public override BulletType bulletType => BulletType.金箭子弹;

    // 射向其他行的金箭
    public void InitOtherLineArrowBullet(int _attackValue, Vector3 _createPos, Vector2 _bulletSpeed, int _targetLineNum, float _shadowPosY)
    {
        InitStarBullet(_attackValue, _createPos, _bulletSpeed, true, _targetLineNum, _shadowPosY);
        // The arrow keeps its height above the ground, one lane up or down.
        float lineOffset = CellManager.Instance.yCell + CellManager.Instance.yInterval;
        // The target is one lane step away in the direction of the vertical speed; for example,
        // yCell 1 and yInterval 0.2 with the arrow created at y 2 moving up gives 3.2.
        targetLinePosY = _createPos.y + (_bulletSpeed.y > 0 ? lineOffset : -lineOffset);
        isChangingLine = true;
    }

    protected override void Update()
    {
        base.Update();

        // The check compares from the side the arrow approaches, so a frame that overshoots is
        // still caught and clamped back to the lane.
        if (isChangingLine && (bulletSpeed.y > 0 ? transform.position.y >= targetLinePosY : transform.position.y <= targetLinePosY))
        {
            transform.position = new Vector3(transform.position.x, targetLinePosY);
            bulletSpeed = new Vector2(bulletSpeed.x, 0);
            isChangingLine = false;
        }
    }

    protected override void ResetState()
    {
        base.ResetState();
        // A pooled arrow reused for a straight shot must not snap to an old target lane.
        isChangingLine = false;
    }

    protected override void CreateHitEffect() => BulletTarget.CreateBoomEft(GameManager.Instance.GameConf.yellowBulletBoomEft, transform.position);
}
