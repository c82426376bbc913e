using UnityEngine;

/// <summary>
/// A window that UIMgr registers under its window id.
/// </summary>
public class NewUIWindow : AbstractUIWindow
{
    static readonly string folder = "prefab/UI/";
    [SerializeField]
    public UIWindowID window;

    /// <summary>
    /// Makes the window from Resources/prefab/UI/&lt;path&gt; and mounts it under UIWindowMount.
    /// </summary>
    public static NewUIWindow Create(string path)
    {
        NewUIWindow it = Instantiate(Resources.Load<GameObject>(folder + path)).GetComponent<NewUIWindow>();
        UIWindowMount.Mount(it.window, it);
        return it;
    }
}
