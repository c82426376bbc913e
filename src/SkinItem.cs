/*
 * One entry in the skin list; index is the 1-based skin id and the group's slot is index - 1.
 * Clicking equips an owned skin. Otherwise a jewel skin is bought, a video skin goes through
 * SkinVideoCallBack, and a level skin does nothing. refresh updates the video badge and the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinItem : MonoBehaviour {
    public int index;
    [Header("皮肤Icon")]
    public Image skinIcon;
    [Header("选中图标")]
    public GameObject selectImage;
    [Header("视频图标")]
    public GameObject vedioGo;
    [Header("视频次数")]
    public Text vedioNum;
    [HideInInspector]
    public SkinGroup skinGroup;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void ClickSelect()
    {
        SkinItemInfo info = SkinMgr.Instance.GetSkinItemInfo(index);
        if (SkinMgr.Instance.isOwnSkin(index))
        {
            Debug.Log("切换皮肤");
            SkinMgr.Instance.SwitchSkin(index);
            skinGroup.SelectItem(index - 1);
            refresh();
            // Ownership is checked again after SwitchSkin, so the component is applied only if the
            // skin is still owned.
            if (SkinMgr.Instance.isOwnSkin(index))
            {
                SkinSys.Instance.SetSkinComponent(index);
            }
        }
        else
        {
            // Applies the skin before BuySkin records it, and marks this entry both through the
            // group and directly.
            if (info.skinType == SkinType.jewel)
            {
                Debug.LogError("购买成功");
                SkinSys.Instance.SetSkinComponent(index);
               SkinMgr.Instance.BuySkin(index);
                skinGroup.SelectItem(index - 1);
                selectImage.SetActive(true);
            }
            else if (info.skinType == SkinType.vedio && !SkinMgr.Instance.isOwnSkin(index))
            {
                SkinVideoCallBack();
            }
            else if (info.skinType == SkinType.level)
            {

            }
        }
    }
    public void SkinVideoCallBack()
    {
        int curnum = SkinMgr.Instance.GetSkinVedioNum(index);
        Debug.LogError("SkinVideoCallBack + num " + curnum);
        // AddSkinVedioNum runs only while the count is above zero. Ownership is then read again in
        // case that call granted the skin.
        if (curnum > 0)
        {
            SkinMgr.Instance.AddSkinVedioNum(index);
        }
        if (SkinMgr.Instance.isOwnSkin(index))
        {
            SkinSys.Instance.SetSkinComponent(index);
        }
        refresh();
    }
    public void refresh()
    {
        // Owned skins hide the badge, and unowned video skins show it with the count as "X n".
        // Other cases leave the badge as it was.
        if (SkinMgr.Instance.isOwnSkin(index))
        {
            vedioGo.SetActive(false);
        }
        if (SkinMgr.Instance.IsVedioType(index) && !SkinMgr.Instance.isOwnSkin(index))
        {
            vedioGo.SetActive(true);
            vedioNum.text = "X "+SkinMgr.Instance.GetSkinVedioNum(index).ToString();
        }
        SkinItemInfo info = SkinMgr.Instance.GetSkinItemInfo(index);
        skinIcon.sprite = Launch.Instance._skinImageConfig.GetSkinIcon(info.itemName);
    }
}
