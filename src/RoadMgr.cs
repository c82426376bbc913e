/*
 * Builds the road for the current level by instantiating the prefab named "r_" plus the stage
 * name, replacing the previous road clip. It also sequences level entry, game over, restart and
 * level pass across the player, camera, UI and SceneControl. Levels beyond the number of road
 * prefabs reuse a random stage id near the end of the list.
 */
using System;
using UnityEngine;


//道路管理
public class RoadMgr : MonoBehaviour
{
    //存储关卡信息的key值
    private string KEY_LEVET = "KEY_LEVET";
    [HeaderAttribute("道路资源引用")]
    public roadListConfig roadListConfig;
    //随机关卡ID
    private int randomLevetNum;
    [HeaderAttribute("关卡信息")]
    public StageConfig stageConfig;
    public RoadClip curRoadClip;
    public static RoadMgr Instance;

    public Action<float> BridgeDownEvent;
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The random pick is drawn before the first road is built, so an out-of-range level
        // already has a value.
        randomLevet();
        InitData();
    }

    void Update()
    {


    }

    private void InitData()
    {

        GenerateLevelRoad(SceneControl.Instance.CurLevel);
    }

    /// <summary>
    /// 生成关卡
    /// </summary>
    private void GenerateLevelRoad(int StageId)
    {
        //如果关卡超出总关卡数，就随机生成
        Debug.Log("StageId:" + StageId);
        // Compares against the count of road prefabs, not stages. Example: with 30 prefabs, level
        // 31 uses randomLevetNum.
        if (StageId > roadListConfig.ReturnRoadClipNum())
        {
            StageId = randomLevetNum;

        }
        // Needs a StageInfo for StageId and a prefab named "r_" plus its stageName. GetRoadPrefab
        // returns a fresh instance.
        GameObject roadPrefab = this.roadListConfig.GetRoadPrefab("r_" + stageConfig.GetStageInfo(StageId).stageName);
        roadPrefab.transform.SetParent(transform);
        roadPrefab.transform.localPosition = Vector3.zero;
        roadPrefab.transform.localEulerAngles = Vector3.zero;
        roadPrefab.transform.localScale = Vector3.one;
        // The old clip is destroyed only after the new one is placed, and the new one becomes
        // curRoadClip.
        if (curRoadClip != null)
            Destroy(curRoadClip.gameObject);
        curRoadClip = roadPrefab.GetComponent<RoadClip>();
    }

    public void EnterNextLevel()
    {

        // Player and camera are reset and the road is rebuilt before play resumes.
        CPlayer.Instance.InitData();
        CameraFollow.Instance.InitData();
        GenerateLevelRoad(SceneControl.Instance.CurLevel);

        SceneControl.Instance.isPlaying = true;
    }

    public void GameOver()
    {   
        // Play stops first, which halts forward motion and the camera before the death effects.
        SceneControl.Instance.isPlaying = false;
        CPlayer.Instance.Die();
        PlayWindow.Instance.GameOverUI();
    }

    public void ReVive()
    {  
    }

    public void RestartGame()
    {   
        // SceneControl is reset first so the road is rebuilt for the level it reports.
        SceneControl.Instance.ReStartGame();
        GenerateLevelRoad(SceneControl.Instance.CurLevel);
        CPlayer.Instance.InitData();
        CameraFollow.Instance.InitData();
        PlayWindow.Instance.ResetProgress();
    }

    public void PassLevel()
    {   
        SceneControl.Instance.isPlaying = false;
        // The level is advanced now, so the next GenerateLevelRoad loads the following stage; a new
        // random pick is also drawn.
        SceneControl.Instance.AddCurLevel();
        PlayWindow.Instance.PassLevelUI();
        CPlayer.Instance.PassLevel();
        CameraFollow.Instance.PassLevelparticle();
        randomLevet();
    }

    public void randomLevet()
    {
        // The integer Random.Range excludes its maximum. Example: 30 prefabs and LevetSelect 5
        // give an id from 25 to 29.
        randomLevetNum = UnityEngine.Random.Range(roadListConfig.ReturnRoadClipNum()- Launch.Instance.LevetSelect, roadListConfig.ReturnRoadClipNum());
        Debug.Log("randomLevetNum:" + randomLevetNum);
       
    }

}
