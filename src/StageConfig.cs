/*
 * Parses stage rows into StageInfo records, keeps them serialized, and looks them up by stageId
 * through a dictionary built lazily. As with the other configs, reset does not clear the
 * dictionary, so initDict must run again before lookups see new rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StageInfo
{
    public int stageId;
    public string stageName;
    public string desc;
    public float speed;
    public int length;

    /// <summary>
    /// Column order is id, name, description, speed and length. Missing or malformed numeric
    /// columns throw.
    /// </summary>
    public static StageInfo Parse(List<string> list)
    {
        return new StageInfo
        {
            stageId = int.Parse(list[0]),
            stageName = list[1],
            desc = list[2],
            speed = float.Parse(list[3]),
            length = int.Parse(list[4])
        };
    }
}


public class StageConfig : AbstractConfig
{
    Dictionary<int, StageInfo> _dic;
    [SerializeField]
    List<StageInfo> _stageInfos;
    public override void reset(List<List<string>> data)
    {
        if (_stageInfos == null)
        {
            _stageInfos = new List<StageInfo>();
        }
        else
        {
            _stageInfos.Clear();
        }
        foreach (var row in data)
        {
            _stageInfos.Add(StageInfo.Parse(row));
        }
    }

    public override void generalList()
    {
    }

    public override void initDict()
    {
        if (_dic == null)
        {
            _dic = new Dictionary<int, StageInfo>();
        }
        else
        {
            _dic.Clear();
        }
        foreach (var record in _stageInfos)
        {
            // With duplicate ids, the later row wins.
            _dic[record.stageId] = record;
        }
    }

    public StageInfo GetStageInfo(int sId)
    {
        StageInfo stage= null;
        if (_dic == null)
        {
            initDict();
        }
        // An unknown id returns null. RoadMgr reads stageName from this result.
        if (_dic.ContainsKey(sId))
        {
            stage = _dic[sId];
        }
        return stage;
    }

    public int GetStageNum()
    {
        if (_dic == null)
        {
            initDict();
        }
        // Counts distinct stage ids, not list rows.
        return _dic.Count;
    }
}
