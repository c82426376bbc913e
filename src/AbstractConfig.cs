/*
 * Base ScriptableObject for configs that are rebuilt from rows of string cells.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractConfig : ScriptableObject
{
    public abstract void reset(List<List<string>> data);
    public abstract void generalList();
    public abstract void initDict();
    bool isCreate = true;

    /// <summary>
    /// isCreate is true only while the subclass reset runs.
    /// </summary>
    public void resetData(List<List<string>> data)
    {
        isCreate = true;
        reset(data);
        isCreate = false;
    }
}
