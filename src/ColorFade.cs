using UnityEngine;

/// <summary>
/// The background's two gradient colours, one material for each end, faded to a new pair.
/// </summary>
public class ColorFade : MonoBehaviour
{
    public static ColorFade Instance;
    [Header("背景渐变起始材质")]
    public Material startMaterial;
    [Header("背景渐变末尾材质")]
    public Material endMaterial;
    [Header("渐变时间")]
    public float fadeTime = 0.5f;

    private Color fromStart, fromEnd, toStart, toEnd;
    private float timer;

    void Awake()
    {
        Instance = this;
        timer = fadeTime;
    }

    void Update()
    {
        if (timer >= fadeTime)
            return;
        timer = Mathf.Min(timer + Time.deltaTime, fadeTime);
        startMaterial.color = Color.Lerp(fromStart, toStart, timer / fadeTime);
        endMaterial.color = Color.Lerp(fromEnd, toEnd, timer / fadeTime);
    }

    /// <summary>
    /// Fades from the colours shown now to the new pair over fadeTime seconds.
    /// </summary>
    public void SwitchBackgroundColor(Color start, Color end)
    {
        fromStart = startMaterial.color;
        fromEnd = endMaterial.color;
        toStart = start;
        toEnd = end;
        timer = 0;
    }
}
