/*
 * MonoBehaviour whose Start and Update methods are empty.
 */
using UnityEngine;

namespace com.u3d.bases.controller
{
    public class HurtControllerBase: MonoBehaviour
    {
        void Start()
        {
        }

        void Update()
        {
        }
    }
}
