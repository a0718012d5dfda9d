/*
 * Defines a boss display that adds nothing to MonsterDisplay beyond an empty constructor.
 */
using com.u3d.bases.controller;
using com.u3d.bases.display.controler;

namespace com.u3d.bases.display.character
{
    public class BossDisplay : MonsterDisplay
    {
        public BossDisplay()
        {
        }
    }
}
