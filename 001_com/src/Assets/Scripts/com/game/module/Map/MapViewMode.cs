using UnityEngine;
using com.game.module.test;
using com.game.module;
using com.game;
using com.game.manager;
using com.game.cmd;

namespace Assets.Scripts.com.game.module.Map
{
    class MapViewMode : BaseMode<MapViewMode>
    {
        /// <summary>
        /// Maps a feature id to a button icon sprite name; any id not listed gives an empty string,
        /// so callers get no icon rather than an error.
        /// </summary>
        public string IconUrl(int id)
        {
            string icon = string.Empty;
            switch (id)
            {
                // The trailing numbers in these comments give a slot order in the lower-left
                // corner; the mapping itself does not use them.
                case 100002://log in  left down corner 15
                    icon = "btn_jiehun_1";
                    break;
                case 100006://log in  left down corner 14
                    icon = "btn_qianghua_1";
                    break;
                case 100009://log in  left down corner 12
                    icon = "btn_zudui_1";
                    break;
                case 100102:// log in  left down corner 10
                    icon = "btn_tcfb_1";
                    break;
                case 100143://log in  left down corner 9
                    icon = "btn_paihangbang_1";
                    break;
                case 100144://log in  left down corner 2
                    icon = "btn_beibao_1";
                    break;
                case 100145://log in  left down corner 3
                    icon = "btn_gonghui_1";
                    break;
                case 100115://log in  left down corner 4
                    icon = "icon_shch_1";
                    break;
                case 100151:
                    icon = "btn_chengjiu_1";
                    break;
                // 100151 and 100152 share one feature icon in two variants, ending in _1 and _2.
                case 100152:
                    icon = "btn_chengjiu_2";
                    break;
            }
            return icon;
        }
    }

}
