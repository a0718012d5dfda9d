// Stand-in for NGUI's NGUITools (and the lookup helpers the game calls on GameObject/Component): acts on the engine stand-in's tree.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    public static Shader grayShader;

    // The component T on the child at path (a '/'-separated path under go; empty is go itself), or null.
    public static T FindInChild<T>(this GameObject go, string path = null)
    {
        if (go == null) return default;
        Transform t = string.IsNullOrEmpty(path) ? go.transform : go.transform.Find(path);
        return t == null ? default : t.gameObject.GetComponent<T>();
    }

    public static T FindInChild<T>(this Component c, string path = null) { return c == null ? default : c.gameObject.FindInChild<T>(path); }

    public static T FindInChild<T>(this GameObject go, string path, bool includeInactive) { return go.FindInChild<T>(path); }

    public static GameObject FindChild(this GameObject go, string path)
    {
        if (go == null) return null;
        Transform t = go.transform.Find(path);
        return t == null ? null : t.gameObject;
    }

    public static GameObject FindChild(this Component c, string path) { return c == null ? null : c.gameObject.FindChild(path); }

    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T c = go.GetComponent<T>();
        return c == null ? go.AddComponent<T>() : c;
    }

    public static GameObject AddChild(this GameObject parent) { return AddChild(parent, (GameObject)null); }

    // A copy of prefab (a new empty object where prefab is null) under parent, on parent's layer.
    public static GameObject AddChild(this GameObject parent, GameObject prefab)
    {
        GameObject go = prefab == null ? new GameObject() : (GameObject)Object.Instantiate(prefab);
        if (prefab != null) go.name = prefab.name;
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            // This copies the prefab's local position, rotation and scale, whereas NGUI's AddChild
            // resets a new child to zero position, identity rotation and unit scale.
            go.transform.localPosition = prefab == null ? Vector3.zero : prefab.transform.localPosition;
            go.transform.localRotation = prefab == null ? Quaternion.identity : prefab.transform.localRotation;
            go.transform.localScale = prefab == null ? Vector3.one : prefab.transform.localScale;
            go.layer = parent.layer;
        }
        return go;
    }

    public static T AddChild<T>(this GameObject parent) where T : Component { return AddChild(parent).AddComponent<T>(); }

    public static T AddChild<T>(this GameObject parent, T prefab) where T : Component { return AddChild(parent, prefab.gameObject).GetComponent<T>(); }

    public static void Destroy(Object obj)
    {
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }

    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }

    public static void SetActive(this Component c, bool state) { if (c != null) c.gameObject.SetActive(state); }

    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

    public static void SetLayer(this GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform) SetLayer(child.gameObject, layer);
    }

    public static List<GameObject> GetChildren(GameObject go)
    {
        List<GameObject> children = new List<GameObject>();
        foreach (Transform child in go.transform) children.Add(child.gameObject);
        return children;
    }

    public static int GetActiveChildrenCount(GameObject go)
    {
        int n = 0;
        foreach (Transform child in go.transform) if (child.gameObject.activeSelf) n++;
        return n;
    }

    public static void RemoveComponent<T>(this GameObject go) where T : Component
    {
        T c = go.GetComponent<T>();
        if (c != null) Object.Destroy(c);
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
        {
            T c = t.gameObject.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }

    public static void SetButtonEnabled(this Button button, bool enabled) { if (button != null) button.isEnabled = enabled; }

    public static void SetSpriteGray(this UISprite sprite, bool gray) { if (sprite != null) sprite.IsGray = gray; }

    // The camera that draws the layer: the main one, else the first whose culling mask holds it.
    public static Camera FindCameraForLayer(int layer)
    {
        // Camera.main is returned even when its culling mask lacks the layer, whereas NGUI returns
        // only a camera whose mask holds the layer, trying UI cameras first.
        if (Camera.main != null) return Camera.main;
        foreach (GameObject root in EngineLoop.Roots())
            foreach (Camera c in root.GetComponentsInChildren<Camera>(false))
                if (c.enabled && (c.cullingMask & (1 << layer)) != 0) return c;
        return null;
    }

    public static int RandomRange(int min, int max) { return min == max ? min : Random.Range(min, max + 1); }

    public static void SetLocalPositionToRayHit(Transform t) { }

    // "RRGGBB" (or "RRGGBBAA") at offset.
    public static Color ParseColor(string text, int offset)
    {
        int rgb = System.Convert.ToInt32(text.Substring(offset, 6), 16);
        float a = text.Length >= offset + 8 ? System.Convert.ToInt32(text.Substring(offset + 6, 2), 16) / 255f : 1f;
        return new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f, a);
    }
}
