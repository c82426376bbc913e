using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 管理关卡进度
/// </summary>
public class LevelProgress : MonoBehaviour
{
    /// <summary>
    /// 下一关
    /// </summary>
    [Header("下一关")]
    public Text beforeLevel;
    /// <summary>
    /// 当前关
    /// </summary>
    [Header("当前关")]
    public Text currentLevel;
    [Header("关卡进度条")]
    public Image progress;

    void Awake()
    {
    }
    /// <summary>
    /// Subscribes in OnEnable and unsubscribes in OnDisable so a disabled bar gets no events.
    /// RoadMgr and SceneControl must already exist at that point.
    /// </summary>
    void OnEnable()
    {
        RoadMgr.Instance.BridgeDownEvent += Updateprogress;
        SceneControl.Instance.onStartGame += Refresh;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDisable()
    {
        RoadMgr.Instance.BridgeDownEvent -= Updateprogress;
        SceneControl.Instance.onStartGame -= Refresh;
    }

    /// <summary>
    /// 更新进度
    /// </summary>
    public void Updateprogress(float value)
    {
 
            progress.fillAmount = value;
      
    }

    /// <summary>
    /// 配置改变了，改变文本和进度
    /// </summary>
    public void Refresh()
    {
        currentLevel.text = SceneControl.Instance.CurLevel.ToString();
        beforeLevel.text = (SceneControl.Instance.CurLevel + 1) + "";
        progress.fillAmount = 0;
    }

}
