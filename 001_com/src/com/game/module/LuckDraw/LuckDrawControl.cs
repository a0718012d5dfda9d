/*
 * Sends module 33 requests for the lottery, soul chests and the exchange shop, and handles eight
 * replies with command ids 33 * 256 + n (0x2101 is 33_1, 0x2108 is 33_8). Info, soul chest, rank,
 * score and shop replies go straight to LuckDrawMode. Draw and chest results open reward views,
 * and a finished exchange triggers a new shop request. Any non-zero code shows its error and stops
 * the handler there.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.LuckDraw
{
    /// <summary>The lottery's messages (module 33): replies go to LuckDrawMode, won rewards to their views.</summary>
    public class LuckDrawControl : BaseControl<LuckDrawControl>
    {
        protected override void NetListener()
        {
            // All eight ids must be registered here for their replies to reach the handlers below.
            AppNet.main.addCMD(0x2101, Fun_33_1);
            AppNet.main.addCMD(0x2102, Fun_33_2);
            AppNet.main.addCMD(0x2103, Fun_33_3);
            AppNet.main.addCMD(0x2104, Fun_33_4);
            AppNet.main.addCMD(0x2105, Fun_33_5);
            AppNet.main.addCMD(0x2106, Fun_33_6);
            AppNet.main.addCMD(0x2107, Fun_33_7);
            AppNet.main.addCMD(0x2108, Fun_33_8);
        }

        public void Draw(byte type, byte drawType)
        {
            // type and drawType go out unchanged; the reply's drawType then picks the view in
            // Fun_33_2.
            AppNet.gameNet.send(Module_33.write_33_2(type, drawType));
        }

        public void GetSoulChestInfo()
        {
            AppNet.gameNet.send(Module_33.write_33_3());
        }

        public void OpenSoulChest(uint id, bool singleDraw)
        {
            // The result comes back through Fun_33_4, which opens the reward view.
            AppNet.gameNet.send(Module_33.write_33_4(id, singleDraw));
        }

        public void GetExchangeShop()
        {
            AppNet.gameNet.send(Module_33.write_33_7());
        }

        public void Exchange(ushort id, uint goodsId)
        {
            // On success Fun_33_8 requests the shop again.
            AppNet.gameNet.send(Module_33.write_33_8(id, goodsId));
        }

        private void Fun_33_1(INetData data)
        {
            ChoujiangInfoMsg_33_1 msg = new ChoujiangInfoMsg_33_1();
            msg.read(data.GetMemoryStream());
            Singleton<LuckDrawMode>.Instance.UpdateInfo(msg);
        }

        /// <summary>A ten draw shows its rewards in the reward view, one draw in the tips view.</summary>
        private void Fun_33_2(INetData data)
        {
            ChoujiangDoMsg_33_2 msg = new ChoujiangDoMsg_33_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // drawType 1 opens the reward view with the full reward list.
            if (msg.drawType == 1)
            {
                Singleton<HunXiaRewardView>.Instance.OpenView(msg.reward);
            }
            else if (msg.reward.Count > 0)
            {
                // For any other drawType only reward[0] is shown, and an empty list opens nothing.
                Singleton<LuckDrawTipsView>.Instance.OpenView(msg.reward[0]);
            }
        }

        private void Fun_33_3(INetData data)
        {
            ChoujiangSoulChestInfoMsg_33_3 msg = new ChoujiangSoulChestInfoMsg_33_3();
            msg.read(data.GetMemoryStream());
            // Only the reply's list is passed on.
            Singleton<LuckDrawMode>.Instance.UpdateSoulChests(msg.list);
        }

        private void Fun_33_4(INetData data)
        {
            ChoujiangSoulChestMsg_33_4 msg = new ChoujiangSoulChestMsg_33_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // An opened chest, single draw or not, always shows the reward view with the whole
            // list.
            Singleton<HunXiaRewardView>.Instance.OpenView(msg.reward);
        }

        private void Fun_33_5(INetData data)
        {
            ChoujiangRankMsg_33_5 msg = new ChoujiangRankMsg_33_5();
            msg.read(data.GetMemoryStream());
            // The whole rank reply goes to the mode.
            Singleton<LuckDrawMode>.Instance.UpdateRank(msg);
        }

        private void Fun_33_6(INetData data)
        {
            ChoujiangScoreMsg_33_6 msg = new ChoujiangScoreMsg_33_6();
            msg.read(data.GetMemoryStream());
            // Only the score is kept from this reply.
            Singleton<LuckDrawMode>.Instance.UpdateScore(msg.score);
        }

        private void Fun_33_7(INetData data)
        {
            ChoujiangShopMsg_33_7 msg = new ChoujiangShopMsg_33_7();
            msg.read(data.GetMemoryStream());
            Singleton<LuckDrawMode>.Instance.UpdateExchangeShop(msg.list);
        }

        /// <summary>An exchange done asks for the shop again, whose stock it changed.</summary>
        private void Fun_33_8(INetData data)
        {
            ChoujiangExchangeMsg_33_8 msg = new ChoujiangExchangeMsg_33_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The shop is fetched again rather than patched locally; its reply arrives in
            // Fun_33_7.
            GetExchangeShop();
        }
    }
}
