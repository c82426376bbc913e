/*
 * Maps road prefab names to prefabs. It instantiates a road by name and reports how many distinct
 * named prefabs exist, which RoadMgr treats as the number of fixed levels. The map is built on
 * first use from listRoadPrefab, skipping null entries, with later duplicates winning.
 */
using System.Collections.Generic;
using UnityEngine;

public class roadListConfig : ScriptableObject
{
    //原型
    public List<GameObject> listRoadPrefab;
    public Dictionary<string, GameObject> dicNamePrefab;

    public void Deserialize()
    {
        dicNamePrefab = new Dictionary<string, GameObject>();
        if (listRoadPrefab != null)
        {
            foreach (var prefab in listRoadPrefab)
            {
                if (prefab != null)
                {
                    dicNamePrefab[prefab.name] = prefab;
                }
            }
        }
    }

    public GameObject GetRoadPrefab(string name)
    {
        if (dicNamePrefab == null)
        {
            Deserialize();
        }
        GameObject prefab = null;
        dicNamePrefab.TryGetValue(name, out prefab);
        if (!prefab)
        {
            Debugger.LogError("Cannot find Road Prefab with name " + name);
            return null;
        }
        // Each call makes a new instance. RoadMgr parents it and destroys the previous one.
        return Instantiate(prefab);
    }

    public int ReturnRoadClipNum()
    {
        if (dicNamePrefab == null) {
            Deserialize();
        }
        // Counts distinct non-null names, so null or duplicate list entries do not add to the
        // level count.
        return dicNamePrefab.Count;
    }
}
