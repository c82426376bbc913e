using UnityEngine;

public class PassDlg : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Moves to the next level. The road is reset, the switch event fires, and then the progress
    /// position is worked out again.
    /// </summary>
    public void  Btn_OnNextLevelClick()
    {
        UIMgr.Instance.ChangeWindow(UIWindowID.Main);
        RoadMgr.Instance.RestartGame();
        SceneControl.Instance.onSwitch();
        RateOfProgressMgr.Instance.CalculationOfPosition();
        CameraFollow.Instance.DestroyParticle();
        gameObject.SetActive(false);
    }
}
