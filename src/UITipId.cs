/// <summary>
/// Tips that UIMgr shows, one for each tip class.
/// </summary>
public enum UITipId
{
    MessageTip,
    TipPanel
}
