// Stand-in for the game's NGUI joystick add-on: pressing and dragging set a direction in -1..1.
using UnityEngine;

public class NGUIJoystick : MonoBehaviour
{
    public static bool IsPressed;

    public float radius = 100f;
    public Vector2 position;

    Vector2 dragged;

    public void OnPress(bool pressed)
    {
        IsPressed = pressed;
        dragged = Vector2.zero;
        position = Vector2.zero;
    }

    public void OnDrag(Vector2 delta)
    {
        dragged += delta;
        position = dragged.magnitude > radius ? dragged.normalized : dragged / radius;
    }
}
