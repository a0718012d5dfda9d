/*
 * Keeps a serialized list of animation clips on a GameObject; it has no behavior.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.utils
{
    /// <summary>
    /// 动作引用
    /// </summary>
    public class AnimationReference : MonoBehaviour
    {
        public List<AnimationClip> AnimationClips;
    }
}
