/// <summary>
/// 僵尸装备类型
/// </summary>
public enum ZombieToolType
{
    路障,
    铁桶,
    寻星报纸,
    铁栅门,
    橄榄球头盔,
    舞王帽子,
    小学生课本,
    蓝橄球头盔
}
