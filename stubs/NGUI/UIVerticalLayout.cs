// Stand-in for the game's NGUI add-on UIVerticalLayout: Reposition stacks its active children downwards and calls onReposition.
using UnityEngine;

public class UIVerticalLayout : MonoBehaviour
{
    public delegate void OnReposition();

    public float spacing = 100f;
    public OnReposition onReposition;

    public void Reposition()
    {
        float y = 0f;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            child.localPosition = new Vector3(child.localPosition.x, y, child.localPosition.z);
            y -= spacing;
        }
        if (onReposition != null) onReposition();
    }
}
