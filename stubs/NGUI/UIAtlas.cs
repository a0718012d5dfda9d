// Stand-in for NGUI's UIAtlas: its sprites' data by name (atlases load as blank placeholders, so it is often empty).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name) { return spriteList.Find(s => s.name == name); }

    public BetterList<string> GetListOfSprites()
    {
        BetterList<string> names = new BetterList<string>();
        foreach (UISpriteData sprite in spriteList) names.Add(sprite.name);
        return names;
    }
}
