/*
 * Main menu panel. It shows the current and next level on each enable and mirrors and toggles the
 * vibration setting on its button. It starts play by switching UIMgr to the playing window,
 * starting the SceneControl round and enabling the player's modules.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainWindow : MonoBehaviour {

    [Header("最高分")]
    public Text _heigestSore;
    [Header("钻石数量")]
    public Text _jewelNum;
    [Header("声音按钮")]
    public Image _voiceImage;
    [Header("声音_开")]
    public Sprite _openSprite;
    [Header("声音_关")]
    public Sprite _closeSprite;
    [Header("当前关")]
	public Text currentProgress;
    [Header("下一关")]
    public Text nextProgress;
    [Header("震动on")]
    public Sprite shake_on;
    [Header("震动off")]
    public Sprite shake_off;
    [Header("震动按钮")]
    public Button shake_butt;
    void OnEnable()
    {
        Init();   
    }
    // Use this for initialization
    void Start () {
        // Start runs only once, so later changes to the sprite go through Btn_OnShakeSetClick.
        shake_butt.image.sprite = VibrationMgr.Instance.Vibration_onoff ? shake_on : shake_off;
    }
	
	// Update is called once per frame
	void Update () {

    }
    /// <summary>
    /// Level 3 shows as 3 and 4. Reading on each enable picks up level changes made while the panel
    /// was hidden.
    /// </summary>
    void Init()
    {
        currentProgress.text = SceneControl.Instance.CurLevel.ToString();
        nextProgress.text = (SceneControl.Instance.CurLevel + 1).ToString();
    }
    /// <summary>
    /// The sprite follows the value that SwitchVibration_onoff returns, taken as the new on state.
    /// </summary>
    public void Btn_OnShakeSetClick()
    {
        if (VibrationMgr.Instance.SwitchVibration_onoff())
        {
            shake_butt.image.sprite = shake_on;
        }else
        {
            shake_butt.image.sprite = shake_off;
        }
        Debug.LogError("震动设置...............");
    }
    public void Btn_OnSkinClick()
    {
        Debug.LogError("皮肤商城...............");
        UIMgr.Instance.ShowDlg(UIDlgId.SkinDlag);
    }
    public void Btn_OnStartGameClick()
    {
        Debug.LogError("开始游戏...............");
        UIMgr.Instance.ChangeWindow(UIWindowID.Playing);
        SceneControl.Instance.StartPlayerGame();
        CPlayer.Instance.SetEnableModule();
    }
}
