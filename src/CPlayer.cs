/*
 * Drives the player ball from mouse drags. Each frame, Update clamps the mouse to the screen,
 * finds the press and release edges, and calls Control, which turns the pointer's movement since
 * the last frame into a sideways force on the rigidbody. FixedUpdate pushes the ball forward while
 * SceneControl reports play. LateUpdate then clamps it to a lane and to a window in front of
 * backLimit. RoadMgr resets the ball with InitData and ends a run with Die or PassLevel.
 * SetEnableModule frees the physics body and holds thrust at zero until the next press.
 */
using UnityEngine;

public class CPlayer : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. RoadMgr and RateOfProgressMgr read the player through it.
    /// </summary>
    public static CPlayer Instance;
    [HeaderAttribute("初始化位置")]
    public Transform startTrans;

    //是否点击
    private bool fire;
    /// <summary>
    /// fire_down is true only in the frame the button goes down, and fire_up only in the frame it
    /// is released. fire_prev holds the previous frame's button state for that comparison.
    /// </summary>
    private bool fire_down;
    private bool fire_prev;
    private bool fire_up;
    /// <summary>
    /// Set on a press and cleared on release. Thrust is applied only while it is set.
    /// </summary>
    private bool started;

    public float AutoMovementSpeed = 2f;

    [HeaderAttribute("往后不能超出的边界")]
    public Transform backLimit;

    [HeaderAttribute("粒子")]
    public GameObject sphereGranule;

    [HeaderAttribute("拖尾")]
    public GameObject sphereTrail;

    [HeaderAttribute("球的碰撞器")]
    public SphereCollider sphereCollider;

    [HeaderAttribute("Player Sphere")]
    public GameObject gamesphere;

    [HeaderAttribute("死亡后的球")]
    public GameObject Spherepreinstall;
    /// <summary>
    /// The dead-ball instance made by DieSphere. InitData destroys it.
    /// </summary>
    private GameObject dieAfterSphere;

    [HeaderAttribute("障碍球的材质")]
    public Material ObstacleMaterial;

    private Vector2 screenInp = Vector2.zero;
    private Vector3 start = Vector3.zero;
    private Vector3 end = Vector3.zero;
    private Vector2 lastMousePos;

    [SerializeField]
    private float ThrustSpeed = 20000f;
    /// <summary>
    /// The inspector thrust captured in Awake. It is restored on every press because
    /// SetEnableModule sets ThrustSpeed to 0.
    /// </summary>
    private float _recordThrustSpeed;

    [SerializeField]
    private Rigidbody rigidbodyBall;

    private Material playerMaterial;

    private Transform _trans;
    private SkinSys _skinSys;

    private Vector2 deltaPos;
    private bool canSpawnDieSphere;

    void Awake()
    {
        Instance = this;
        _trans = transform;
        _skinSys = GetComponent<SkinSys>();
        _skinSys.SetSkinComponent(SkinMgr.Instance.CurSkinIndex);
        _recordThrustSpeed = ThrustSpeed;
    }

    void Start()
    {
        playerMaterial = gamesphere.GetComponent<MeshRenderer>().materials[0];
    }

    void Update()
    {
        // Maps the mouse to -1..1 around the screen centre, clamps it, then maps it back to
        // pixels, so the net result is the mouse clamped to the screen. Example on a 1000x800
        // screen: x = -50 gives (-50-500)/1000*2 = -1.1, clamped to -1, so 0 px; y = 1200 gives
        // -2, clamped to -1, then flipped back, so 800 px.
        this.screenInp.x = Mathf.Clamp(((Input.mousePosition.x - (Screen.width / 2)) / Screen.width) * 2, -1, 1);
        this.screenInp.y = Mathf.Clamp(-((Input.mousePosition.y - (Screen.height / 2)) / Screen.height) * 2, -1, 1);
        this.screenInp.x = (this.screenInp.x + 1) * 0.5f;
        this.screenInp.y = ((-this.screenInp.y) + 1) * 0.5f;
        this.screenInp.x *= Screen.width;
        this.screenInp.y *= Screen.height;
        // The edge flags are cleared every frame, so each stays true for a single frame.
        this.fire_down = false;
        this.fire_up = false;
        this.fire = Input.GetMouseButton(0);
        if (this.fire && (!this.fire_prev))
        {
            this.fire_down = true;
        }
        if ((!this.fire) && this.fire_prev)
        {
            this.fire_up = true;
        }
        this.fire_prev = this.fire;
        this.Control();
    }


    private void FixedUpdate()
    {
        if (!SceneControl.Instance.isPlaying)
            return;
        //自动前进
        rigidbodyBall.MovePosition(transform.position + Vector3.forward * AutoMovementSpeed * Time.fixedDeltaTime);
    }

    private void LateUpdate()
    {
        // Runs after movement and physics for the frame. It keeps x in [-4, 4] and z in
        // [backLimit.z, backLimit.z + 100]. Example: with backLimit at z = 10, a ball at z = 115
        // is pulled back to 110.
        Vector3 pos = transform.position;
        if (pos.x > 4f)
            pos.x = 4f;
        if (pos.x < -4f)
            pos.x = -4f;

        if (pos.z < backLimit.position.z)
            pos.z = backLimit.position.z;
        if (pos.z > (backLimit.position.z + 100))
            pos.z = backLimit.position.z+100;
        transform.position = pos;
    }


    void Control()
    {
        // On a press, start and end are set to the same point so the first drag delta is zero.
        // This block runs before the isPlaying check, so a press while play is stopped still
        // restores thrust and sets started.
        if (this.fire_down)
        {
           
            this.started = true;
            this.start = this.screenInp;
            this.end = this.screenInp;

            ThrustSpeed = _recordThrustSpeed;
        }

        if (!SceneControl.Instance.isPlaying)
            return;
        // 滑动操作
        if (this.fire && (this.started))
        {
            this.start = this.screenInp;

            // The delta is the current point minus the last frame's point. Screen x maps to world
            // x and screen y to world z. Example: 10 px right and 5 px up at ThrustSpeed 20000
            // gives a force of (200000, 0, 100000).
            deltaPos = start - end;

            Vector3 thrustDir = new Vector3(deltaPos.x, 0, deltaPos.y);
            Vector3 thrust = thrustDir * ThrustSpeed;
            rigidbodyBall.AddForce(thrust);

            // Updated after the force so the next frame measures only new movement.
            this.end = this.screenInp;
     
        }

        if (this.fire_up)
        {

        }

        // A release clears started, so no force is applied until the next press.
        if (this.fire_up && this.started)
        {
            this.started = false;
        }
        if (!this.fire && !this.started)
        {

        }

    }




    /// <summary>
    /// 玩家死亡后球
    /// </summary>
    void DieSphere()
    {
        // canSpawnDieSphere is set only by SetEnableModule, so at most one dead ball is spawned per
        // enable.
        if (!canSpawnDieSphere)
            return;
        canSpawnDieSphere = false;
        // Read before Die hides gamesphere, so the dead ball takes the player's current colour.
        Color playercolor = gamesphere.GetComponent<Renderer>().material.color;
        dieAfterSphere = Instantiate(Spherepreinstall);
        dieAfterSphere.GetComponent<Schismatic>().SetMaterialColor(playercolor);
        dieAfterSphere.transform.position = transform.position;
    }


    /// <summary>
    /// 初始化
    /// </summary> 
    public void InitData()
    {
        // Resets for a new run. It removes any dead ball and restores the sphere and particles. It
        // keeps the body kinematic, so it does not move until SetEnableModule, and it reapplies
        // the current skin. The trail and collider stay off until SetEnableModule.
        Destroy(dieAfterSphere);
        gamesphere.SetActive(true);
        sphereGranule.SetActive(true);
        rigidbodyBall.isKinematic = true ;
        transform.localPosition = startTrans.localPosition;
        transform.localRotation = startTrans.localRotation;
        _skinSys.SetSkinComponent(SkinMgr.Instance.CurSkinIndex);
    }


    public void Die()
    {
        // Spawns the dead ball at the current position first, then hides the live sphere and its
        // effects and shakes the device and camera.
        DieSphere();
        gamesphere.SetActive(false);
        sphereGranule.SetActive(false);
        sphereTrail.SetActive(false);
        sphereCollider.enabled = false;
        GameShake();
        CameraBehavior.Instance.VibrateCamera(3f, 0.3f);
    }

    public void PassLevel()
    {
        // Turns off the trail, collider and particles, but leaves the sphere visible.
        sphereTrail.SetActive(false);
        sphereCollider.enabled = false;
        sphereGranule.SetActive(false);

        Debug.LogError("PassLevel");
    }

    /// <summary>
    /// 启用双管
    /// </summary>
    public void SetEnableModule()
    {
        // Allows one dead-ball spawn and sets danger type type2. It clears velocity left from
        // before, lets physics move the body, and sets thrust to 0 until the next press restores
        // it.
        canSpawnDieSphere = true;
        SceneControl.Instance.SetCurDangerType(ObstacleType.type2);
        rigidbodyBall.velocity = Vector3.zero;
        rigidbodyBall.isKinematic = false;
        sphereTrail.SetActive(true);
        sphereCollider.enabled = true;
        ThrustSpeed = 0;
    }

    /// <summary>
    /// 震动实现
    /// </summary>
    public void GameShake()
    {
        if (VibrationMgr.Instance.Vibration_onoff)
        {
            Handheld.Vibrate();
        }

    }

    private void SetSafeMaterial()
    {
        // Danger type type1 uses the obstacle material. Any other type uses the material captured
        // in Start.
        gamesphere.GetComponent<MeshRenderer>().material = SceneControl.Instance.CurDangerType == ObstacleType.type1 ? ObstacleMaterial : playerMaterial;
    }

    public void ChangeDangerType(ObstacleType type)
    {
        // The scene state is updated first so SetSafeMaterial reads the new type.
        SceneControl.Instance.SetCurDangerType(type);
        SetSafeMaterial();
    }
    
}
