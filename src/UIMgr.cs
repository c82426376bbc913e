/*
 * Scene-level UI registry. In Start, the Inspector arrays of windows, tips and dialogs are indexed
 * by their own ids. After that, ChangeWindow shows one window and hides the rest, and the dialog
 * and tip calls act by id. Back or Escape either exits through the Android helper or opens the
 * exit dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Params;
using UnityEngine.SceneManagement;
public class UIMgr : MonoBehaviour
{
    [Header("Winow列表")]
    public NewUIWindow[] uiWindows;
    [Header("tip列表")]
    public NewUITip[] uiTips;
    [Header("dlg列表")]
    public NewUIDlg[] uiDlgs;

    public static UIMgr Instance = null;

    Dictionary<UIWindowID, NewUIWindow> _dicWindow = new Dictionary<UIWindowID, NewUIWindow>();
    Dictionary<UITipId, NewUITip> _dicTip = new Dictionary<UITipId, NewUITip>();
    Dictionary<UIDlgId, NewUIDlg> _dicDlg = new Dictionary<UIDlgId, NewUIDlg>();

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        InitData();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("退出");
            Debug.LogError("Input.GetKeyDown(KeyCode.Backspace)");
            // If OnExit returns 1, exit is handed to Android, and any other value opens the
            // in-game exit dialog.
            if (AndroidUtil.Instance.OnExit() == 1)
            {
                Debug.LogError("走安卓的退出....");
                AndroidUtil.Instance.OnFinish();
            }
            else
            {
                Debug.Log("游戏退出");
                ShowDlg(UIDlgId.ExitGame);
            }
        }
    }

    void InitData()
    {
        for (int i = 0; i < uiWindows.Length; ++i)
        {
            NewUIWindow win = uiWindows[i];
            UIWindowID wId = win.window;
            // The first entry with a given id wins, and later duplicates are skipped. TryGetValue
            // overwrites win, so the entry is read again from the array.
            if (!_dicWindow.TryGetValue(wId, out win))
            {
                _dicWindow[wId] = uiWindows[i];
            }
        }

        for (int i = 0; i < uiTips.Length; ++i)
        {
            NewUITip tip = uiTips[i];
            UITipId tipId = tip.tip;
            if (!_dicTip.TryGetValue(tipId, out tip))
            {
                _dicTip[tipId] = uiTips[i];
            }
        }

        for (int i = 0; i < uiDlgs.Length; i++)
        {
            NewUIDlg dlg = uiDlgs[i];
            UIDlgId dId = dlg.dlg;
            if (!_dicDlg.TryGetValue(dId, out dlg))
            {
                _dicDlg[dId] = uiDlgs[i];
            }
        }
    }

    /// <summary>
    /// An id that isn't registered matches no key, so every registered window ends up hidden.
    /// </summary>
    public void ChangeWindow(UIWindowID id)
    {
        foreach (UIWindowID k in _dicWindow.Keys)
        {
            if (id == k)
            {
                _dicWindow[k].Show();
            }
            else
            {
                _dicWindow[k].Hide();
            }
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException for an unregistered id, or before Start has filled the table.
    /// </summary>
    public void ShowDlg(UIDlgId id)
    {
        _dicDlg[id].Show();
    }

    public void HideDlg(UIDlgId id)
    {
        _dicDlg[id].Hide();
    }
    /// <summary>
    /// Calling without p sends null, which MessageTip and TipPanel skip.
    /// </summary>
    public void ShowTip(UITipId id,Params.Params p = null)
    {
        _dicTip[id].Show();
        _dicTip[id].GetComponent<NewUITip>().SetParam(p);
    }
}
