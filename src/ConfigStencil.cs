/*
 * Keeps, per stencil name, lists of safety and obstacle node groups in a serialized list, with a
 * name-keyed dictionary for lookup. UpdateStencilInfo writes only to the list. GetDict rebuilds
 * the dictionary on every call, but GetStencilClicpInfo builds it only when it is still null. So
 * after adding a new name, call InitDict or GetDict before the lookup can find it. Replaced groups
 * show up without a rebuild because the same object is edited.
 */
using System.Collections.Generic;
using UnityEngine;

//板块的信息
[System.Serializable]
public class StencilClicpInfo
{
    public string stencilName;
    public List<NodeGroupInfo> safetyNodeGroup;
    public List<NodeGroupInfo> obstacleNodeGroup;

    public StencilClicpInfo(string _stencilName, List<NodeGroupInfo> _safetyNodeGroup, List<NodeGroupInfo> _obstacleNodeGroup)
    {
        stencilName = _stencilName;
        safetyNodeGroup = _safetyNodeGroup;
        obstacleNodeGroup = _obstacleNodeGroup;
    }
}

//记录每一种版块里面的障碍物信息
public class ConfigStencil : ScriptableObject
{
    /// <summary>
    /// Not serialized; it is rebuilt from listStencilInfos.
    /// </summary>
    private Dictionary<string, StencilClicpInfo> _dic;
    public List<StencilClicpInfo> listStencilInfos = new List<StencilClicpInfo>();

    /// <summary>
    /// For an existing name both the safety and the obstacle groups are replaced.
    /// </summary>
    public void UpdateStencilInfo(string stencilClipName, List<NodeGroupInfo> safetyGroupInfo, List<NodeGroupInfo> obstacleGroupInfo)
    {   
        foreach (var stencilInfo in listStencilInfos)
        {   
            // Scans by name, and the first match is edited in place.
            if (stencilInfo.stencilName == stencilClipName)
            {
                stencilInfo.safetyNodeGroup = safetyGroupInfo;
                stencilInfo.obstacleNodeGroup = obstacleGroupInfo;
                return;
            }
        }            
        listStencilInfos.Add(new StencilClicpInfo(stencilClipName, safetyGroupInfo, obstacleGroupInfo));
    }

    public Dictionary<string, StencilClicpInfo> GetDict()
    {   
        InitDict();
        return _dic;
    }

    public void InitDict()
    {   
        if (_dic == null)
        {   
            _dic = new Dictionary<string, StencilClicpInfo>();   
        }
        else
        {   
            _dic.Clear();
        }
        foreach (var stencilInfo in listStencilInfos)
        {
            // With duplicate names, the first entry in the list wins.
            if (_dic.ContainsKey(stencilInfo.stencilName) == false)
            {
                _dic[stencilInfo.stencilName] = stencilInfo;
            }
        }
    }

    public StencilClicpInfo GetStencilClicpInfo(string stencilName)
    {   
        StencilClicpInfo stencilClicpInfo = null;
        if (_dic == null)
        {
            InitDict();
        }
        // An unknown name returns null.
        if (_dic.ContainsKey(stencilName))
        {
            stencilClicpInfo = _dic[stencilName];
        }   
        return stencilClicpInfo;
    } 
   
}
