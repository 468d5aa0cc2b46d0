/// <summary>
/// 关卡僵尸体型
/// </summary>
public enum LevelZombieType
{
    正常僵尸体型,
    缩小僵尸体型
}
