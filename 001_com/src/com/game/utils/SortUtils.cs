/*
 * Sorts lists in place with List.Sort by ascending type: ring attributes by their own type, and
 * key/value pairs by their value's type, with keys playing no part.
 */
using PCustomDataType;
using System;
using System.Collections.Generic;

namespace com.game.utils
{
    public class SortUtils
    {
        public static void sortPRingAttrList(List<PRingAttr> list)
        {
            list.Sort(compareAttr);
        }

        private static int compareAttr(PRingAttr a, PRingAttr b)
        {
            // Returns 1, -1 or 0 from plain comparisons; List.Sort is not stable, so items with
            // equal types keep no guaranteed order.
            return a.type > b.type ? 1 : a.type < b.type ? -1 : 0;
        }

        public static void sortProperty(List<KeyValuePair<string, PEquipAppraise>> list)
        {
            list.Sort(compareProperty);
        }

        private static int compareProperty(KeyValuePair<string, PEquipAppraise> a, KeyValuePair<string, PEquipAppraise> b)
        {
            return a.Value.type > b.Value.type ? 1 : a.Value.type < b.Value.type ? -1 : 0;
        }
    }
}
