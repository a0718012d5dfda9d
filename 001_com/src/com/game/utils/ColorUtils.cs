/*
 * Turns item quality, rebirth count and leaderboard rank into bracketed hex color markup closed by
 * "[-]", and into Unity Color values for a UILabel. ColorStrings and colors each hold seven
 * entries, looked up by quality minus one. GetGoodsColorName, GetColorLanguage and
 * GetRoleRebornColorText all build their text through GetColorText, and the first two go through
 * GetEquipColor's clamped lookup. Display words come from LanguageManager keys.
 */
using com.game.consts;
using com.game.data;

using UnityEngine;

namespace com.game.utils
{
    // 颜色转换
    public class ColorUtils
    {
        // 颜色数组
        public static string[] ColorStrings = { "[9d7354]", "[09C600]", "[009CED]", "[dc36ff]", "[FF6600]", "[FF001E]", "[FF49BD]", };
        /// <summary>
        /// Matches ColorStrings by position; SetEqNameColor reads it with rank minus one.
        /// </summary>
        public static Color[] colors = { ColorConst.Color4_color, ColorConst.GREEN_COLOR, ColorConst.BLUE_COLOR, ColorConst.PURPLE_COLOR, ColorConst.ORANGE_COLOR, ColorConst.RED2_COLOR, ColorConst.PINK_COLOR };




        /// <summary>
        /// 获取道具颜色名字
        /// </summary>
        public static string GetGoodsColorName(SysItemVo vo)
        {
            return GetEquipColor(vo.color,vo.name);
        }

        /// <summary>
        /// 获取道具颜色名字
        /// </summary>
        public static string GetEquipColor(int type, string text)
        {
            // Clamps quality into 1..7 before the minus-one lookup, so 0 or a negative value uses
            // the first entry and 9 uses the seventh; an out-of-range value never throws.
            type = Mathf.Min(ColorStrings.Length, type);
            type = Mathf.Max(1, type);
            return GetColorText(ColorStrings[type - 1], text);
        }

        /// <summary>
        /// 获取道具颜色名字
        /// </summary>
        public static string GetColorText(string color, string text)
        {
            // The color is prefixed exactly as given, and "[-]" ends the span it opens; for
            // example "[009CED]" and "Sword" give "[009CED]Sword[-]".
            return color + text + "[-]";
        }

        /// <summary>
        /// 获取重生颜色
        /// </summary>
        public static string GetRoleRebornColorText(byte reborn)
        {
            // reborn indexes ColorStrings directly with no clamp, so it must be 0 to 6, and 7 or
            // more throws IndexOutOfRangeException; reborn n therefore takes the color of quality
            // n+1. The count is printed before the localized suffix.
            return GetColorText(ColorStrings[reborn], reborn + LanguageManager.GetWord("ColorUtils_800"));
        }

        /// <summary>
        /// 获取颜色
        /// </summary>
        public static Color GetColor(int r, int g, int b)
        {
            // Scales 0-255 channels to Unity's 0-1 range and leaves alpha at 1; for example (255,
            // 128, 0) becomes (1, about 0.502, 0). Inputs are not clamped.
            return new Color(r / 255f, g / 255f, b / 255f);
        }

        /// <summary>
        /// 根据品质设置颜色
        /// </summary>
        public static void  SetEqNameColor(UILabel eqname, int rank)
        {
	        // Ranks outside 1..7 fall back to the first color rather than the nearest end, so rank
	        // 8 gets the same color as rank 1.
	        if ( rank < 1 || rank > colors.Length )
	        {
                eqname.color = colors[0];
		        return ;
	        }
	
	        eqname.color = colors[rank-1];
        }

        /// <summary>
        /// 获取颜色名称
        /// </summary>
        public static string GetColorLanguage(int color)
        {
            // 0 and 1 share one label and both resolve to the first color through GetEquipColor's
            // clamp. Any value above 7 or below 0 reuses the ColorUtils_600 label, with the color
            // the clamp picks: 8 takes the seventh color and -1 the first.
            switch (color)
            {
                case 0:
                case 1:
                    return ColorUtils.GetEquipColor(color, LanguageManager.GetWord("ColorUtils_100"));
                case 2:
                    return ColorUtils.GetEquipColor(color, LanguageManager.GetWord("ColorUtils_200"));
                case 3:
                    return ColorUtils.GetEquipColor(color, LanguageManager.GetWord("ColorUtils_300"));
                case 4:
                    return ColorUtils.GetEquipColor(color, LanguageManager.GetWord("ColorUtils_400"));
                case 5:
                    return ColorUtils.GetEquipColor(color, LanguageManager.GetWord("ColorUtils_500"));
                case 6:
                    return ColorUtils.GetEquipColor(color, LanguageManager.GetWord("ColorUtils_600"));
                case 7:
                    return ColorUtils.GetEquipColor(color, LanguageManager.GetWord("ColorUtils_700"));
                default:
                    return ColorUtils.GetEquipColor(color, LanguageManager.GetWord("ColorUtils_600"));
            }
        }

    

        /// <summary>
        /// 判断排行榜颜色渲染
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static string BuildRankColorContent(string content, int rank)
        {
            // Only the top three ranks get fixed markup; every other rank, including 0 and
            // negative values, is passed to ColorConst.Color2Text.
            switch (rank)
            {
                case 1:
                    content = string.Format("[FF6600]{0}[-]", content);
                    break;
                case 2:
                    content = string.Format("[dc36ff]{0}[-]", content);
                    break;
                case 3:
                    content = string.Format("[009CED]{0}[-]", content);
                    break;
                default:
                    content = ColorConst.Color2Text(content);
                    break;
            }
            return content;
        }

        // 设置文本颜色
        public static string SetTextColor(string str1, string str2, string color1 = "", string color2 = "")
        {
            // Only an empty string selects the defaults, and a null color reaches string.Format
            // unchanged. A custom color must be a format string containing {0}, or the text is not
            // inserted.
            if (color1 == string.Empty)
                color1 = "[ffffff]{0}[-]";
            if(color2 == string.Empty)
                color2 = "[5b3818]{0}[-]";
            return string.Format(color1, str1) + string.Format(color2, str2);
        }
    }
}
