/*
 * Holds a sprite asset path plus a spriteName. Loading uses only the path, stripped of
 * "Assets/Resources/" and ".png", and Path is null when the asset path is empty.
 */
using UnityEngine;
using System;

[Serializable]
public class SSpritedName
{
    public string spriteAssetPath;
    public string spriteName;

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
}
