/*
 * Receives gem-refine network replies and hands their decoded contents to GemRefineMode.
 * NetListener registers one handler for each of the consecutive command IDs 27393 to 27400. Each
 * handler builds its message type and reads it from the data's memory stream. Handlers whose
 * replies carry a code show the error through ErrorCodeManager and stop when the code is nonzero;
 * the others forward the message directly.
 */
using com.game.data;
using UnityEngine;
using Proto;
using Com.Game.Module.Lottery;
using com.game.manager;
using Com.Game.Utils;
using Com.Game.Module;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Com.Game.Module.Chat;

namespace Com.Game.Module.GemRefine
{
    public class GemRefineControl : BaseControl<GemRefineControl>
    {
        /// <summary>
        /// Each command ID is bound to its own handler on the main connection, so a reply reaches
        /// only the method registered for its ID.
        /// </summary>
        protected override void NetListener()
        {
            com.game.AppNet.main.addCMD(27393u, Fun_107_1);
            com.game.AppNet.main.addCMD(27394u, Fun_107_2);
            com.game.AppNet.main.addCMD(27395u, Fun_107_3);
            com.game.AppNet.main.addCMD(27396u, Fun_107_4);
            com.game.AppNet.main.addCMD(27397u, Fun_107_5);
            com.game.AppNet.main.addCMD(27398u, Fun_107_6);
            com.game.AppNet.main.addCMD(27399u, Fun_107_7);
            com.game.AppNet.main.addCMD(27400u, Fun_107_8);
        }

        /// <summary>
        /// Rank info carries no result code here and is always forwarded to the mode.
        /// </summary>
        private void Fun_107_1(INetData data)
        {
            GemProduceRankInfoMsg_107_1 msg = new GemProduceRankInfoMsg_107_1();
            msg.read(data.GetMemoryStream());
            Singleton<GemRefineMode>.Instance.UpdateGemRank(msg);
        }

        private void Fun_107_2(INetData data)
        {
            GemProduceGemInfoMsg_107_2 msg = new GemProduceGemInfoMsg_107_2();
            msg.read(data.GetMemoryStream());
            Singleton<GemRefineMode>.Instance.UpdateGemInfo(msg);
        }

        private void Fun_107_3(INetData data)
        {
            GemProduceStartMsg_107_3 msg = new GemProduceStartMsg_107_3();
            msg.read(data.GetMemoryStream());
            // A nonzero code marks a failed start. The error is shown, and UpdateStart runs only
            // on success.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<GemRefineMode>.Instance.UpdateStart();
        }

        private void Fun_107_4(INetData data)
        {
            GemProduceRevertMsg_107_4 msg = new GemProduceRevertMsg_107_4();
            msg.read(data.GetMemoryStream());
            // A successful revert triggers nothing further here; only failures have a visible
            // effect.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        private void Fun_107_5(INetData data)
        {
            GemProduceMoveMsg_107_5 msg = new GemProduceMoveMsg_107_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only the isOver flag from a successful move reaches the mode.
            Singleton<GemRefineMode>.Instance.UpdateGameOver(msg.isOver);
        }

        private void Fun_107_6(INetData data)
        {
            GemProduceGetRewardMsg_107_6 msg = new GemProduceGetRewardMsg_107_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The whole reward message is forwarded, but only when the code is zero.
            Singleton<GemRefineMode>.Instance.UpdateGetReward(msg);
        }

        private void Fun_107_7(INetData data)
        {
            GemProduceCampScoreMsg_107_7 msg = new GemProduceCampScoreMsg_107_7();
            msg.read(data.GetMemoryStream());
            // Camp scores are forwarded without any code check, like the rank and gem info
            // replies.
            Singleton<GemRefineMode>.Instance.UpdateCampScore(msg);
        }

        private void Fun_107_8(INetData data)
        {
            GemProduceFinishMsg_107_8 msg = new GemProduceFinishMsg_107_8();
            msg.read(data.GetMemoryStream());
            // Like revert, a successful finish reply has no handling beyond this error check.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }
    }
}
