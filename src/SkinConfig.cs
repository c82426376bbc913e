/*
 * Parses skin rows of string columns into SkinItemInfo records, keeps them serialized, and looks
 * them up through an index-keyed dictionary. GetSkinInfo and IsVedioType build the dictionary only
 * when it is null, and reset does not clear it. So initDict must run again after reset for lookups
 * to see the new rows.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SkinItemInfo
{
    public int index;
    public int price;
    public string itemName;
    public string itemIcon;
    public SkinType skinType ;
    public int num;
    /// <summary>
    /// Column order is index, price, name, icon, type as an integer, and count. A row with fewer
    /// than six columns, or a non-numeric column where a number is expected, throws.
    /// </summary>
    public static SkinItemInfo Parse(List<string> list)
    {
        return new SkinItemInfo
        {
            index = int.Parse(list[0]),
            price = int.Parse(list[1]),
            itemName = list[2],
            itemIcon = list[3],
            skinType = (SkinType)int.Parse(list[4]),
            num = int.Parse(list[5])
        };
    }
}

public class SkinConfig : AbstractConfig
{
    Dictionary<int, SkinItemInfo> _dic;
    [SerializeField]
    List<SkinItemInfo> _skinItemInfos;

    public override void reset(List<List<string>> data)
    {
        if (_skinItemInfos == null)
        {
            _skinItemInfos = new List<SkinItemInfo>();
        }
        else
        {
            _skinItemInfos.Clear();
        }
        foreach (var row in data)
        {
            _skinItemInfos.Add(SkinItemInfo.Parse(row));
        }
    }

    public override void generalList()
    {
    }

    public override void initDict()
    {
        if (_dic == null)
        {
            _dic = new Dictionary<int, SkinItemInfo>();
        }
        else
        {
            _dic.Clear();
        }
        foreach (var record in _skinItemInfos)
        {
            // With duplicate indexes, the later row overwrites the earlier one.
            _dic[record.index] = record;
        }
    }

    public SkinItemInfo GetSkinInfo(int index)
    {
        SkinItemInfo skin = null;
        if (_dic == null)
        {
            initDict();
        }
        if (_dic.ContainsKey(index))
        {
            skin = _dic[index];
        }
        return skin;
    }

    //是不是视频类型
    public bool IsVedioType(int indx)
    {
        if (_dic == null)
        {
            initDict();
        }

        // An unknown index returns false.
        if (_dic.ContainsKey(indx) && _dic[indx].skinType == SkinType.vedio)
        {
            return true;
        }
        return false;
    }

    public int GetSkinNum()
    {
        // Counts list rows, duplicates included, so it can exceed the number of dictionary
        // entries.
        return _skinItemInfos.Count;
    }

}
