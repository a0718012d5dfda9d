// Stand-in for NGUI's UIDragDropContainer: marks an object dropped items may be parented to.
using UnityEngine;

public class UIDragDropContainer : MonoBehaviour
{
    public Transform reparentTarget;
}
