using UnityEngine;
using System;
/// <summary>
/// 角色触发行为，角色进入trigger包围盒才可以激活action
/// </summary>
public class TiggerAction : MonoBehaviour 
{

    public Action action;
    bool isTrigger;
	// Use this for initialization
	void Start () 
	{
	    
	}

    // Update is called once per frame
    void Update()
    {
        if(!isTrigger)
        {
            if (CPlayer.Instance.transform.position.z > transform.position.z)
            {
                isTrigger = true;
                action.startAction();
            }
        }
    }
}
