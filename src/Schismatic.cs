/*
 * Gathers the MeshRenderer and Rigidbody of the first eleven children as ball fragments and paints
 * every fragment with a stored colour. SetMaterialColor only stores that colour; SetSkinComponent
 * applies it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Schismatic : MonoBehaviour {
    [Header("球的碎裂块")]
    public List<MeshRenderer> ballsChunk;
    [Header("碎块的刚体")]
    public List<Rigidbody> rigdbodygame;
    public static Schismatic Instance;
    Vector3 v = new Vector3(0,0,0);
    Color ballColor;
    /// <summary>
    /// Start reads exactly this many children, and GetChild throws if there are fewer.
    /// </summary>
    int fragmentNum = 11;
    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }
	void Start () {
        for(int i = 0; i < fragmentNum; i++)
        {
            // Appends to the inspector-assigned lists instead of replacing them.
            ballsChunk.Add(transform.GetChild(i).GetComponent<MeshRenderer>());
            rigdbodygame.Add(transform.GetChild(i).GetComponent<Rigidbody>());
        }
        // Uses ballColor as it stands at Start. A colour set later takes effect only when
        // SetSkinComponent is called again.
        SetSkinComponent();
	}

    /// <summary>
    /// 更新自己的材质和自己的皮肤保持一致
    /// </summary>
    public void SetSkinComponent()
    {
        for (int i = 0; i < ballsChunk.Count; i++)
        {
            // Renderer.material gives each fragment its own material instance, so recolouring one
            // does not affect shared assets.
            ballsChunk[i].material.color = ballColor;
        }
    }

    /// <summary>
    /// 设置碎片的颜色和死亡球的颜色保持一致
    /// </summary>
    /// <param name="color"></param>
    public void SetMaterialColor(Color color)
    {
        ballColor = color;
    }

	// Update is called once per frame
	void Update () {
		
	}
}
