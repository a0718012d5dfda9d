// Stand-in for NGUI's UITextList: the lines added to a chat-style text list.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
    public List<string> lines = new List<string>();
}
