/*
 * Removes its own component from the GameObject on Awake.
 */
using UnityEngine;

namespace com.game.Public.core
{
    public class ShaderFinder : MonoBehaviour
    {

        void Awake()
        {
            NGUITools.RemoveComponent<ShaderFinder>(this.gameObject);
        }

    }
}
