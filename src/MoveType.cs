/// <summary>
/// 移动的类型，一次，来回
/// </summary>
public enum MoveType
{
    once,
    patrol
}
