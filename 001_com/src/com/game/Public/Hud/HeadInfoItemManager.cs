/*
 * Turns damage, healing, element and drop values into floating text entries above characters and
 * hands them to HeadInfoItemPool for display. Each entry is placed from the target's transform and
 * collider height. Each character of the value gets a color prefix chosen by item type, by whether
 * the target is a PlayerDisplay, by the sign and by isMe. Crit and fatal hits are shown at once;
 * other entries go into a static queue. Update trims that queue to its newest twelve and shows at
 * most four entries per call. While a gold entry is still showing, a new gold entry is merged into
 * it.
 */
using com.game.manager;
using com.u3d.bases.display;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using com.u3d.bases.display.character;
using Random = UnityEngine.Random;
using Assets.Scripts.com.game.consts;
using XLua;

namespace com.game.Public.Hud
{
    [Hotfix]
    public class HeadInfoItemManager
    {
        public enum NumColor
        {
            Color_gray = 0,
            Color_Green,
            Color_Red,
            Color_purple,
            Color_blue,
            Color_yellow,
            Color_fire,
        }
        /// <summary>
        /// The constructor is private, so Instance is the only object; creating it calls Drive on
        /// the pool instance.
        /// </summary>
        public static HeadInfoItemManager Instance = new HeadInfoItemManager();
        HeadInfoItemManager() { HeadInfoItemPool.Instance.Drive(); }

        /// <summary>
        /// Indexed by NumColor's integer value, so the seven entries line up with the seven enum
        /// members in order; a new color needs an entry in both.
        /// </summary>
        public string[] ColorPrefix = new string[] {"1_", "2_", "3_", "4_", "5_", "6_", "7_" };
        public const int frameShowNum = 4;
        /// <summary>
        /// Static and shared by every caller; Clear empties it.
        /// </summary>
        public static Queue<HeadInfoItemVO> itemQueue = new Queue<HeadInfoItemVO>();
        /// <summary>
        /// Last gold entry shown; Update adds a new gold amount into it while it is still active,
        /// so a stream of pickups shows one running total instead of one text each.
        /// </summary>
        private HeadInfoItem goldItem;//为了解决捡金币时，调用ShowHeadInfo过多导致卡死情况


        private StringBuilder stb = new StringBuilder();

        /// <summary>
        /// 颜色前缀
        /// </summary>
        public string GetColor(NumColor color)
        {
            return ColorPrefix[(int)color];
        }

        /// <summary>
        /// showTime 显示时间
        /// </summary>
        public void ShowHeadInfo(string value, Color color, Vector3 startPosition, int dir, HeadInfoItemType type, float totalShowTime = 1.4f, int labelSize = 32)
        {
        }


        /// <summary>
        /// 头顶飘字
        /// signBit -1 减 0 为  +1 加
        /// dir 方向 6方向
        /// </summary>
        public void ShowHeadInfoByTarget(ActionDisplay target, HeadInfoItemType type, string val,int signBit = 1, int dir = 4, float totalShowTime = 1f, float yRatio = 1f, int labelSize = 32, bool isMe = false, bool split = false, long cutHp = 0, bool isCrit = false, bool isFatal = false)
        {
            var position = target.Controller.transform.position;
            // Height is collider height times yRatio plus a random offset from -0.2 to 0.2; with
            // yRatio 1 and a collider 2 high, the text starts between 1.6 and 2.4 above the
            // target.
            position.y = position.y + target.BoxCollider.size.y * (yRatio + Random.Range(-0.2f, 0.2f));

            string colorPrefix = GetColorPrefix(target, type, signBit, isMe);
            StringPlus s = ConvertToColorStr(val, colorPrefix);

            // Crit and fatal text skips the queue and its cap of twelve, so it is never dropped
            // and appears within this call.
            if (isCrit || isFatal)
            {
                var headInfoItem = HeadInfoItemPool.Instance.GetInfoItem();
                headInfoItem.SetValue(new HeadInfoItemVO(s, position, dir, type, totalShowTime, labelSize, isCrit, isFatal));
            }
            else
            {
                itemQueue.Enqueue(new HeadInfoItemVO(s, position, dir, type, totalShowTime, labelSize, isCrit, isFatal));
            }
        }

        public void ShowElemHeadInfoByTarget(ActionDisplay target, PropertyConst elemType, string val, float totalShowTime = 1f, float yRatio = 1f, bool isMe = false)
        {
            switch (elemType)
            {
                case PropertyConst.hurt_fire_wall:
                    // The prefix is "e_" followed by the enum's integer value; element types other
                    // than these three show nothing.
                    ShowTextByTarget(target, HeadInfoItemType.ElemFire, "e_" + (int)elemType, val, totalShowTime, yRatio, isMe);
                    break;
                case PropertyConst.hurt_thunder:
                    ShowTextByTarget(target, HeadInfoItemType.ElemThunder, "e_" + (int)elemType, val, totalShowTime, yRatio, isMe);
                    break;
                case PropertyConst.hurt_ice_frost:
                    ShowTextByTarget(target, HeadInfoItemType.ElemIce, "e_" + (int)elemType, val, totalShowTime, yRatio, isMe);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shared by element and drop text. Direction is fixed at 101, label size at 32 and the
        /// sign at -1 for the color choice. The prefix, raw value and color prefix are kept on the
        /// entry so Update can rebuild gold text after merging.
        /// </summary>
        private HeadInfoItemVO ShowTextByTarget(ActionDisplay target, HeadInfoItemType type, string prefix, string val, float totalShowTime = 1f, float yRatio = 1f, bool isMe = false)
        {
            var position = target.Controller.transform.position;
            position.y = position.y + target.BoxCollider.size.y * yRatio;

            string colorPrefix = GetColorPrefix(target, type, -1, isMe);
            var s = ConvertToColorStr(val, colorPrefix);

            HeadInfoItemVO item = new HeadInfoItemVO(prefix + s, position, 101, type, totalShowTime, 32,
                false, false, prefix, val, colorPrefix);
            itemQueue.Enqueue(item);
            return item;
        }

        /// <summary>
        /// 初始化调用 提供给HeadInfoItemManager脚本来调用
        /// </summary>
        public void Update()
        {
            if (itemQueue.Count == 0)
            {
                return;
            }

            // Drops the oldest entries until twelve remain, so a burst keeps only its latest
            // twelve values.
            while (itemQueue.Count > 12)
            {
                itemQueue.Dequeue();
            }

            // 一次显示 frameShowNum
            for (int i = Math.Min(frameShowNum, itemQueue.Count); --i > -1; )
            {
                var vo = itemQueue.Dequeue();
                var isCoin = vo.type == HeadInfoItemType.Gold;//是否显示金币
                if (isCoin && goldItem && goldItem.gameObject.activeSelf)
                {
                    if (goldItem.Type == HeadInfoItemType.Gold)
                    {
                        // Both amounts lose their first character before parsing, matching the "+"
                        // written back below. For example, "+30" on screen and a new "+20" become
                        // "+50", recolored with the same prefix. The old text is disposed so only
                        // the total stays visible.
                        int vo_i = int.Parse(vo.baseVal.Remove(0, 1));
                        vo_i += int.Parse(goldItem.baseVal.Remove(0, 1));
                        vo.baseVal = "+" + vo_i;
                        StringPlus s = ConvertToColorStr(vo.baseVal, vo.colorPrefix);
                        vo.value = vo.prefix + s;
                        goldItem.Dispose();//如果刚捡了回收再重新显示，应该不需要回收了，handle里面应该已经改变了它的状态
                    }
                }
                var headInfoItem = HeadInfoItemPool.Instance.GetInfoItem();
                headInfoItem.SetValue(vo);
                // Every gold entry becomes the next merge target, whether or not it was merged.
                if (isCoin)//显示金币的时候聚合
                {
                    goldItem = headInfoItem;
                }
            }
        }

        /// <summary>
        /// 掉落物头顶飘字（金币、经验）
        /// </summary>
        public void ShowDropTextByTarget(ActionDisplay target, HeadInfoItemType type,string val, bool isMe = true)
        {
            // Gold gets "t_1" and Exp "t_2"; any other type gets no prefix. Drop text uses a show
            // time of 0.75.
            string prefix = string.Empty;
            switch (type)
            {
                case HeadInfoItemType.Gold:
                    prefix = "t_1";
                    break;
                case HeadInfoItemType.Exp:
                    prefix = "t_2";
                    break;
            }

            ShowTextByTarget(target, type, prefix, val, 0.75f, 1f, isMe);
        }

        private StringPlus ConvertToColorStr(string val, string colorPrefix)
        {
            // The one StringBuilder is reused by every call and emptied first. Spaces are removed
            // and each other character gets its own prefix, so "-12" with "3_" gives "3_-3_13_2".
            stb.Remove(0, stb.Length);
            for (var index = 0; index < val.Length; index++)
            {
                var chart = val[index];
                if (chart.Equals(' '))
                {
                    continue;
                }
                stb.Append(colorPrefix);
                stb.Append(chart);
            }
            return stb.ToString();
        }

        private string GetColorPrefix(ActionDisplay target, HeadInfoItemType type, int signBit, bool isMe=false)
        {
            // The color depends first on type, then on PlayerDisplay, sign and isMe. A type not
            // listed here, or Attr with signBit 0, returns an empty prefix.
            bool isPlayer = target is PlayerDisplay;

            string headInfoItemPrefix = string.Empty;

            switch (type)
            {
                case HeadInfoItemType.Miss:
                    headInfoItemPrefix = GetColor(NumColor.Color_gray);
                    break;
                case HeadInfoItemType.Attr:
                    if (isPlayer)
                    {
                        if (signBit > 0)
                            headInfoItemPrefix = GetColor(NumColor.Color_Green);
                        else if (signBit < 0)
                            headInfoItemPrefix = GetColor(NumColor.Color_Red);
                    }
                    else
                    {
                        if (signBit > 0)
                            headInfoItemPrefix = GetColor(NumColor.Color_purple);
                        else if (signBit < 0)
                            headInfoItemPrefix = GetColor(NumColor.Color_gray);
                    }
                    break;
                case HeadInfoItemType.Crit:
                    if (isMe)
                        headInfoItemPrefix = GetColor(NumColor.Color_yellow);
                    else
                    {
                        if (isPlayer)
                            headInfoItemPrefix = GetColor(NumColor.Color_Red);
                        else
                            headInfoItemPrefix = GetColor(NumColor.Color_gray);
                    }
                    break;
                case HeadInfoItemType.Fatal:
                    headInfoItemPrefix = GetColor(NumColor.Color_Red);
                    break;
                case HeadInfoItemType.HP:
                    // For HP, signBit 0 counts as not positive and takes the loss color: gray for
                    // isMe and non-players, red for other players.
                    if (isMe)
                        headInfoItemPrefix = signBit > 0 ? GetColor(NumColor.Color_Green) : GetColor(NumColor.Color_gray);
                    else
                    {
                        if (isPlayer)
                            headInfoItemPrefix = signBit > 0 ? GetColor(NumColor.Color_Green) : GetColor(NumColor.Color_Red);
                        else
                            headInfoItemPrefix = signBit > 0 ? GetColor(NumColor.Color_Green) : GetColor(NumColor.Color_gray);
                    }
                    break;
                case HeadInfoItemType.ElemFire:
                    if (isPlayer)
                        headInfoItemPrefix = GetColor(NumColor.Color_Red);
                    else
                        headInfoItemPrefix = GetColor(NumColor.Color_fire);
                    break;
                case HeadInfoItemType.ElemIce:
                    if (isPlayer)
                        headInfoItemPrefix = GetColor(NumColor.Color_Red);
                    else
                        headInfoItemPrefix = GetColor(NumColor.Color_blue);
                    break;
                case HeadInfoItemType.ElemThunder:
                    if (isPlayer)
                        headInfoItemPrefix = GetColor(NumColor.Color_Red);
                    else
                        headInfoItemPrefix = GetColor(NumColor.Color_purple);
                    break;
                case HeadInfoItemType.Shield:
                    if (isPlayer)
                        headInfoItemPrefix = GetColor(NumColor.Color_Green);
                    else
                        headInfoItemPrefix = GetColor(NumColor.Color_purple);
                    break;
                case HeadInfoItemType.MP:
                    headInfoItemPrefix = GetColor(NumColor.Color_blue);
                    break;
                case HeadInfoItemType.Gold:
                    headInfoItemPrefix = GetColor(NumColor.Color_yellow);
                    break;
                case HeadInfoItemType.Exp:
                    headInfoItemPrefix = GetColor(NumColor.Color_Green);
                    break;
            }

            return headInfoItemPrefix;
        }

        public void Clear()
        {
            // Only discards queued entries; text already handed to the pool, and goldItem, are
            // left as they are.
            itemQueue.Clear();
        }
    }
}
