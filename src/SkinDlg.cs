using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Skin shop dialog. It closes through UIMgr so the registered dialog state stays in sync.
/// </summary>
public class SkinDlg : MonoBehaviour {
    [Header("钻石数量")]
    public Text _jewelNum;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void Refresh()
    {
        
    }
    public void Btn_OnReturnClick()
    {
        Debug.LogError("返回..............");
        UIMgr.Instance.HideDlg(UIDlgId.SkinDlag);
    }
    public void Btn_OnFreeJewelClick()
    {
        Debug.LogError("免费钻石..............");
    }
}
