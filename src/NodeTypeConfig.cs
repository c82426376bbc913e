/*
 * Maps prefab names to prefabs and instantiates them by name. Deserialize rebuilds the map from
 * listPrefab and skips null entries; with duplicate names, the later entry wins. GetPrefab builds
 * the map on first use, then returns a new instance, or logs and returns null for an unknown name.
 */
using System.Collections.Generic;
using UnityEngine;

public class NodeTypeConfig : ScriptableObject
{
    //原型
    public List<GameObject> listPrefab;
    /// <summary>
    /// Changes to listPrefab after the first lookup are not seen until Deserialize runs again.
    /// </summary>
    public Dictionary<string, GameObject> dicNamePrefab;

    public void Deserialize()
    {
        dicNamePrefab = new Dictionary<string, GameObject>();
        if (listPrefab != null)
        {
            foreach (var prefab in listPrefab)
            {
                if (prefab != null)
                {
                    dicNamePrefab[prefab.name] = prefab;
                }
            }
        }
    }

    public GameObject GetPrefab(string name)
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
        // Each call makes a new instance, which the caller owns.
        return Instantiate(prefab);
    }

}
