/*
 * Stores the bought set list or the active set on MeVo, then notifies listeners with
 * UPDATE_SETLIST or UPDATE_SET and the new value.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Role
{
    class EquipSetMode : BaseMode<EquipSetMode>
    {
        public const byte UPDATE_SETLIST = 1;
        public const byte UPDATE_SET = 2;

        public void OnBuyEquipSet(List<byte> setList)
        {
            MeVo.instance.EquipSetList = setList;
            DataUpdateWithParam(UPDATE_SETLIST, setList);
        }

        public void OnSwitchEquip(byte set)
        {
            MeVo.instance.EquipSet = set;
            DataUpdateWithParam(UPDATE_SET, set);
        }
    }
}
