/*
 * Revive dialog. The skip button shows the result dialog and hides this one, and the revive button
 * only logs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviveDlg : MonoBehaviour {
    /// <summary>
    /// It is private but serialized, so the image can still be assigned in the Inspector.
    /// </summary>
    [SerializeField]
    private Image _reviveImage;
    [Header("视频图标")]
    public Sprite _vedioSprite;
    [Header("普通图标")]
    public Sprite _normalSprite;
    void OnEnable()
    {
    }
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Btn_OnReviveClick()
    {
        Debug.LogError("复活.....................");
    }
    public void Btn_OnThinksClick()
    {
        Debug.LogError("跳过.................");
        UIMgr.Instance.ShowDlg(UIDlgId.ResultDlg);
        gameObject.SetActive(false);
    }
}
