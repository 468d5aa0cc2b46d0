/*
 * A football bullet locked to one lane: only targets in lineNum are hit, and its shadow is placed
 * at the given ground y rather than under the ball.
 */
using UnityEngine;

/// <summary>
/// 蓝橄球子弹：只打自己这一行的植物，影子落在这一行的地面上
/// </summary>
public class BlueFootballBullet : FootballBullet
{
    public override BulletType bulletType => BulletType.蓝橄球子弹;

    // 初始化蓝橄球子弹
    public void InitBlueFootballBullet(int _attackValue, Vector3 _createPos, Vector2 _bulletSpeed, int _lineNum, float _shadowPosY)
    {
        // The magnitude of the velocity also serves as the scalar speed.
        InitFootballBullet(_attackValue, _createPos, _bulletSpeed.magnitude, _bulletSpeed);
        isOnlyLine = true;
        lineNum = _lineNum;
        if (bulletShadow != null) bulletShadow.transform.position = new Vector3(_createPos.x, _shadowPosY);
    }
}
