/// <summary>
/// Windows that UIMgr switches between.
/// </summary>
public enum UIWindowID
{
    Main,
    Playing
}
