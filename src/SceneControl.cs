/*
 * Lazily created plain C# singleton that holds round state: level, score, diamonds, danger type
 * and play flags. The best score and the current level persist in PlayerPrefs. LoadingData reads
 * them back. StartPlayerGame begins a round and fires onStartGame, and ReStartGame stops play and
 * clears score and isContinue.
 */
using UnityEngine;
/// <summary>
/// 场景管理
/// </summary>
public class SceneControl  {
    public int historyMaxScore { get; set; }
    private static SceneControl _instance;
    public bool isPlaying = false;
    /// <summary>
    /// Creates the instance on first read, without any lock.
    /// </summary>
    public static SceneControl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SceneControl();
            }
            return _instance;
        }
    }

    ObstacleType curDangerType = ObstacleType.type2;

    public ObstacleType CurDangerType
    {
        get
        {
            return curDangerType;
        }
    }

    private int _curLevel;
    private int _playScore;
    public bool isContinue;
    public int totalPassLevel;
    private int _playJewel;
    public bool _isRevived;
    readonly string Key_historyMaxScore = "Key_historyMaxScore";
    readonly string Key_curLevel = "Key_curLevel"; 

    public void SetCurDangerType(ObstacleType type)
    {
        curDangerType = type;
    }
    public int PlayScore
    {
        get
        {
            return _playScore;
        }
    }

    public int PlayCoin
    {
        get
        {
            return _playJewel;
        }
    }
    /// <summary>
    /// 加钻石
    /// </summary>
    /// <param name="num"></param>
    public void AddJewel(int num)
    {
        _playJewel += num;
    }
    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="index"></param>
    public void LoadingData(int index,bool isOpenTest = false)
    {
        // The best score is stored as a string, so a non-numeric saved value makes int.Parse
        // throw.
        historyMaxScore = int.Parse(PlayerPrefs.GetString(Key_historyMaxScore, "0"));
        // With isOpenTest the caller's index is used. Otherwise the saved level is used, or 1 when
        // nothing is saved.
        if(isOpenTest)
        {
            _curLevel = index;
        }
        else
        {
            _curLevel = PlayerPrefs.GetInt(Key_curLevel, 1);
        }
    }
    public void AddScore(int score)
    {
        _playScore += score;
        // The record is saved as soon as it is beaten. With a best of 120, a score going from 100
        // to 130 writes 130.
        if (_playScore > historyMaxScore)
        {
            
            historyMaxScore = _playScore;
            PlayerPrefs.SetString(Key_historyMaxScore, historyMaxScore.ToString());
        }
    }
    
    /// <summary>
    /// 获取当前关
    /// </summary>
    public int CurLevel
    {
        get
        {
            return _curLevel;
        }
    }
    /// <summary>
    /// 用做进入下一关的测试版
    /// </summary>
    public void AddCurLevel()
    {
        // It is saved right away, so the next LoadingData resumes at the new level.
        _curLevel++;
        PlayerPrefs.SetInt(Key_curLevel, _curLevel);
        Debug.LogError("_curLevel is : "+_curLevel);
    }

    public System.Action onStartGame;
    /// <summary>
    /// 开始游戏
    /// </summary>
    public void StartPlayerGame()
    {
        isPlaying = true;
        _isRevived = false;
        // isContinue keeps score and diamonds from the previous run, and ReStartGame clears it.
        if (!isContinue)
        {
            _playScore = 0;
            _playJewel = 0;
        }
        if (onStartGame != null)
            onStartGame.Invoke();
    }


    public void ReStartGame()
    {
        isPlaying = false;
        
        _playScore = 0;
        isContinue = false;
    }

    public System.Action onSwitch;
    public void EnterNextLevel()
    {
        
    }
}
