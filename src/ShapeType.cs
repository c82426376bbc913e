/// <summary>
/// 图形类型
/// </summary>
public enum ShapeType
{
    Square,
    Diamond
}
