/*
 * UI window that tags itself with a dialog id for UIMgr lookup.
 */
using UnityEngine;
using Params;

public class NewUIDlg : AbstractUIWindow
{
    [SerializeField]
    public UIDlgId dlg;
}
