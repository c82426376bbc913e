/*
 * Reward tip body. It writes the diamond count from its NewUITip sibling's parameter into text and
 * hides itself on click.
 */
using Params;
using UnityEngine;
using UnityEngine.UI;

public class MessageTip : MonoBehaviour
{
    [Header("奖励钻石数量")]
    public Text _jewelText;
    private NewUITip tip;
    void Awake()
    {
        tip = GetComponent<NewUITip>();
    }

    /// <summary>
    /// The param must be a Param_int, because other kinds throw from GetInt.
    /// </summary>
    void UpDataInfo(Params.Params param)
    {
        if (param != null)
        {
            Debug.LogError("GetInt  " + param.GetInt());
            _jewelText.text = "获得"+param.GetInt() + "钻石！";
        }
    }


    void Start () {
		
	}

    /// <summary>
    /// It is subscribed only while enabled, so parameters set while it is inactive don't reach the
    /// text.
    /// </summary>
    void OnEnable()
    {
        tip.onParamChange += cb_updateParam;
    }
    void OnDisable()
    {
        tip.onParamChange -= cb_updateParam;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void cb_updateParam(Params.Params p)
    {
        UpDataInfo(p);
    }

    public void HandleOnClick()
    {
        gameObject.SetActive(false);
        
    }
}
