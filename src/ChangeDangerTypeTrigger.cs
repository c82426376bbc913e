/*
 * At start, the fence materials are tinted with the colour of an obstacle material. When the
 * player moves past this object along Z, the player's danger colour is switched to this trigger's
 * type, once per instance.
 */
using UnityEngine;

public class ChangeDangerTypeTrigger : MonoBehaviour
{

    /// <summary>
    /// Set to true on the first pass, so ChangeDangerType is sent only once.
    /// </summary>
    bool isTrigger;
    [Header("危险色类型")]
    public ObstacleType type;

    [Header("栅栏网格组件")]
    public MeshRenderer meshrenderer;
    [Header("当前障碍材质")]
    public Material Obstacle_material;
    Color color_1;



    /// <summary>
    /// Holds whichever instance ran Awake most recently, so with several triggers in a scene it
    /// refers to only one of them.
    /// </summary>
    public static ChangeDangerTypeTrigger Instance;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    public void Start()
    {
        Colour();
    }

    // Update is called once per frame
    void Update()
    {


        if (CPlayer.Instance.transform.position.z > transform.position.z)
        {
            if (isTrigger)
                return;
            isTrigger = true;
            CPlayer.Instance.ChangeDangerType(type);
        }

    }

    public void Colour()
    {
        // Keeps the alpha of material slot 2 and takes RGB from Obstacle_material, then applies
        // that colour to slots 2 and 4. The renderer must have at least five material slots.
        color_1.a = meshrenderer.materials[2].color.a;
        color_1.r = Obstacle_material.color.r;
        color_1.g = Obstacle_material.color.g;
        color_1.b = Obstacle_material.color.b;
        meshrenderer.materials[2].color = color_1;
        meshrenderer.materials[4].color = color_1;
      
    }
}
