/// <summary>
/// 僵尸生成状态
/// </summary>
public enum SpawnState
{
    NotStart,
    SpawnCd,
    Spawning,
    End
}
