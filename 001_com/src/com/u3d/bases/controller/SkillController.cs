using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>The skills of a display: the controller that uses them; Init readies them once the display is built.</summary>
    public class SkillController : MonoBehaviour
    {
        public ActionControler MeController;

        public void Init()
        {
        }
    }
}
