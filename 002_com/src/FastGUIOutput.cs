/*
 * A component that holds only a public int-to-int dictionary named references and has no behaviour
 * of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class FastGUIOutput : MonoBehaviour
{
    public Dictionary<int, int> references = new Dictionary<int, int>();
}
