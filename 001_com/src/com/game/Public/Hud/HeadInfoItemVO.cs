/*
 * Holds one floating head-info text entry: its text, where it starts, its direction and type, how
 * long it shows, its label size, crit and fatal flags, and optional prefix, base-value and
 * colour-prefix strings.
 */
using UnityEngine;

namespace com.game.Public.Hud
{
    /// <summary>
    /// 信息Vo 
    /// </summary>
    public class HeadInfoItemVO
    {
        public string value;
        public Vector3 startPosition;
        public int dir;
        public HeadInfoItemType type;
        public float totalShowTime;
        public int labelSize;
        public bool isCrit; //是否暴击元素
        public bool isFatal;        //	是否致命打击
        public string prefix;//前缀
        public string baseVal;

        public string colorPrefix;//装备名称颜色标脚本

        /// <summary>
        /// The last three parameters default to null, and each argument is copied into the field of
        /// the same name.
        /// </summary>
        public HeadInfoItemVO(string value, Vector3 startPosition, int dir, HeadInfoItemType type, float totalShowTime, int labelSize, bool isCrit, bool isFatal, string prefix = null, string baseVal = null, string colorPrefix = null)
        {
            this.value = value;
            this.startPosition = startPosition;
            this.dir = dir;
            this.type = type;
            this.totalShowTime = totalShowTime;
            this.labelSize = labelSize;
            this.isCrit = isCrit;
            this.isFatal = isFatal;
            this.prefix = prefix;
            this.baseVal = baseVal;
            this.colorPrefix = colorPrefix;
        }
    }
}
