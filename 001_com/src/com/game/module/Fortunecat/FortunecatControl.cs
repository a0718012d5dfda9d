/*
 * Connects the lucky-cat prayer and the diamond-pool prayer to the server. NetListener registers
 * six reply handlers, three per feature. The public methods encode a request with Module_29 or
 * Module_79 and send it on the game connection. Each handler decodes its message and hands it to
 * the FortunecatMode singleton. The two draw replies stop at a nonzero code and only show the
 * error, so the model receives only successful draws, while info and log replies are forwarded
 * without a check.
 */
using Proto;
using com.game.cmd;
using System.IO;
using com.game.module.test;
using com.net.interfaces;
using com.game.Public.Message;
namespace com.game.module.Fortunecat
{
	internal class FortunecatControl:BaseControl<FortunecatControl>
	{
		public FortunecatControl ()
		{
		}

		protected override void NetListener ()
		{
			

            // Each command constant is paired with the handler that decodes its message type, so
            // the pairing must match the message layout.
            AppNet.main.addCMD(CMD.Module29.GIFT_LUCKYCAT_INFO,Fun_29_120);
            AppNet.main.addCMD(CMD.Module29.GIFT_DRAW_LUCKYCAT, Fun_29_121);
            AppNet.main.addCMD(CMD.Module29.GIFT_LUCKYCAT_NEW, Fun_29_122);


            AppNet.main.addCMD(CMD.Module79.DIVINE_GOLDROULETTE_INFO, Fun_79_5);
            AppNet.main.addCMD(CMD.Module79.DIVINE_DRAW_GOLDROULETTE, Fun_79_6);
            AppNet.main.addCMD(CMD.Module79.DIVINE_NEW_GOLDROULETTEMSG, Fun_79_7);
		}


        #region  幸运金猫祈福
        /// <summary>
        /// 幸运金猫信息请求
        /// </summary>
        public void GiftLuckyCatInfoMsg()
        {
            MemoryStream stream = Module_29.write_29_120();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 幸运金猫抽奖请求
        /// </summary>
        public void GiftDrawLuckyCatMsg( uint id ,uint price)
        {
            // id and price go into the request unchanged, and the result arrives later in
            // Fun_29_121.
            MemoryStream stream = Module_29.write_29_121(id,price);
            AppNet.gameNet.send(stream);

        }

        /// <summary>
        /// 幸运金猫抽奖结果日志
        /// </summary>
        public void GiftLuckyCatLogMsg(uint id)
        {
            MemoryStream stream = Module_29.write_29_122(id);
            AppNet.gameNet.send(stream);
        }






        void Fun_29_120(INetData data)
        {
            GiftLuckyCatInfoMsg_29_120 msg = new GiftLuckyCatInfoMsg_29_120();
            msg.read(data.GetMemoryStream());
            Singleton<FortunecatMode>.Instance.UpdataGiftLuckyCatInfoMsg( msg );
        }
        void Fun_29_121(INetData data)
        {
            GiftDrawLuckyCatMsg_29_121 msg = new GiftDrawLuckyCatMsg_29_121();
            msg.read(data.GetMemoryStream());
            // On failure the model keeps its previous state, because the update below is skipped.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<FortunecatMode>.Instance.UpdataGiftDrawLuckyCatMsg( msg );
        }
        void Fun_29_122(INetData data)
        {
            GiftLuckyCatLogMsg_29_122 msg = new GiftLuckyCatLogMsg_29_122();
            msg.read(data.GetMemoryStream());
            Singleton<FortunecatMode>.Instance.UpdataGiftLuckyCatLogMsg(msg);
        }

        #endregion

        #region  钻石奖池祈福

        /// <summary>
        /// Requests the diamond-pool info, whose reply is handled by Fun_79_5.
        /// </summary>
        public void GiftLuckyGoldInfoMsg()
        {
            MemoryStream stream = Module_79.write_79_5();
            AppNet.gameNet.send(stream);
        }
        void Fun_79_5(INetData data)
        {
            DivineGoldRouletteInfoMsg_79_5 msg = new DivineGoldRouletteInfoMsg_79_5();
            msg.read(data.GetMemoryStream());
            // The info reply goes to UpdataLuckyGoldLogMsg, the model's entry point for this
            // message type.
            Singleton<FortunecatMode>.Instance.UpdataLuckyGoldLogMsg( msg );
        }
        public void Send_79_6(uint id,byte n)
        {
            // n is written alongside the pool id, and the result comes back through Fun_79_6.
            MemoryStream stream = Module_79.write_79_6(id,n);
            AppNet.gameNet.send(stream);
        }
        void Fun_79_6(INetData data)
        {
            DivineDrawGoldRouletteMsg_79_6 msg = new DivineDrawGoldRouletteMsg_79_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<FortunecatMode>.Instance.UpdataLuckyGoldRoulette(msg);
        }
        /// <summary>
        /// Decodes a DivineGoldRouletteTimesMsg for the DIVINE_NEW_GOLDROULETTEMSG command and
        /// forwards it to the model without a code check.
        /// </summary>
        void Fun_79_7(INetData data)
        {
            DivineGoldRouletteTimesMsg_79_7 msg = new DivineGoldRouletteTimesMsg_79_7();
            msg.read(data.GetMemoryStream());
            Singleton<FortunecatMode>.Instance.UpdataLuckyGoldRouletteMsg(msg);

        }
        #endregion
	}
}
