/*
 * Moves the camera forward at a fixed speed while the scene is playing and stops it otherwise.
 * RoadMgr resets its pose with InitData and shows a level-complete particle effect that is
 * parented to the camera.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
   public static CameraFollow Instance;
    [SerializeField]
    private Rigidbody rigidbodyCamera;
    [HeaderAttribute("初始化位置")]
    public Transform startTrans;
   
    public float AutoMovementSpeed = 10f;
    [HeaderAttribute("通关粒子效果")]
    public GameObject particle;

    [HeaderAttribute("粒子初始位置")]
    public Transform particleTrs;

    private GameObject CurParticle;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {


    }

    void Update()
    {
        if (!SceneControl.Instance.isPlaying)
        {
            // Velocity is zeroed every frame while not playing, so the camera halts at once on
            // game over or level pass.
            rigidbodyCamera.velocity = Vector3.zero;
            return;
        }
        // Velocity is set directly rather than through a force, so the speed stays at exactly
        // AutoMovementSpeed along world z.
        rigidbodyCamera.velocity = Vector3.forward * AutoMovementSpeed;
    }


 
    /// <summary>
    /// 初始化
    /// </summary>
    public void InitData() {
        transform.localPosition = startTrans.localPosition;
        transform.localRotation = startTrans.localRotation;
    }

    /// <summary>
    /// 通关粒子效果
    /// </summary>
    public void PassLevelparticle() {
        CurParticle = Instantiate(particle);
        // Parented to the camera so the effect travels with it. It is placed at particleTrs's
        // local position.
        CurParticle.transform.parent = gameObject.transform;
        CurParticle.transform.localPosition = particleTrs.localPosition;
        CurParticle.SetActive(true);
    }

    /// <summary>
    /// 使用粒子销毁
    /// </summary>
    public void DestroyParticle() {
        // Destroys the instance made by the most recent PassLevelparticle call.
        Destroy(CurParticle);
    }
}
