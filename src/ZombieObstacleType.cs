/// <summary>
/// 僵尸障碍物类型
/// </summary>
public enum ZombieObstacleType
{
    撑杆,
    寻星背包,
    小学生书包,
    搁浅海豚
}
