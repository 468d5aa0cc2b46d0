/// <summary>
/// 异常状态
/// </summary>
public enum AbnormalState
{
    常态,
    中毒状态,
    寒冷状态,
    冻结状态,
    触电状态,
    烧伤状态
}
