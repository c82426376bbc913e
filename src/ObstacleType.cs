/// <summary>
/// 障碍物类型; the current danger type is one of them.
/// </summary>
public enum ObstacleType
{
    type1,
    type2
}
