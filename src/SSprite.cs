/*
 * Stores a sprite's asset path and loads it through Resources. For example,
 * "Assets/Resources/UI/coin.png" becomes the load path "UI/coin"; an empty path gives a null Path.
 */
using UnityEngine;
using System;

[Serializable]
public class SSprite
{
    public string spriteAssetPath;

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

    public SSprite(string assetPath)
    {
        spriteAssetPath = assetPath;
    }

    public Sprite GetSprite()
    {
        return (Sprite)Resources.Load(Path, typeof(Sprite));
    }
}
