using UnityEngine;

/// <summary>
/// The items that float over the scene objects: names, hp bars, speech bubbles, titles. Each
/// item hangs under one root and follows its target (UIFollowTarget) until the target is gone. The kinds of role
/// (Monster, Pet) take the item of that name from Resources/Hud, an escort fairy's head (NPC) the
/// item Hud/npcHead (its name in "label", its goods icon and count); the others are a label
/// showing the given text in the given font size.
/// </summary>
public class HudView
{
    public enum Type
    {
        Monster,
        Pet,
        Npc,
        NPC,
        Dancer,
        MapPoint,
        Text
    }

    public static readonly HudView Instance = new HudView();

    private GameObject _root;

    private GameObject Root
    {
        get
        {
            if (_root == null)
            {
                _root = new GameObject("HudView");
            }
            return _root;
        }
    }

    public GameObject AddItem(string name, Transform target, Type type, int fontSize, Vector3 offset = default(Vector3))
    {
        GameObject item = type == Type.Monster || type == Type.Pet ? this.FromTemplate(name) : type == Type.NPC ? this.FromTemplate("npcHead") : new GameObject(name);
        item.transform.SetParent(this.Root.transform, false);
        item.transform.localPosition = offset;
        UIFollowTarget follow = item.GetComponent<UIFollowTarget>() ?? item.AddComponent<UIFollowTarget>();
        follow.target = target;
        // The item goes with its target (a display removed from the map takes its name and bar).
        follow.handler = delegate(UIFollowTarget followed) { if (followed.target == null) Object.Destroy(followed.gameObject); };
        if (type == Type.NPC)
        {
            item.name = name;
            UILabel nameLabel = NGUITools.FindInChild<UILabel>(item, "label");
            nameLabel.text = name;
            nameLabel.fontSize = fontSize;
        }
        else if (type != Type.Monster && type != Type.Pet)
        {
            UILabel label = item.AddComponent<UILabel>();
            label.text = name;
            label.fontSize = fontSize;
        }
        return item;
    }

    /// <summary>The title item (Hud/title) under parent.</summary>
    public GameObject AddTitleUI(Transform parent)
    {
        GameObject item = this.FromTemplate("title");
        item.transform.SetParent(parent, false);
        return item;
    }

    // The same under a parent given as its object, as the rank views pass it.
    public GameObject AddTitleUI(GameObject parent)
    {
        return AddTitleUI(parent.transform);
    }

    /// <summary>The dead pet's head (Hud/petDeathHead) under parent.</summary>
    public GameObject AddPetDeathHead(Transform parent)
    {
        GameObject item = this.FromTemplate("petDeathHead");
        item.transform.SetParent(parent, false);
        return item;
    }

    private GameObject FromTemplate(string name)
    {
        GameObject template = Resources.Load("Hud/" + name) as GameObject;
        GameObject item = template == null ? new GameObject(name) : (GameObject) Object.Instantiate(template);
        item.name = name;
        return item;
    }
}
