/*
 * An empty marker component that identifies soul drop targets.
 */
using UnityEngine;
namespace Com.Game.Module.Soul
{
    internal class SoulDragDropSurface : MonoBehaviour
    {

    }
}
