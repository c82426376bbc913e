/*
 * When the player's Z reaches this marker during play, RoadMgr is told the level is passed, once
 * per instance.
 */
using UnityEngine;
public class FinishTrigger : MonoBehaviour
{
    bool isTrigger;
    public static FinishTrigger Instance;
    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!isTrigger && CPlayer.Instance)
        {
            if (CPlayer.Instance.transform.position.z >= transform.position.z)
            {
                // Returning before isTrigger is set means that reaching the marker while not
                // playing is checked again on later frames.
                if (!SceneControl.Instance.isPlaying)
                    return;
                isTrigger = true;
                RoadMgr.Instance.PassLevel();
            }
        }
    }
}
