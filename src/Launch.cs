/*
 * Startup coroutine: it records whether this is the first launch, asks SceneControl to load level
 * data, deserializes the skin image config and restores skin state. Each step waits a frame before
 * the next. It then activates the start scene object and calls SceneControl.onSwitch.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Launch : MonoBehaviour
{
    [Header("是否开启测试路段")]
    public bool isOpen;
    [Header("测试路段index")]
    public int index;

    public static bool isFirstEnterGame;

    /// <summary>
    /// PlayerPrefs key: a stored 0 or a missing key means first launch, and it is set to 1 during
    /// that launch.
    /// </summary>
    private readonly string Key_FirstEnterGame = "Key_FirstEnterGame";
    [Header("皮肤表格")]
    public SkinConfig _skinConfig;
    public SkinImageConfig _skinImageConfig;

    [Header("从第几关开始随机循环")]
    public int LevetSelect;

    public static Launch Instance;
    public GameObject sceneStart;

    void Awake()
    {
        Instance = this;
    }

    IEnumerator Start()
    {
        // Waits for every loading step to finish before the start scene is shown.
        yield return StartCoroutine(LoadingData());

        sceneStart.gameObject.SetActive(true);
        SceneControl.Instance.onSwitch();
    }

    IEnumerator LoadingData()
    {
        if (PlayerPrefs.GetInt(Key_FirstEnterGame, 0) == 0)
        {
            PlayerPrefs.SetInt(Key_FirstEnterGame, 1);
            isFirstEnterGame = true;
        }
        else
        {
            isFirstEnterGame = false;
        }
        yield return null;

        SceneControl.Instance.LoadingData(index, isOpen);
        yield return null;

        _skinImageConfig.Deserialize();
        yield return null;
        // Must run after isFirstEnterGame is set, because LoadSkinStatus reads it to grant skin 1
        // on a first launch. Creating SkinMgr here also reads _skinConfig through Launch.Instance.
        SkinMgr.Instance.LoadSkinStatus();
    }

    void Update()
    {

    }
}
