//------------------------------------------------------------
// desc:皮肤管理控制类
// time:2017年6月1日 17:15:40
//------------------------------------------------------------
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lazily created singleton that tracks owned skins and per-skin video-watch counts in dictionaries
/// and stores both in PlayerPrefs as text. Creating it reads the skin config from Launch.Instance,
/// so that must already exist.
/// </summary>
public class SkinMgr
{
    private static SkinMgr _instance;
    private readonly string Key_SkinStatus = "Key_SkinStatus";
    private readonly string Key_curSkinIndex = "Key_curSkinIndex";
    //已解锁的皮肤列表
    public Dictionary<int, int> dicSkins;
    //视频解锁的皮肤视频记录
    private readonly string Key_SkinVedioNumStatus = "Key_SkinVedioNumStatus";
    /// <summary>
    /// Maps a skin id to the number of videos watched for it so far. GetSkinVedioNum turns this
    /// into the number still needed.
    /// </summary>
    public Dictionary<int, int> dicSkinVedioNums;
    //配置
    private SkinConfig _skinConfig;
    //当前皮肤
    private int _curSkinIndex = 1;


    #region Public Method

    private SkinMgr()
    {
        _skinConfig = Launch.Instance._skinConfig;
    }


    public static SkinMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SkinMgr();
            }

            return _instance;
        }
    }

    public int CurSkinIndex
    {
        get
        {
            return _curSkinIndex;
        }
    }
    public void LoadSkinStatus()
    {
        // Both dictionaries are rebuilt here, so this must run before AddSkin, isOwnSkin or the
        // video methods use them.
        dicSkins = new Dictionary<int, int>();
        dicSkinVedioNums = new Dictionary<int, int>();

        if (Launch.isFirstEnterGame)
        {
            // On a first launch, skin 1 is added and saved before the stored string is read back.
            // The parse then skips those entries because the keys already exist.
            AddSkin(1);
        }
            string SkinStatus = PlayerPrefs.GetString(Key_SkinStatus, string.Empty);
            ParseSkinByString(SkinStatus, ref dicSkins);


            // The current skin comes from its own int key with a default of 1, not from the prefix
            // of the status string.
            _curSkinIndex = PlayerPrefs.GetInt(Key_curSkinIndex, 1);
            Debug.LogError("_curSkinIndex + " + _curSkinIndex);

            string VedioSkinStatus = PlayerPrefs.GetString(Key_SkinVedioNumStatus, string.Empty);
            ParseSkinByString(VedioSkinStatus, ref dicSkinVedioNums);
    }

    /// <summary>
    /// 添加皮肤，也会切换皮肤
    /// </summary>
    /// <param name="iSkinIndex">皮肤编号</param>
    public void AddSkin(int iSkinIndex)
    {
        if (_skinConfig.GetSkinInfo(iSkinIndex) == null)
        {
            return;
        }
        if (!dicSkins.ContainsKey(iSkinIndex))
        {
            dicSkins.Add(iSkinIndex, 1);
        }
        _curSkinIndex = iSkinIndex;

        SaveStatus();
    }

    public void SaveStatus()
    {
        // Layout is the current index, a colon, then "id, value;" pairs. For example, current 3
        // owning skins 1 and 3 gives "3:1, 1;3, 1;", and ParseSkinByString reads only the part
        // after the colon.
        string SkinStatus = String.Format("{0}:", _curSkinIndex);

        foreach (var skin in dicSkins)
        {
            SkinStatus += String.Format("{0}, {1};", skin.Key, skin.Value);
        }
        PlayerPrefs.SetInt(Key_curSkinIndex, _curSkinIndex);
        PlayerPrefs.SetString(Key_SkinStatus, SkinStatus);
    }
    /// <summary>
    /// 保存视频解锁皮肤数量
    /// </summary>
    /// <param name="index">皮肤Id</param>
    private void SaveSkinVedioNum(int index)
    {
        // Same layout as SaveStatus, but the prefix is the skin just updated rather than the
        // current skin.
        string SkinVedioNumStatus = String.Format("{0}:", index);

        foreach (var skin in dicSkinVedioNums)
        {
            SkinVedioNumStatus += String.Format("{0}, {1};", skin.Key, skin.Value);
        }
        PlayerPrefs.SetString(Key_SkinVedioNumStatus, SkinVedioNumStatus);
    }

    /// <summary>
    /// 只是切换皮肤，如果未解锁，不会自动解锁
    /// </summary>
    /// <param name="iSkinIndex">皮肤编号</param>
    public void SwitchSkin(int iSkinIndex)
    {
        if (_skinConfig.GetSkinInfo(iSkinIndex) == null)
        {
            return;
        }
        _curSkinIndex = iSkinIndex;

        SaveStatus();
    }

    /// <summary>
    /// 得到皮肤的总数量
    /// </summary>
    public int GetSkinTotalNumber()
    {

        return _skinConfig.GetSkinNum();
    }

    /// <summary>
    /// 获得皮肤对象
    /// </summary>
    /// <param name="index">下标</param>
    public SkinItemInfo GetSkinItemInfo(int index)
    {
        return _skinConfig.GetSkinInfo(index);
    }

    /// <summary>
    /// 购买皮肤
    /// </summary>
    ///  <param name="iSkinIndex">皮肤编号</param>
    public void BuySkin(int iSkinIndex)
    {
        Debug.LogError("BuySkin"+ iSkinIndex);
        // Buying the current skin, or an id missing from the config, does nothing. Otherwise the
        // skin is owned, made current and saved, just as AddSkin does.
        if (iSkinIndex == _curSkinIndex || _skinConfig.GetSkinInfo(iSkinIndex) == null)
        {
            return;
        }
        if (!dicSkins.ContainsKey(iSkinIndex))
        {
            dicSkins.Add(iSkinIndex, 1);
        }
        _curSkinIndex = iSkinIndex;
        SaveStatus();
    }

    /// <summary>
    /// 是否拥有皮肤
    /// </summary>
    public bool isOwnSkin(int iSkinIndex)
    {
        if (dicSkins.ContainsKey(iSkinIndex))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 看视频，皮肤数量加一
    /// </summary>
    /// <param name="iSkinIndex">皮肤Id</param>
    public void AddSkinVedioNum(int iSkinIndex, System.Action cb = null)
    {
        if (_skinConfig.GetSkinInfo(iSkinIndex) == null)
        {
            return;
        }

        // Counts a watch only for skins that are not yet owned and are configured as video type.
        // Any other skin just gets saved and the callback runs.
        if (!dicSkins.ContainsKey(iSkinIndex) && _skinConfig.IsVedioType(iSkinIndex))
        {
            if (dicSkinVedioNums.ContainsKey(iSkinIndex))
            {
                dicSkinVedioNums[iSkinIndex]++;
            }
            else
            {
                dicSkinVedioNums.Add(iSkinIndex, 1);
            }
            // Unlocks once the watch count reaches the configured num. For example, with num 3,
            // the third call leaves 0 remaining and AddSkin runs.
            if(GetSkinVedioNum(iSkinIndex) <= 0)
            {
                AddSkin(iSkinIndex);
            }
        }
        // Saves and invokes cb even when no count changed.
        SaveSkinVedioNum(iSkinIndex);
        if(cb != null)
        {
            cb();
        }
    }

    /// <summary>
    /// 获得每个皮肤需要观看多少次视频才能解锁
    /// </summary>
    public int GetSkinVedioNum(int iSkinIndex)
    {
        if (_skinConfig.GetSkinInfo(iSkinIndex) == null)
        {
            return 0;
        }
        //只是一个存储，看视频，需要读取表格里面的数据
        if (dicSkinVedioNums.ContainsKey(iSkinIndex))
        {
            Debug.Log("dicSkinVedioNums[iSkinIndex]:" + dicSkinVedioNums[iSkinIndex]);
            // Remaining views equal the configured num minus the views recorded; a skin with no
            // record returns the full num.
            return _skinConfig.GetSkinInfo(iSkinIndex).num - dicSkinVedioNums[iSkinIndex];
        }
         return  _skinConfig.GetSkinInfo(iSkinIndex).num;
    }

    /// <summary>
    /// 判断是否是视频类型
    /// </summary>
    public bool IsVedioType(int iSkinIndex)
    {
        return _skinConfig.IsVedioType(iSkinIndex);
    }

    /// <summary>
    /// 字符串解析
    /// </summary>
    private void ParseSkinByString(string data, ref Dictionary<int, int> dic, bool checkExist = true)
    {
        if (data == null || data.Length == 0)
        {
            return;
        }
        // RemoveEmptyEntries means a string without a colon yields one element, which is then
        // taken whole as the entry list.
        string[] kDatas = data.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

        string data_detail = string.Empty;
        //只有1关的情况
        if (kDatas.Length >= 2)
        {
            data_detail = kDatas[1];
        }
        else
        {
            data_detail = kDatas[0];
        }

        if (data_detail == null)
        {
            return;
        }
        //多个以;进行分割
        string[] entries = data_detail.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

        //以，进行解析key和value
        foreach (string entry in entries)
        {
            // Values keep a space after the comma, which Int32.Parse accepts. Text that is not
            // numeric throws FormatException.
            string[] keyValue = entry.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            // Entries without both a key and a value are skipped.
            if (keyValue.Length >= 2)
            {

                int iKey = Int32.Parse(keyValue[0]);
                int iValue = Int32.Parse(keyValue[1]);
                // With checkExist true (the default), an existing key keeps its value. With false,
                // Dictionary.Add throws on a duplicate key.
                if (!checkExist || !dic.ContainsKey(iKey))
                {
                    dic.Add(iKey, iValue);
                }
            }

        }

    }

    #endregion
}
