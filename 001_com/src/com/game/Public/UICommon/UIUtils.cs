/*
 * Static helpers for NGUI screens. They page a grid of item groups with a matching row of page
 * dots, clone a child in place under its parent, and format second counts as clock text. They also
 * fade a child "highlight" sprite, map a scene object's position to screen-centred coordinates,
 * and turn levels, star counts and color ids into NGUI color-tagged strings or sprite names.
 * UpdateItemAndPoint uses CloneObj to grow both rows, and the VIP overloads route byte and int
 * levels into each other before reaching GetVipString or GetVipSpriteName. The class holds only
 * string constants and no mutable state.
 */
using UnityEngine;
using System;
using com.game.consts;
using com.game;

namespace com.game.Public.UICommon
{
    public static class UIUtils
    {
        /// <summary>
        /// Sprite names for button backgrounds and their highlight versions, paired by size and
        /// color.
        /// </summary>
        public const string SmallBlueButtonBackground = "anniul";
        public const string SmallBlueButtonHighlight = "anniul1";
        public const string SmallYellowButtonBackground = "anniuh1";
        public const string SmallYellowButtonHighlight = "anniuh";
        public const string SmallGreenButtonBackground = "ann1";
        public const string SmallGreenButtonHighlight = "ann11";
        public const string SmallGrayButtonBackground = "anniuhui1";
        public const string SmallGrayButtonHighlight = "anniuhui2";

        public const string BigBlueButtonBackground = "";
        public const string BigBlueButtonHighlight = "";

        public const string BigYellowButtonBackground = "danh1";
        public const string BigYellowButtonHighlight = "danh";

        public const string BigGreenButtonBackground = "anniulv";
        public const string BigGrennButtonHighlight = "anniulv1";


        #region

        /// <summary>
        /// 更新物品外框和底板的方法
        /// </summary>
        public static void UpdateItemAndPoint(int itemNum, Transform itemGroups, Transform fanye, int itemNumPerGroup)
        {
            // Ceiling division: 23 items at 10 per group need 2 + 1 = 3 groups, while 20 items
            // need exactly 2. Groups and dots are addressed by child names "1", "2" and so on, so
            // their names, not sibling order, tie each group to its dot.
            int needGroupNum = (itemNum / itemNumPerGroup) + (itemNum % itemNumPerGroup > 0 ? 1 : 0);
            // Counts every child of itemGroups, shown or hidden, so groups made by earlier calls
            // are reused rather than cloned again.
            int itemGroupsNum = itemGroups.childCount;

            // Group "1" and dot "1" are the templates every new group and dot is cloned from. Each
            // group must hold children named Items/1 to Items/itemNumPerGroup for the lookups
            // below.
            Transform item0 = itemGroups.Find("1");
            Transform point0 = fanye.Find("1");

            // Only active dots are counted, since that is how many the previous call left shown;
            // the recentering step below needs that number.
            int shownPointNum = 0;
            for (int i = 0; i < fanye.childCount; i++)
            {
                if (fanye.GetChild(i).gameObject.activeSelf) shownPointNum++;
            }

            // Grows both rows in step, naming each clone with the next number so the Find calls
            // below can reach it.
            while (itemGroupsNum < needGroupNum)
            {
                itemGroupsNum++;
                GameObject item = UIUtils.CloneObj(item0);
                item.name = itemGroupsNum.ToString();

                GameObject point = UIUtils.CloneObj(point0);
                point.name = itemGroupsNum.ToString();
            }

            // Shows groups 1 to needGroupNum with all their item slots and matching dots, and
            // hides any surplus group and dot left over from a larger earlier count. For example,
            // 3 needed out of 5 existing hides groups 4 and 5.
            for (int i = 1; i <= itemGroupsNum; i++)
            {
                if (i <= needGroupNum)
                {
                    itemGroups.Find(i.ToString()).gameObject.SetActive(true);
                    for (int j = 1; j <= itemNumPerGroup; j++)
                        itemGroups.Find(i + "/Items/" + j).gameObject.SetActive(true);
                    fanye.Find(i.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    itemGroups.Find(i.ToString()).gameObject.SetActive(false);
                    fanye.Find(i.ToString()).gameObject.SetActive(false);
                }
            }

            // The last needed group; with 23 items at 10 per group this is group "3".
            Transform lastGroup = itemGroups.Find(needGroupNum.ToString());

            // Slots used in the last group: 23 % 10 gives 3, so the loop below hides slots 4 to
            // 10. An exact multiple such as 20 gives 0 and falls back to a full group of 10,
            // hiding nothing.
            int lastItemNum = itemNum % itemNumPerGroup > 0 ? itemNum % itemNumPerGroup : itemNumPerGroup;

            // Only the last group is trimmed. Slots hidden here in an earlier call are turned
            // back on above for every shown group before this trim.
            for (int i = lastItemNum + 1; i <= itemNumPerGroup; i++)
            {
                lastGroup.Find("Items/" + i).gameObject.SetActive(false);
            }

            // Lays the grid out again after the active set changes, then centers the view on group
            // 1 so paging restarts at the first page.
            itemGroups.GetComponent<UIGrid>().Reposition();
            itemGroups.GetComponent<UICenterOnChild>().CenterOn(itemGroups.Find("1"));

            // Shifts the dot row left by half its width so it stays centered: 3 dots at 20 cell
            // width move it 20 units left. Each call first undoes the shift for the dots shown
            // before it, and only shown dots are counted.
            fanye.localPosition = new Vector3(fanye.localPosition.x + (shownPointNum - needGroupNum) * fanye.GetComponent<UIGrid>().cellWidth / 2, fanye.localPosition.y, 0);
            // Dot 1's toggle is set after the layout so the first dot marks the page just
            // centered.
            fanye.GetComponent<UIGrid>().Reposition();
            fanye.Find("1").GetComponent<UIToggle>().value = true;
        }

        /// <summary>
        /// 克隆对象
        /// </summary>
        public static GameObject CloneObj(Transform obj)
        {
            // Instantiate takes the source's local position and rotation as world values. Setting
            // the parent then keeps that world pose, so local position, rotation and scale are
            // copied again from the source to place the copy exactly over the original.
            GameObject newObj = GameObject.Instantiate(obj.gameObject, obj.localPosition, obj.localRotation) as GameObject;

            newObj.transform.parent = obj.parent;

            newObj.transform.localPosition = obj.localPosition;
            newObj.transform.localRotation = obj.localRotation;
            newObj.transform.localScale = obj.localScale;
            return newObj;
        }

        /// <summary>
        /// Returns the sibling index of child among go's direct children by comparing transforms.
        /// It returns -1 when either argument is null or when child is not a direct child,
        /// including when it is a deeper descendant.
        /// </summary>
        public static int GetChildIndex(GameObject go, GameObject child)
        {
            if (child == null || go == null)
            {
                return -1;
            }

            for (int i = 0; i < go.transform.childCount; i++)
            {
                if (go.transform.GetChild(i).Equals(child.transform))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// 传入秒，显示成 时：分：秒的格式
        /// </summary>
        public static void ShowTimeToHMS(int time, UILabel cd)
        {
            int minute;
            int second;
            // Splits seconds into hours, minutes and seconds: 3725 gives hour 1, leaving 125, then
            // minute 2 and second 5, shown as "01:02:05". Each part is padded to two digits; hours
            // of 100 or more print in full.
            int hour = time / (3600);
            time -= hour * (3600);
            minute = time / 60;
            second = time - minute * 60;

            cd.text = (hour < 10 ? "0" : string.Empty) + hour + ":" + (minute < 10 ? "0" : string.Empty) + minute + ":" + (second < 10 ? "0" : string.Empty) + second;
        }

        /// <summary>
        /// 传入秒数，显示 分:秒 的形式
        /// </summary>
        public static void ShowTimeToMS(int time, UILabel cd)
        {
            int minute;
            int second;

            // Minutes are not capped at 59: 3725 seconds show as "62:05".
            minute = time / 60;
            second = time - minute * 60;

            cd.text = (minute < 10 ? "0" : string.Empty) + minute + ":" + (second < 10 ? "0" : string.Empty) + second;
        }

        /// <summary>
        /// 高亮
        /// </summary>
        public static void TogglePress(GameObject go, bool isPress)
        {
            // Looks for a UISprite named "highlight" in go's hierarchy, and does nothing when
            // there is none. A press fades it to full opacity over 0.15 seconds; a release fades
            // it out.
            UISprite highlight = NGUITools.FindInChild<UISprite>(go, "highlight");
            if (highlight != null)
                TweenAlpha.Begin(highlight.gameObject, 0.15f, isPress ? 1f : 0f);
        }

        /// <summary>
        /// 场景坐标转为UI坐标
        /// </summary>
        /// <param name="sceneTarget">需要转换的场景坐标</param>
        /// <returns>UI坐标</returns>
        public static Vector3 ChangeScenePosToUIPos(Transform sceneTarget)
        {
            // Uses the camera that renders the target's layer. Viewport values run from 0 to 1
            // from the bottom-left, so subtracting 0.5 and scaling by screen size gives pixels
            // from the screen center. For example, viewport (0.75, 0.5) on a 1280-wide screen
            // gives x 320, y 0. z keeps the depth from the camera.
            Camera c = NGUITools.FindCameraForLayer(sceneTarget.gameObject.layer);
            Vector3 temp = c.WorldToViewportPoint(sceneTarget.position);
            return new Vector3((temp.x - 0.5f) * Screen.width, (temp.y - 0.5f) * Screen.height, temp.z);
        }

        /// <summary>
        /// 根据vip等级获取色值
        /// </summary>
        // The extension forms the chat rows call with a byte or an int level.
        public static string GetVipString(this byte vip, bool isGray = false)
        {
            return GetVipString((int)vip, isGray);
        }

        /// <summary>
        /// Casts the level to byte and hands it to the byte overload, which chooses the sprite
        /// name.
        /// </summary>
        public static void SetVipSprite(this UISprite sprite, int vipLevel)
        {
            SetVipSprite(sprite, (byte)vipLevel);
        }

        /// <summary>
        /// Gray takes precedence over every level. Otherwise levels fall into the bands up to 4,
        /// 5–8, 9–12, 13–16 and 17 alone, each with its own NGUI color tag around "VIP" plus the
        /// level; 6 gives "[009CED]VIP6[-]". Levels above 17 give an empty string.
        /// </summary>
        public static string GetVipString(int vip, bool isGray = false)
        {
            if (isGray)
            {
                return string.Format("[7c7c7c]{0}[-]", "VIP" + vip);
            }

            if (vip <= 4)
            {
                return string.Format("[09C600]{0}[-]", "VIP" + vip);
            }
            else if (vip <= 8)
            {
                return string.Format("[009CED]{0}[-]", "VIP" + vip);
            }
            else if (vip <= 12)
            {
                return string.Format("[dc36ff]{0}[-]", "VIP" + vip);
            }
            else if (vip <= 16)
            {
                return string.Format("[FF6600]{0}[-]", "VIP" + vip);
            }
            else if (vip <= 17)
            {
                return string.Format("[FED600]{0}[-]", "VIP" + vip);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 文字变粗
        /// </summary>
        public static string LableTextBold(string text)
        {
            // Wraps the text in NGUI bold markup; any markup already inside the text is kept as
            // is.
            return "[b]" + text + "[/b]";
        }

        /// <summary>
        /// 获取元素类型文
        /// </summary>
        public static string ElementName(int elem)
        {
            // Only the physical and magic types have a localized label; the both-type value and
            // any unknown value give an empty string.
            switch (elem)
            {
                case (int)ActorData.RoleElementType_1.PHY: return LanguageManager.GetWord("Common.AttPhy");
                case (int)ActorData.RoleElementType_1.MAG: return LanguageManager.GetWord("Common.AttMag");
                case (int)ActorData.RoleElementType_1.BOTH: return string.Empty;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// 根据加成类型id获取图片，1为物攻2为法攻
        /// </summary>
        public static string GetAttTypeImageName(int id)
        {
            // Any id other than 1 gives the same name as id 2.
            switch (id)
            {
                case 1:
                    return "chongwu_wg";
                case 2:
                    return "chongwu_fg";
                default:
                    return "chongwu_fg";
            }
        }
        /// <summary>
        /// 物品外框颜色
        /// </summary>
        public static string getItemFrameNameByColor(BagItemColorType color)
        {
            return getItemFrameNameByColor((int)color);
        }

        public static string getItemFrameNameByColor(int color)
        {
            // Color ids 1 to 7 each map to their own frame sprite, and anything else falls back to
            // the id-1 frame. The enum overload above passes its numeric value here, so its values
            // line up with these ids.
            switch (color)
            {
                case 1:
                    return "frame_item_W";
                case 2:
                    return "frame_item_G";
                case 3:
                    return "frame_item_B";
                case 4:
                    return "frame_item_P";
                case 5:
                    return "frame_item_O";
                case 6:
                    return "frame_item_R";
                case 7:
                    return "frame_item_Pink";
                default:
                    return "frame_item_W";
            }
        }

        /// <summary>
        /// 物品底板颜色
        /// </summary>
        public static string getItemFrameNameByColor2(int color)
        {
            // Uses the same 1 to 7 mapping as getItemFrameNameByColor, with the board variant of
            // each name; unknown ids fall back to the id-1 board.
            switch (color)
            {
                case 1:
                    return "frame_item_W1";
                case 2:
                    return "frame_item_G1";
                case 3:
                    return "frame_item_B1";
                case 4:
                    return "frame_item_P1";
                case 5:
                    return "frame_item_O1";
                case 6:
                    return "frame_item_R1";
                case 7:
                    return "frame_item_Pink1";
                default:
                    return "frame_item_W1";
            }
        }

        /// <summary>
        /// 根据洗练星数获取颜色
        /// </summary>
        public static Color polishAttrColor(int star)
        {
            // Star bands are 2 and below, 3–5, 6–8, 9–11, and 12 and up, so negative values land
            // in the first band. polishAttrColorFormat uses the same bands for its text tags.
            if (star <= 2)
            {
                return ColorConst.WHITE_COLOR;
            }
            else if (star <= 5)
            {
                return ColorConst.GREEN_COLOR;
            }
            else if (star <= 8)
            {
                return ColorConst.BLUE_COLOR;
            }
            else if (star <= 11)
            {
                return ColorConst.PURPLE_COLOR;
            }
            else
            {
                return ColorConst.ORANGE_COLOR;
            }
        }

        /// <summary>
        /// 根据洗练星数获取颜色
        /// </summary>
        public static string polishAttrColorFormat(int star)
        {
            // Returns a format string with {0} where the caller's text goes; string.Format of the
            // result with "+5" for 4 stars gives "[09C600]+5[-]".
            if (star <= 2)
            {
                return "[FFFFFF]{0}[-]";
            }
            else if (star <= 5)
            {
                return "[09C600]{0}[-]";
            }
            else if (star <= 8)
            {
                return "[009CED]{0}[-]";
            }
            else if (star <= 11)
            {
                return "[dc36ff]{0}[-]";
            }
            else
            {
                return "[FF6600]{0}[-]";
            }
        }

        public static string wingAwakenColorFormat(byte star)
        {
            // A byte is never below 0, so this first band is star 0 alone; the others are 1–3,
            // 4–6, 7–9, and 10 and up.
            if (star <= 0)
            {
                return "[FFFFFF]{0}[-]";
            }
            else if (star <= 3)
            {
                return "[09C600]{0}[-]";
            }
            else if (star <= 6)
            {
                return "[009CED]{0}[-]";
            }
            else if (star <= 9)
            {
                return "[dc36ff]{0}[-]";
            }
            else
            {
                return "[FF6600]{0}[-]";
            }
        }


        public static string ziZhiColorFormat(float num)
        {
            // The bands are below 60, 60 through 100 inclusive, and above 100; a value such as
            // 100.5 falls into the top band.
            if (num < 60)
            {
                return "[009CED]{0}[-]";
            }
            else if (num <= 100)
            {
                return "[dc36ff]{0}[-]";
            }
            else
            {
                return "[FF6600]{0}[-]";
            }
        }

        /// <summary>
        /// 根据军衔等级获取军衔图片
        /// </summary>
        public static string GetRankSpriteName(byte rank = 1)
        {
            // Ranks 1 to 3 have sprites; any other value, including the default-free 0, gives an
            // empty string.
            switch (rank)
            {
                case 1:
                    return "icon_LVone";
                case 2:
                    return "icon_LVtwo";
                case 3:
                    return "icon_LVthree";
            }
            return string.Empty;
        }

        public static string GetVipSpriteName(byte vip)
        {
            // Levels share one sprite per band of three, named by the band's first level: 5 gives
            // "Vip_ch_4", and 10 or higher all give "Vip_ch_10". Level 0 returns null.
            if (vip >= 1 && vip <= 3)
            {
                return "Vip_ch_" + 1;
            }
            else if (vip >= 4 && vip <= 6)
            {
                return "Vip_ch_" + 4;
            }
            else if (vip >= 7 && vip <= 9)
            {
                return "Vip_ch_" + 7;
            }
            else if (vip >= 10)
            {
                return "Vip_ch_" + 10;
            }
            return null;
        }

        public static void SetVipSprite(this UISprite sprite, byte vipLevel)
        {
            // A null sprite is ignored. Level 0 clears the sprite name directly instead of calling
            // GetVipSpriteName, which returns null for 0.
            if (sprite == null) return;
            if (vipLevel > 0)
            {
                sprite.spriteName = UIUtils.GetVipSpriteName(vipLevel);
            }
            else
            {
                sprite.spriteName = string.Empty;
            }
        }


        #endregion
    }
}
