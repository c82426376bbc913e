/*
 * Splash dialog that hides its own object when Shut is called.
 */
using UnityEngine;

public class SplashDlg : MonoBehaviour {

    void OnEnable()
    {
    }
    public void Shut()
    {
        gameObject.SetActive(false);

    }
}
