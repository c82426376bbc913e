/*
 * Tip window that holds one parameter and notifies listeners when it is set. It also has a loader
 * for prefabs under the UI resources folder.
 */
using Params;
using System;
using UnityEngine;

public class NewUITip : AbstractUIWindow
{
    static readonly string folder = "prefab/UI/";
    [SerializeField]
    public UITipId tip;
    public Params.Params mParam;
    public event Action<Params.Params> onParamChange;
    /// <summary>
    /// Loads folder + path from Resources and returns null when nothing is found.
    /// </summary>
    public static GameObject GetPrefable(string path)
    {
        return Resources.Load<GameObject>(folder + path);
    }
    public void SetParam(Params.Params param)
    {
        mParam = param;
        if (null != onParamChange)
        {
            onParamChange(mParam);
        }
    }
}
