using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The skin list. Item i in the list holds the skin with index i+1, because skin indices start at
/// 1.
/// </summary>
public class SkinGroup : MonoBehaviour {
    [Header("item预设")]
    public List<SkinItem> skinItems;
    public GameObject skingame;
	// Use this for initialization
  
	void Start () {
        GenerateSkinItem();
        SelectItem(SkinMgr.Instance.CurSkinIndex-1);
    }
    void OnEnable()
    {
        // CurSkinIndex starts at 1, so subtracting 1 gives the list position. OnEnable runs before
        // Start, so on the first enable the list is still empty and Start marks the item instead.
        SelectItem(SkinMgr.Instance.CurSkinIndex-1);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Every item outside the given position is deselected; a position out of range deselects them
    /// all.
    /// </summary>
    public void SelectItem(int index)
    {
        for (int i = 0; i < skinItems.Count; i++)
        {
            if (index == i)
            {
                skinItems[i].selectImage.SetActive(true);
            }else
            {
                skinItems[i].selectImage.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 实例化皮肤预设
    /// </summary>
    public void GenerateSkinItem()
    {
        int totalnum = SkinMgr.Instance.GetSkinTotalNumber();
        for (int i = 0; i < totalnum; i++)
        {
            GameObject go = GameObject.Instantiate(skingame);
            go.SetActive(true);
            go.transform.SetParent(transform);
            go.transform.localScale = Vector3.one;
            SkinItem item = go.GetComponent<SkinItem>();
            // Skin info ids start at 1, so the loop index gets 1 added.
            SkinItemInfo info = SkinMgr.Instance.GetSkinItemInfo(i +1);
            item.index = info.index;
            item.skinGroup = this;
            item.refresh();
            // Items are added to skinItems, so calling this again would repeat the ones already
            // there.
            skinItems.Add(item);
        }
    }
}
