/// <summary>
/// Dialogs that UIMgr shows and hides.
/// </summary>
public enum UIDlgId
{
    ExitGame,
    SkinDlag,
    SplashDlg,
    ResultDlg,
    PassDlg,
    ReviveDlg
}
