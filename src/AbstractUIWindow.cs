using UnityEngine;

/// <summary>
/// Base of windows, dialogs and tips: showing one activates its GameObject.
/// </summary>
public abstract class AbstractUIWindow : MonoBehaviour
{
    public GameObject getGameObject
    {
        get
        {
            return gameObject;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
