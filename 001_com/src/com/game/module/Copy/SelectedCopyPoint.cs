/*
 * Holds the selected copy point's map id, its copy type as an int, and a first flag.
 */
using com.game;
using Com.Game.Utils;
using com.game.vo;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;

namespace Com.Game.Module.Copy
{
    public class SelectedCopyPoint
    {
        public uint mapId;
        public int copyType;
        public bool isFirst;
    }
}
