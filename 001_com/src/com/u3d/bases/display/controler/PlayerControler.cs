using com.u3d.bases.display.character;
using UnityEngine;

namespace com.u3d.bases.display.controler
{
    public class PlayerControler : ActionControler
    {
        /// <summary>Gives the name over the head the colour of the player's side on this map, as its guild name gets.</summary>
        public void ResetNameColor()
        {
            PlayerDisplay display = Me as PlayerDisplay;
            UILabel label = GoName == null ? null : NGUITools.FindInChild<UILabel>(GoName, "obj/Panel/label");
            if (display != null && label != null)
            {
                label.color = display.ResetHeadTextColor(label);
            }
        }
    }
}
