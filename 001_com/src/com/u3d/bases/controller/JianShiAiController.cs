using UnityEngine;

namespace com.u3d.bases.controller
{
    public class JianShiAiController : AiControllerBase
    {
    }
}
