/*
 * Holds colour sets and applies one to the shared road and obstacle materials and to the
 * background through ColorFade. While enabled, it answers SceneControl.onSwitch with a random set.
 * Key W picks a random set, S steps back one set with wrap-around, and X reapplies the current
 * one. colornum is shared by all three methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SceneColor
{
    [HeaderAttribute("背景渐变起始颜色")]
    public Color StartColor;
    [HeaderAttribute("背景渐变末尾颜色")]
    public Color EndColor;
    [HeaderAttribute("路面颜色")]
    public Color RoadColor;
    [HeaderAttribute("障碍物颜色")]
    public Color barrierColor;
}

public class SceneColorMgr : MonoBehaviour
{
    [HeaderAttribute("颜色组")]
    public List<SceneColor> scenecolor;
    [HeaderAttribute("路面材质")]
    public Material roadmaterial;
    [HeaderAttribute("障碍物材质")]
    public Material barrier;
    private int colornum = 0;

    private bool flag;

    void OnEnable()
    {
        // Subscribed in OnEnable and removed in OnDisable, so a disabled manager does not react.
        // The method group binds to the overload without parameters.
        SceneControl.Instance.onSwitch += SwitchColor;
    }

    void OnDisable()
    {
        SceneControl.Instance.onSwitch -= SwitchColor;
    }


    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.W))
        {
            SwitchColor();
            ChangeDangerTypeTrigger.Instance.Colour();
        }
            
        else if (Input.GetKeyDown(KeyCode.S))
        {
            SwitchColor(1);
            ChangeDangerTypeTrigger.Instance.Colour();
         }
            
        else if (Input.GetKeyDown(KeyCode.X)) {
            Recover();
        }
            
    }

    //颜色选择
     public void SwitchColor()
    {
        // The integer Random.Range gives 0..Count-1 and may repeat the current set. An empty list
        // makes the indexing below fail.
        colornum = UnityEngine.Random.Range(0, scenecolor.Count);

        //路面更改
        roadmaterial.color = scenecolor[colornum].RoadColor;
        //障碍物更改
        barrier.color = scenecolor[colornum].barrierColor;

        ColorFade.Instance.SwitchBackgroundColor(scenecolor[colornum].StartColor, scenecolor[colornum].EndColor);
    }

    public void SwitchColor(int v)
    {
        
           // Steps back with wrap-around. Example with 4 sets: 0 becomes 3, and 2 becomes 1.
           if (colornum == 0)
            colornum =  scenecolor.Count-1;
           else
            colornum--;

        //路面更改
        roadmaterial.color = scenecolor[colornum].RoadColor;
        //障碍物更改
        barrier.color = scenecolor[colornum].barrierColor;
        ColorFade.Instance.SwitchBackgroundColor(scenecolor[colornum].StartColor, scenecolor[colornum].EndColor);
    }
    /// <summary>
    /// These are material assets, so every renderer that shares them changes colour.
    /// </summary>
    public void Recover() {
        //路面更改
        roadmaterial.color = scenecolor[colornum].RoadColor;
        //障碍物更改
        barrier.color = scenecolor[colornum].barrierColor;
        ColorFade.Instance.SwitchBackgroundColor(scenecolor[colornum].StartColor, scenecolor[colornum].EndColor);
    }
}
