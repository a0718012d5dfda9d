/*
 * Handles the network side of the challenge mode whose state lives in ShenMoDianMode. Requests go
 * out through AppNet.gameNet, and three registered handlers read the replies into that model.
 * ReqInfo opens a waiting view that Fun_64_1 closes when the info reply arrives. The result reply
 * stops AI, marks the battle ended and plays a win or loss UI effect; the effect's callback leads
 * to EndCallBack, which either quits the copy or revives the player back to the city. A buy reply
 * updates the purchasable count only once an info reply has been stored.
 */
using Com.Game.Module;
using Com.Game.Module.Copy;
using Com.Game.Module.Waiting;
using com.game;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using System;
using com.game.module.effect;
using com.game.module.test;
using Proto;
using com.u3d.bases.display.character;
using com.game.module.map;
using UnityEngine;
using Com.Game.Module.Arena;

namespace com.game.module.ShenMoDian
{
    /// <summary>
    /// 神魔殿ccontrol
    /// </summary>
    public class ShenMoDianControl : BaseControl<ShenMoDianControl>
    {

        #region override function
        /// <summary>
        /// Binds each command id to the handler that parses its reply.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(16385u, Fun_64_1);

            AppNet.main.addCMD(16386u, Fun_64_2);

            AppNet.main.addCMD(16387u, Fun_64_3);
        }
        #endregion

        #region public function
        /// <summary>
        /// Layer defaults to 0 and is cast to a byte, so values above 255 wrap. The waiting view
        /// stays open until Fun_64_1 closes it.
        /// </summary>
        public void ReqInfo(int layer = 0)
        {
            var stream = Module_64.write_64_1((byte)layer);
            AppNet.gameNet.send(stream);

            Singleton<WaitingView>.Instance.OpenView(true, null);
        }
        #endregion

        #region private function
        private void Fun_64_1(INetData data)
        {
            ChallengeGodInfoMsg_64_1 msg = new ChallengeGodInfoMsg_64_1();
            msg.read(data.GetMemoryStream());

            Singleton<WaitingView>.Instance.CloseView();

            // Clamps the reported layer to at most 50 before the model stores it; for example, 63
            // becomes 50.
            msg.layer = System.Math.Min(msg.layer,(byte)50);
            Singleton<ShenMoDianMode>.Instance.UpdateChallengeInfo(msg);

            // The model is updated first so that listeners notified with UPDATE_INFO read the new
            // message.
            Singleton<ShenMoDianMode>.Instance.DataUpdate(ShenMoDianMode.UPDATE_INFO);
        }

        private void Fun_64_2(INetData data)
        {
            ChallengeGodResultMsg_64_2 msg = new ChallengeGodResultMsg_64_2();
            msg.read(data.GetMemoryStream());

            // Turns off every player's AI and pet AI so no one keeps fighting while the result
            // effect plays.
            foreach (PlayerDisplay display in AppMap.Instance.playerList)
            {
                display.Controller.AiController.SetAi(false);
                display.SetPetAIEnabled(false);
            }

            // Set before the effect starts so that ShenMoDianMode.SendChallengeResult ignores any
            // later result sends.
            Singleton<ShenMoDianMode>.Instance.IsBattleEnd = true;

            this.ReciveChallengeResult(msg.result);

            Singleton<ShenMoDianMode>.Instance.ResultMsg = msg;
            ViewManager.CloseAllView(false, null);
        }

        /// <summary>
        /// A result of 0 plays the success effect, and any other value plays the other effect. Both
        /// effects call ChallengeResultAnimCallBack when done.
        /// </summary>
        void ReciveChallengeResult(byte result)
        {
            //触发特效
            if (result == 0)//挑战成功
            {
                EffectMgr.Instance.CreateUIEffect("30002", Vector3.zero, this.ChallengeResultAnimCallBack, true, null, false, false, false);
            }
            else
            {
                EffectMgr.Instance.CreateUIEffect("30009", Vector3.zero, this.ChallengeResultAnimCallBack, true, null, false, false, false);
            }
        }

        void ChallengeResultAnimCallBack()
        {
            this.EndCallBack();
        }

        private void EndCallBack()
        {
            // With HP left, the player quits the copy normally. At zero HP, the player is revived
            // back to the city and the fight view is closed directly.
            if (MeVo.instance.CurHp > 0)
            {
                ChallengeEnd();
            }
            else 
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
                //次逻辑为打死直接关闭挑战结果界面
                Singleton<ArenaFightView>.Instance.CloseView();
            }
        }

        public void ChallengeEnd()
        {
            Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0u, 0, 0);
            Singleton<ArenaFightView>.Instance.CloseView();
        }

        public void ReqBuyNum()
        {
            var stream = Module_64.write_64_3();
            AppNet.gameNet.send(stream);
        }

        private void Fun_64_3(INetData data)
        {
            ChallengeGodBuyCountMsg_64_3 msg = new ChallengeGodBuyCountMsg_64_3();
            msg.read(data.GetMemoryStream());

            // A nonzero code shows the error and leaves the model unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // Skipped until an info reply has stored infoMsg, because UpdateBuyNum writes into it.
            if (Singleton<ShenMoDianMode>.Instance.infoMsg != null)
                Singleton<ShenMoDianMode>.Instance.UpdateBuyNum(msg.countMax);
        }
        #endregion
    }
}
