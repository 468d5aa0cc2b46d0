/// <summary>
/// 投掷类子弹的基类：出界清理时跳过
/// </summary>
public class ThrowBullet : Bullet
{
}
