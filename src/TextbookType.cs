/// <summary>
/// 课本类型
/// </summary>
public enum TextbookType
{
    语文课本,
    数学课本,
    英语课本
}
