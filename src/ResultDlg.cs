/*
 * Result dialog whose two buttons both return to the main window, reset the road through RoadMgr
 * and hide the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultDlg : MonoBehaviour {

    [Header("关卡信息")]
    public Text _curLevelText;
    [Header("当前分数")]
    public Text _curScoreText;
    [Header("最高分")]
    public Text _heighestScoreText;
    void OnEnable()
    {
    }
	// Use this for initialization
	void Start () {
		
	}

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Both handlers run the same steps and differ only in their log text.
    /// </summary>
    public void Btn_OnRestartClick()
    {
        Debug.LogError("重新开始................");
        UIMgr.Instance.ChangeWindow(UIWindowID.Main);
        RoadMgr.Instance.RestartGame();
        gameObject.SetActive(false);
    }
    public void Btn_OnReturnMainClick()
    {
        Debug.LogError("返回主界面................");
        UIMgr.Instance.ChangeWindow(UIWindowID.Main);
        RoadMgr.Instance.RestartGame();
        gameObject.SetActive(false);
    }
}
