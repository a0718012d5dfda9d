/*
 * An item's type, icon and owned count, used to format a needed amount.
 */
using System;

namespace com.game.vo
{
    public class ItemVo
    {
        /// <summary>
        /// 1
        /// 2货币 非银币
        /// 3银币
        /// </summary>
        public byte itemType = 1;
        public String icon;
        public UInt32 num;

        public string getNumStr(ulong need)
        {
            string colorStr = "{0}";
            if (need > num)
            {
                // Shown in red markup when the need exceeds the owned count.
                colorStr = "[FF0001]{0}[-]";
            }
            // Type 1 shows only the need; other types show "owned/need", e.g. num 3 and need 5
            // give "[FF0001]3/5[-]".
            if (itemType == 1)
            {
                return String.Format(colorStr, need);
            }
            else
            {
                return String.Format(colorStr, (num + "/" + need));
            }
        }
    }
}
