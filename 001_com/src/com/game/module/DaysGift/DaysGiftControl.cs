/*
 * Requests and receives daily gift data. GetInfo shows a waiting view and sends the request, and
 * NetListener routes the server's reply to Fun_29_87, which parses it and passes it to
 * DaysGiftMode.
 */
using com.game.module.test;
using com.game;
using com.net;
using com.net.interfaces;
using com.game.utils;
using Com.Game.Module.Activity;
using com.game.manager;
using System.IO;
using com.game.consts;
using Proto;
using com.game.vo;
using com.game.Public.Message;
using com.game.data;
using Com.Game.Module.Waiting;
using PCustomDataType;

namespace Com.Game.Module.DaysGift
{
    public class DaysGiftControl : BaseControl<DaysGiftControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(GameCmd._29_102, Fun_29_87);
        }

        /// <summary>
        /// The whole message is read from the stream before it is handed on, so the mode receives a
        /// fully populated object.
        /// </summary>
        private void Fun_29_87(INetData data)
        {
            GiftDailyGiftMsg_29_102 info = new GiftDailyGiftMsg_29_102();
            info.read(data.GetMemoryStream());
            Singleton<DaysGiftMode>.Instance.UpdateGiftsInfo(info);
        }

        public void GetInfo()
        {
            Singleton<WaitingView>.Instance.OpenView(true);
            MemoryStream stream = Module_29.write_29_102();
            AppNet.gameNet.send(stream);
        }

    }
}
