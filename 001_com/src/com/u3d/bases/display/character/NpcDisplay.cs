/*
 * Character display for NPCs that adds no members to BaseDisplay.
 */
using UnityEngine;

namespace com.u3d.bases.display.character
{
    public class NpcDisplay : BaseDisplay
    {
    }
}
