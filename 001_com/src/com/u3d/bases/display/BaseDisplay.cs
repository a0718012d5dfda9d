using UnityEngine;

namespace com.u3d.bases.display
{
    public class BaseDisplay
    {
    }
}
