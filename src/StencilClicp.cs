/*
 * Level-segment template. It serializes the local positions of nodes under its SafetyPos and
 * ObstaclePos children into lists with one NodeGroupInfo per group. It can also prepare those
 * nodes by adding a Rigidbody plus Safetynode or ObstacleCollision and stripping rigidbodies from
 * the nodes' direct children.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable record of a name and a position list, produced here and by ObstacleSet and
/// SafetySet.
/// </summary>
[System.Serializable]
public class NodeGroupInfo
{
    /// <summary>
    /// ObstacleSet and SafetySet set this to the object's own name; StencilClicp sets it to the
    /// last child's name.
    /// </summary>
    public string nodeName;
    public List<Vector3> listPos;

}

public class StencilClicp : MonoBehaviour {
    [Header("替换安全预设列表")]
    public List<GameObject> safetys;
    [Header("特换障碍物预设列表")]
    public List<GameObject> obstacles;
    [Header("新模版名字")]
    public string newStencilName;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// 序列化这个模版
    /// </summary>
    public List<NodeGroupInfo> StartSerialization()
    {
        //安全区
        Transform SafetyPos = transform.Find("SafetyPos");
        // Returns null rather than an empty list when SafetyPos is missing, so callers must check.
        if(SafetyPos == null)
            return null;
        List<NodeGroupInfo> listNodeGroupInfo = new List<NodeGroupInfo>();
        // Enumerating a Transform visits direct children only, so each group gives one record and
        // deeper descendants are not listed.
        foreach(Transform nodedata in SafetyPos)
        {
            NodeGroupInfo nodeInfo = new NodeGroupInfo();
            nodeInfo.listPos = new List<Vector3>();

            foreach (Transform node in nodedata)
            {

                // Overwritten for each node, so the record ends up named after the group's last
                // child. An empty group keeps a null name and an empty list.
                nodeInfo.nodeName = node.gameObject.name;
                // Positions are local to the group, unlike the world positions ObstacleSet and
                // SafetySet record.
                nodeInfo.listPos.Add(node.localPosition);
            } 

            listNodeGroupInfo.Add(nodeInfo);
        }

        return listNodeGroupInfo;
    }

    /// <summary>
    /// Same walk as StartSerialization, applied to the ObstaclePos groups.
    /// </summary>
    public List<NodeGroupInfo> startSerializationObstacle()
    {
        //危险区
        Transform ObstaclePos = transform.Find("ObstaclePos");
        if (ObstaclePos == null)
            return null;
        List<NodeGroupInfo> listNodeGroupInfo = new List<NodeGroupInfo>();
        foreach (Transform nodedata in ObstaclePos)
        {
            NodeGroupInfo nodeInfo = new NodeGroupInfo();
            nodeInfo.listPos = new List<Vector3>();

            foreach (Transform node in nodedata)
            {

                nodeInfo.nodeName = node.gameObject.name;
                nodeInfo.listPos.Add(node.localPosition);
            }

            listNodeGroupInfo.Add(nodeInfo);
        }

        return listNodeGroupInfo;
    }
    /// <summary>
    /// 替换模版中的组件
    /// </summary>
    public void ReplaceCompenent()
    {
        // Modifies scene objects directly. DestroyImmediate removes components at once, which also
        // works in edit mode.
        Transform SafetyPos = transform.Find("SafetyPos");
        if (SafetyPos != null)
        foreach (Transform nodedata in SafetyPos)
        {
   
                foreach (Transform node in nodedata)
            {
                // Each component is added only when missing, so rerunning the method adds no
                // duplicates.
                if(node.gameObject.GetComponent<Rigidbody>() == null)
                {
                    node.gameObject.AddComponent<Rigidbody>();
                }
                if (node.gameObject.GetComponent<Safetynode>() == null)
                {
                    node.gameObject.AddComponent<Safetynode>();
                }
                // Strips Rigidbody from each node's direct children and keeps the node's own.
                // Deeper descendants are left unchanged.
                foreach (Transform node2 in node)
                {
                    if (node2.gameObject.GetComponent<Rigidbody>() != null)
                    {
                        DestroyImmediate(node2.gameObject.GetComponent<Rigidbody>());
                    }
                }
            }
       
        }
        Transform ObstaclePos = transform.Find("ObstaclePos");
        if (ObstaclePos != null)
        foreach (Transform nodedata in ObstaclePos)
        {
         
            foreach (Transform node in nodedata)
            {
                if (node.gameObject.GetComponent<Rigidbody>() == null)
                {
                    node.gameObject.AddComponent<Rigidbody>();
                }
                // Obstacles get ObstacleCollision instead of Safetynode, and its _obstacleType
                // stays at the enum default until set.
                if (node.gameObject.GetComponent<ObstacleCollision>() == null)
                {
                    node.gameObject.AddComponent<ObstacleCollision>();
                }
                foreach (Transform node2 in node)
                {
                    if (node2.gameObject.GetComponent<Rigidbody>() != null)
                    {
                        DestroyImmediate(node2.gameObject.GetComponent<Rigidbody>());
                    }
                }
            }
        }
    }
}
