/// <summary>
/// 双发仙王：场上植物总数为偶数时一次射三发，为奇数时射两发
/// </summary>
public class TwinCepheus : ShootPlant
{
    public override PlantType plantType => PlantType.双发仙王;

    /// <summary>
    /// 一次射击的子弹数
    /// </summary>
    public int shootNum = 2;

    public void SetShootTwo() => shootNum = 2;

    public void SetShootThree() => shootNum = 3;
}
