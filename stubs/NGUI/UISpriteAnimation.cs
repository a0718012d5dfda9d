// Stand-in for NGUI's UISpriteAnimation: names the frames of a sprite animation by prefix (no frames are played).
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = "";
}
