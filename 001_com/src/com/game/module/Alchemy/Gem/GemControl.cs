/*
 * Sends gem cut requests and handles the reply. Cut encodes the auto-buy flag as a byte, 1 or 0,
 * next to the equipment and stone ids. Fun_14_40 is registered in NetListener. On code 0 it passes
 * the new item id to GemMode listeners with UPDATE_CUT and names the item in a message; on any
 * other code it shows the error.
 */
using System;
using com.game.module.fight.vo;
using com.game;
using com.net;
using com.net.interfaces;
using System.IO;
using com.u3d.bases.debug;
using com.game.module.test;
using com.game.vo;
using com.game.manager;
using com.game.Public.Message;
using Proto;
using deleg = com.game.module.test.DataUpateHandler;
using UnityEngine;

namespace com.game.module.Alchemy.Gem
{
    class GemControl : BaseControl<GemControl>
    {

        protected override void NetListener()
        {
            base.NetListener();
            AppNet.main.addCMD(3624, Fun_14_40);
        }

        private void Fun_14_40(INetData receiveData)
        {
            SmeltGemCarveMsg_14_40 msg = new SmeltGemCarveMsg_14_40();
            msg.read(receiveData.GetMemoryStream());

            if (msg.code == 0)
            {
                Singleton<GemMode>.Instance.DataUpdateWithParam(GemMode.UPDATE_CUT, msg.newid);

                // The message is skipped when no SysItemVo exists for the new id, but listeners
                // have already been notified by then.
                com.game.data.SysItemVo vo = BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(msg.newid);
                if (vo != null)
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("GemControl_100"), vo.name), MessageManager.ShowType.NORMAL);
                }
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }

        }

        public void Cut(uint equipId, uint stoneId, bool isAutoBuy)
        {
            Byte isBuy = 0;
            if (isAutoBuy)
            {
                isBuy = 1;
            }
            MemoryStream stream = Proto.Module_14.write_14_40(equipId, stoneId, isBuy);
            AppNet.gameNet.send(stream);
        }
    }
}
