/*
 * Keeps a vibration on/off flag in PlayerPrefs. Awake loads it, and a missing key reads as 0,
 * meaning off. SwitchVibration_onoff flips the stored value and returns the new state.
 */
using UnityEngine;

public class VibrationMgr : MonoBehaviour
{
    public static VibrationMgr Instance;


    private const string Key_Vibration_onoff = "KEY_VIBRATION_ONOFF";
    public bool Vibration_onoff;  //强制关闭震动

    void Awake()
    {
        Instance = this;
        Vibration_onoff = PlayerPrefs.GetInt(Key_Vibration_onoff) == 1;
    }


    void OnEnable()
    {

    }


    /// <summary>
    /// 改变震动开关
    /// </summary>
    /// <returns>是否打开了振动</returns>
    public bool SwitchVibration_onoff()
    {
        // Toggles from the stored value rather than the field, so any stored value other than 0 is
        // switched to off.
        int value = PlayerPrefs.GetInt(Key_Vibration_onoff);

        Debug.Log("value:" + value);
        if (value == 0)
        {
            PlayerPrefs.SetInt(Key_Vibration_onoff, 1);
            Vibration_onoff = true;
        }
        else
        {
            PlayerPrefs.SetInt(Key_Vibration_onoff, 0);
            Vibration_onoff = false;
        }
        return Vibration_onoff;
    }
}
