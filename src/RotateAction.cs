/*
 * Once triggered, rotates the mode object about its local up axis through one full turn at
 * rotateSpeed radians per second. In patrol mode it then reverses direction and turns again,
 * repeatedly.
 */
using System.Collections;
using UnityEngine;

public class RotateAction : Action
{
    [Header("旋转的物体")]
    public GameObject mode;
    [Header("旋转速度")]
    public float rotateSpeed;
    [Header("移动的类型，一次，来回")]
    public MoveType rotateType;
    [Header("是否是顺时针")]
    public bool isClockwise = true;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 开始旋转动画
    /// </summary>
    /// <param name="_rotateSpeed">每秒旋转弧度，正负决定方向</param>
    IEnumerator StartRotateAction(float  _rotateSpeed)
    {
        // One turn takes 2π/rotateSpeed seconds; each frame turns by the time it adds.
        float rotatePeriod = (2 * Mathf.PI) / rotateSpeed;
        float rotateTimer = 0.0f;

        // The period comes from the rotateSpeed field rather than the argument, so a negated
        // argument only flips the direction, not the duration.
        while (rotateTimer < rotatePeriod)
        {
            // Clamps the last frame's step so the total turn is exactly one revolution. For
            // example, with a period of 2 s, a timer at 1.95 and deltaTime 0.1, the step is 0.05.
            float step = Mathf.Min(Time.deltaTime, rotatePeriod - rotateTimer);
            rotateTimer += step;
            mode.transform.Rotate(Vector3.up, _rotateSpeed * Mathf.Rad2Deg * step);
            yield return null;
        }

        //判断运动模式
        if (rotateType == MoveType.patrol)
        {
            // Each patrol turn starts a new coroutine with the opposite sign, so the
            // back-and-forth continues while this component is running.
            _rotateSpeed = -_rotateSpeed;
            StartCoroutine(StartRotateAction( _rotateSpeed));
        }
    }

    public override void startAction()
    {
        // isClockwise only chooses the sign passed to the coroutine.
        if (isClockwise)
        {
            StartCoroutine(StartRotateAction(rotateSpeed));
        }
        else
        {
            StartCoroutine(StartRotateAction(-rotateSpeed));
        }
    }
}
