/*
 * Keeps one scene-wide lookup of sprites by name, filled once from preparedSprite. The first
 * instance to wake becomes Instance, and any later instance destroys its own GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SpriteProvider : MonoBehaviour
{
    public static SpriteProvider Instance;

    public Sprite[] preparedSprite;
    Dictionary<string, Sprite> spriteStock;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Instance = this;
            PreparedSpriteToStock();
        }
    }

    void OnEnable()
    {
        // The object deactivates itself on enable; lookups go through Instance and the dictionary,
        // so they still work while it is inactive.
        this.gameObject.SetActive(false);
    }

    void PreparedSpriteToStock()
    {
        foreach (Sprite spr in preparedSprite)
        {
            InsertSprite(spr);
        }
    }

    void InsertSprite(Sprite spr)
    {
        if (spr == null)
            return;

        if (spriteStock == null)
            spriteStock = new Dictionary<string, Sprite>();

        // When two prepared sprites share a name, the later one in the array replaces the earlier
        // one; null entries are skipped.
        if (spriteStock.ContainsKey(spr.name))
        {
            spriteStock[spr.name] = spr;
        }
        else
        {
            spriteStock.Add(spr.name, spr);
        }
    }

    public Sprite GetSprite(string spriteName)
    {
        if (spriteStock != null && spriteStock.ContainsKey(spriteName))
        {
            return spriteStock[spriteName];
        }
        else
        {
            return null;
        }
    }

    public Sprite GetSpriteIgnorePath(string spriteName)
    {
        string compare;
        // Only the part after the last slash is matched, so "Icons/Gold/coin" looks up "coin";
        // unknown names return null.
        int lastSlashIndex = spriteName.LastIndexOf("/");

        if (lastSlashIndex < 0)
        {
            compare = spriteName;
        }
        else
        {
            compare = spriteName.Substring(lastSlashIndex + 1);
        }

        if (spriteStock != null && spriteStock.ContainsKey(compare))
        {
            return spriteStock[compare];
        }
        else
        {
            return null;
        }
    }
}
