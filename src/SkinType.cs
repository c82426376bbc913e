/// <summary>
/// How a skin is got: by jewels, by watching videos, or by level; stored as an int in the skin table.
/// </summary>
public enum SkinType
{
    jewel,
    vedio,
    level
}
