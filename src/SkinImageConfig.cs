/*
 * Maps sprite names to sprites for skin icons. GetSkinIcon returns the sprite, or logs and returns
 * null for an unknown name.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinImageConfig : ScriptableObject
{
    [HeaderAttribute("图片资源")]
    public List<Sprite> listSkinImage;
    public Dictionary<string, Sprite> _dicSkin;
    /// <summary>
    /// Must run before GetSkinIcon, which does not build the dictionary itself.
    /// </summary>
    public void Deserialize()
    {
        _dicSkin = new Dictionary<string, Sprite>();
        if (listSkinImage != null)
        {
            foreach (var skin in listSkinImage)
            {
                // Unity's null check also skips missing or destroyed sprites. With duplicate
                // names, the later sprite wins.
                if (!skin)
                {
                    continue;
                }
                _dicSkin[skin.name] = skin;
            }
        }
    }

    public Sprite GetSkinIcon(string name)
    {
        Sprite skin = null;
        // An unknown name logs an error and returns null.
        _dicSkin.TryGetValue(name, out skin);
        if (!skin)
        {
            Debugger.LogError("Cannot find image with name " + name);
            return null;
        }
        return skin;
    }
}
