/*
 * Skin tip body that shows the Sprite passed through its NewUITip sibling and hides itself on
 * click.
 */
using Params;
using UnityEngine;
using UnityEngine.UI;

public class TipPanel : MonoBehaviour
{
    [Header("购买/获得皮肤图片")]
    public Image skinSprite;

    private NewUITip tip;
    void Awake()
    {
        tip = GetComponent<NewUITip>();
    }

    /// <summary>
    /// The param must be a Param_Sprite, because others throw in GetSprite. A null sprite throws
    /// when its name is logged.
    /// </summary>
    void UpDataInfo(Params.Params param)
    {
        if (param != null)
        {
            Debug.LogError("GetSprite  " + param.GetSprite().name);
            skinSprite.sprite = param.GetSprite();
        }
    }


    void Start () {
		
	}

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
