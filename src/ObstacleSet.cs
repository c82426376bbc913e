/*
 * Editor-side serializer that collects the world positions of every transform under the child
 * named CompletNodeGroup. The result is a NodeGroupInfo named after this object, or null when that
 * child is missing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstacleSet : MonoBehaviour
{
    NodeGroupInfo nodeInfo;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 序列化路段的位置
    /// </summary>
    public NodeGroupInfo StartSerializationPos()
    {
        Transform CompletNodeData = transform.Find("CompletNodeGroup");

        if (CompletNodeData == null)
            return null;
        // Collects inactive objects and all depths. Because GetComponentsInChildren also returns
        // the group transform itself, it is removed next so that only nodes are recorded.
        Transform[] ts = CompletNodeData.GetComponentsInChildren<Transform>(true);
        List<Transform> nodePosList = new List<Transform>(ts);
        nodePosList.Remove(CompletNodeData);

        nodeInfo = new NodeGroupInfo();
        nodeInfo.nodeName = gameObject.name;
        nodeInfo.listPos = new List<Vector3>();
       
        for (int i = 0; i < nodePosList.Count; i++)
        {
            Debug.LogError("count "+i);
            nodeInfo.listPos.Add(nodePosList[i].position);
        }
        return nodeInfo;
    }
}
