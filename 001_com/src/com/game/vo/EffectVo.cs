/*
 * Describes one visual effect to play: its resource, delay, placement (position, offset and
 * rotation), direction, speed and an optional target object.
 */
using UnityEngine;

namespace com.game.vo
{
    public class EffectVo
    {
        public string id;
        public string name;
        public string url;
        public float waitTime;
        public bool isChangeDir = false;

        /// <summary>
        /// 旋转角度
        /// </summary>
        public Vector3 eulerAngles = Vector3.zero;
        /// <summary>
        /// 位置
        /// </summary>
        public Vector3 position;
        /// <summary>
        /// 位置偏差
        /// </summary>
        public Vector3 posOffset = Vector3.zero;
        public int direction;
        public float speed;
        public GameObject target;
    }
}
