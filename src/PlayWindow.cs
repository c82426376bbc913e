/*
 * In-game panel. It tracks progress as the share of the player-to-finish distance covered since
 * the last reset and passes it to RoadMgr each frame while a round is playing. It also opens the
 * result or pass dialogs after a delay. ResetProgress must run with the player at the start,
 * because it fixes the full distance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayWindow : MonoBehaviour {

    public static PlayWindow Instance;

    [Header("当前关卡数")]
    public Text _curLevelNum;
    [Header("下一关关卡数")]
    public Text _nextLevelNum;
    [Header("关卡进度")]
    public Image _barImage;
    [Header("分数")]
    public Text _curScoreText;

    private float overall;
    private float LastValue;

    void Awake()
    {
        Instance = this;
    }
	void Start () {
        ResetProgress();
    }
	void Update () {

        if (!SceneControl.Instance.isPlaying)
        {
            return;
        }
        
         RoadMgr.Instance.BridgeDownEvent(GetCurProgress());
    }
    /// <summary>
    /// 刷新UI数据
    /// </summary>
    void Refresh()
    {
       
      
    }
    /// <summary>
    /// 游戏失败的界面展现
    /// </summary>
    public void GameOverUI()
    {
        // The splash dialog shows at once, and the result dialog shows one second later.
        UIMgr.Instance.ShowDlg(UIDlgId.SplashDlg);
        StartCoroutine(DelayShow(UIDlgId.ResultDlg,1.0f));
    }
    /// <summary>
    /// 过关弹出框
    /// </summary>
    public void PassLevelUI()
    {
        
        StartCoroutine(DelayShow(UIDlgId.PassDlg,1.50f));
    }
    /// <summary>
     /// 计算当前的进度
     /// </summary>
     /// <returns></returns>
    float GetCurProgress()
    {
        // With overall 100 and 25 left, progress is 1 - 25/100 = 0.75. A later reading of 0.7
        // still returns 0.75, so the value only grows until ResetProgress.
        float cur = FinishTrigger.Instance.transform.position.z - CPlayer.Instance.transform.position.z;
        float progress = 1f - cur / overall;
        if (progress <= LastValue)
        {
            return LastValue;
        }
        LastValue = progress;
        return progress;
    }
    /// <summary>
    /// 重置进度条
    /// </summary>
    public void ResetProgress()
    {
        overall = FinishTrigger.Instance.transform.position.z - CPlayer.Instance.transform.position.z;
        LastValue = 0.0f;
    }
    IEnumerator DelayShow(UIDlgId dlgid,float delaytime)
    {
        yield return new WaitForSeconds(delaytime);
        UIMgr.Instance.ShowDlg(dlgid);
    }
}
