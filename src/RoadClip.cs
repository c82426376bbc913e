using UnityEngine;

/// <summary>
/// Its Update calls StartMove every frame, and StartMove is empty.
/// </summary>
public class RoadClip : MonoBehaviour
{
    float speed = 5;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        StartMove();
    }

    public void StartMove()
    {
    }
}
