// Stand-in for NGUI's UIDrawCall: only its Clipping kinds are named by the game.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }

    public int renderQueue = 3000;
}
