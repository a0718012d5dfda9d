// Stand-in for NGUI's UIAnchor: the offset that would pin its object to a side of the screen.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public Vector2 unitOffset;
}
