/*
 * Parent container that keeps windows by id under itself and creates them from Resources paths on
 * demand. ChangeWindows calls NewUIWindow.Create for an id that isn't mounted, then shows that id
 * and hides the rest. The static calls need Awake to have set _instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWindowMount : AbstractUIWindow {

    private static UIWindowMount _instance;
    private Dictionary<UIWindowID, NewUIWindow> mWindows;

    //将我们需要的Window放在Resource下，key=窗口枚举,value=路径
    private Dictionary<UIWindowID, string> mWindowsPath;

    /// <summary>
    /// Only Main has a path, so ChangeWindows for any other unmounted id throws
    /// KeyNotFoundException.
    /// </summary>
    public UIWindowMount()
    {
        mWindows = new Dictionary<UIWindowID, NewUIWindow>();
        mWindowsPath = new Dictionary<UIWindowID, string>() {
            {UIWindowID.Main, "MainWindow"}
        };
    }

    void Awake()
    {
        _instance = this;
    }

    public static void Mount(UIWindowID s, NewUIWindow w)
    {
        _instance.MountWindow(s, w);
    }

    //挂载
    public void MountWindow( UIWindowID s, NewUIWindow w)
    {
        // A second mount of the same id is logged and ignored, and the first window is kept.
        if (mWindows.ContainsKey(s))
        {
            Debug.LogError(s + "is mount");
            return;
        }
        mWindows.Add(s, w);
        w.getGameObject.transform.SetParent(transform);
        resetPos(w.getGameObject.transform);
    }

    public static void ChangeWindows(UIWindowID id, string name)
    {
        //如果没有创建，那么久开始创建
        if (_instance.mWindows.ContainsKey(id) == false)
        {
            NewUIWindow.Create(_instance.mWindowsPath[id]);
        }
        _instance.changeWindow(id);
    }


    void changeWindow(UIWindowID id)
    {
        foreach (UIWindowID k in mWindows.Keys)
        {
            NewUIWindow wind = mWindows[k];
            if (k == id)
            {
                wind.Show();
            }
            else
            {
                wind.Hide();
            }
        }
    }

    /// <summary>
    /// After reparenting, the window keeps no offset, rotation or scale from its prefab.
    /// </summary>
    void resetPos(Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;
        t.localEulerAngles = Vector3.zero;
    }

}
