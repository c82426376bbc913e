/*
 * Shakes the camera by moving its viewport rect by a random amount each frame while a timer counts
 * down, then puts the rect back to full screen. VibrateCamera starts or restarts a shake, and
 * Update applies it. Instance is set in Awake, so callers need this object to be awake first.
 */
using UnityEngine;

/// <summary>
/// 摄像机
/// </summary>
public class CameraBehavior : MonoBehaviour
{
    #region Camera

    public static CameraBehavior Instance = null;
    private void Awake()
    {
        Instance = this;
    }
    public Camera camera;
    [Header("相机震动基准数值")]
    public float BaseVibrateAmplitude = 0.01f;          //相机震动的基准系数，震动的幅度与当前相机的视场大小呈正相关
    private float VibrationTimer;               //定时器，单位秒，衰减至0时停止震动
    private float CurrentVibrateCoeff = 1.0f;   //当前的震动系数，震动的幅度与之呈正相关
    private bool IsVibrating = false;           //相机是否正处于震动状态中

    private void Start()
    {

    }
    void Update()
    {
        UpdateCameraVibration();
    }
    /// <summary>
    /// With the defaults, 0.01 × 1 gives offsets between -0.005 and 0.005 of the viewport on each
    /// axis.
    /// </summary>
    private void UpdateCameraVibration()
    {
        //计算当前的震动幅度
        float RunningVibrationAmp = BaseVibrateAmplitude * CurrentVibrateCoeff;

        //随机一个-0.5~+0.5的偏移量
        float OffsetX = (Random.value - 0.5f) * RunningVibrationAmp;
        float OffsetY = (Random.value - 0.5f) * RunningVibrationAmp;

        //设置该偏移量到runningCamera的视场区域
        camera.rect = new Rect(OffsetX, OffsetY, 1f, 1f);

        //计时器
        VibrationTimer -= Time.deltaTime;
        // This also runs on idle frames, because the timer stays at or below zero, so the full
        // rect replaces the random one set above in the same frame.
        if (VibrationTimer <= 0f)
        {
            EndCameraVibration();
        }
        // Holding G restarts a 0.3 second shake with coefficient 1 on every frame.
        if (Input.GetKey(KeyCode.G))
        {
             VibrateCamera(1, 0.3f);
        }
    }
    private void EndCameraVibration()
    {
        IsVibrating = false;
        VibrationTimer = 0f;
        camera.rect = new Rect(0f, 0f, 1f, 1f);
    }
    public void VibrateCamera(float VibrateCoeff, float VibrateSeconds)
    {
        IsVibrating = true;
        CurrentVibrateCoeff = VibrateCoeff;
        VibrationTimer = VibrateSeconds;
    }
    #endregion
}
