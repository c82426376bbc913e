using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 皮肤组件（身体+拖尾+碎片材质）
/// </summary>
[Serializable]
public class SkinComponent
{
    [Header("小球材质")]
    public Material bodyMaterial;
    [Header("拖尾材质")]
    public Material trailMaterial;
}

/// <summary>
/// 皮肤创建面板
/// </summary>
public class SkinSys : MonoBehaviour
{
    /// <summary>
    /// 小球的属性
    /// </summary>
    [Header("小球Body")]
    public MeshRenderer playerBody;
    [Header("拖尾")]
    public TrailRenderer trail;
    //小球的材质颜色
    Material CurrMaterial;
    public static SkinSys Instance;

    /// <summary>
    /// 当前皮肤的ID
    /// </summary>
    public int curSkinIndex = 1;

    [Header("皮肤列表")]
    public List<SkinComponent> listSkinComponent = new List<SkinComponent>();
    

    void Awake()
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
    }

    /// <summary>
    /// 初始化死亡球的数据
    /// </summary>
    void InitData()
    {
        
    }

    /// <summary>
    /// 更新死亡球的皮肤
    /// </summary>
    /// <param name="index">皮肤编号</param>
    public void SetSkinComponent(int index)
    {
        Debug.Log("index:" + index);
        if (index > listSkinComponent.Count)
            return;
        curSkinIndex = index;
        playerBody.material = listSkinComponent[index-1].bodyMaterial;
        trail.material = listSkinComponent[index-1].trailMaterial;
        CurrMaterial = listSkinComponent[index-1].bodyMaterial;
    }

    /// <summary>
    /// 获得材质颜色
    /// </summary>
    public Material GetMaterial()
    {
        return CurrMaterial;
    }


}
