/*
 * Stores the guild shop purchase list and raises update 68 when a new list arrives. Purchase
 * results are raised as update 69, with the reply message passed as the parameter.
 */
using com.game;
using com.game.module.test;
using com.game.vo;
using Proto;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public class GuildShopMode : BaseMode<GuildShopMode>
    {
        public readonly int UPDATE_GUILDSHOP = 68;
        public readonly int UPDATE_BUYITEM = 69;

        public List<PCustomDataType.PKeyValue> list;

        public GuildShopMode()
        {
            list = new List<PCustomDataType.PKeyValue>();
        }

        public void UpdateGuildShop(GuildShopInfoMsg_31_68 msg)
        {
            // Replaces the list with the message's own list rather than merging into it.
            list = msg.buyList;
            DataUpdate(UPDATE_GUILDSHOP);
        }

        public void UpdateGuildShopBuy(GuildShopBuyItemMsg_31_69 msg)
        {
            DataUpdateWithParam(UPDATE_BUYITEM, msg);
        }
    }
}
