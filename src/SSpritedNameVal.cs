/*
 * Holds a sprite asset path, a name and an integer value. GetSprite loads through Resources from
 * the path stripped of "Assets/Resources/" and ".png", and Path is null when the asset path is
 * empty.
 */
using UnityEngine;
using System;

[Serializable]
public class SSpritedNameVal
{
    public string spriteAssetPath;
    public string spriteName;
    public int val;

    public string Path
    {
        get
        {
            if (string.IsNullOrEmpty(spriteAssetPath))
            {
                return null;
            }

            return spriteAssetPath.Replace("Assets/Resources/", string.Empty).Replace(".png", string.Empty);
        }
    }

    public Sprite GetSprite()
    {
        return (Sprite)Resources.Load(Path, typeof(Sprite));
    }

    /// <summary>
    /// The copy carries only the path and name; val is left behind.
    /// </summary>
    public SSpritedName GetSSpritedName()
    {
        return new SSpritedName()
        {
            spriteAssetPath = this.spriteAssetPath,
            spriteName = this.spriteName
        };
    }
}
