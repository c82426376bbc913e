/*
 * Ends the game when an object on the player layer collides with this obstacle while its colour
 * type matches the current danger type, reporting once per instance.
 */
using UnityEngine;

public class ObstacleCollision : MonoBehaviour
{

    bool isCollision;
    /// <summary>
    /// 用于表明自己是什么颜色的障碍
    /// </summary>
    [Header("障碍物类型")]
    public ObstacleType _obstacleType;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        // A non-matching colour returns before isCollision is set, so a later hit can still end
        // the game after the danger type changes.
        if (_obstacleType != SceneControl.Instance.CurDangerType)
            return;

        if (isCollision)
            return;
        if (collision.gameObject.layer == Layer.Player)
        {
            isCollision = true;
            RoadMgr.Instance.GameOver();
        }

    }
}
