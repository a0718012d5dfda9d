/*
 * Routes four divination server replies to the divination model and views, and sends the four
 * matching requests. NetListener binds each reply command to a handler, and every handler parses
 * the stream into its message type. Three of the handlers check the message code and show the
 * error and stop when it is nonzero. Info and refresh replies only update DivinationMode, which
 * then raises its own update events. A divine reply also shows a grand-reward alert and effect,
 * and a reset reply reopens the view if it is open. Each request method serializes through
 * Module_79 and sends on the game connection.
 */
using Assets.Scripts.com.game.module.WaBao;
using com.net;
using com.net.interfaces;
using UnityEngine;
using com.game.module.test;
using com.game;
using com.game.Public.Message;
using Com.Game.Module.CommonNewItemsAlert;
using Proto;
using com.game.module.effect;

namespace Assets.Scripts.com.game.module.Divination
{
    public class DivinationControl : BaseControl<DivinationControl>
    {
        protected override void NetListener()
        {
            // Command ids 20225 to 20228 are bound in order to the 79_1 to 79_4 handlers, matching
            // the request methods below.
            AppNet.main.addCMD(20225u, Fun_79_1);
            AppNet.main.addCMD(20226u, Fun_79_2);
            AppNet.main.addCMD(20227u, Fun_79_3);
            AppNet.main.addCMD(20228u, Fun_79_4);


        }

        private void Fun_79_4(INetData data)
        {
            var msg = new DivineResetMsg_79_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Closing and reopening is how an open view picks up a reset; when the view is not
            // open, this reply has no visible effect here.
            if (Singleton<DivinationView>.Instance.IsOpened)
            {
                Singleton<DivinationView>.Instance.CloseView();
                Singleton<DivinationView>.Instance.OpenView();
            }
        }

        private void Fun_79_3(INetData data)
        {
            var msg = new DivineRefreshMsg_79_3();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // Only the item list and the refresh count change; the model raises UPDATE_FLASH with
            // the new items for its listeners.
            Singleton<DivinationMode>.Instance.onFlash(msg.itemList, msg.refreshCount);

        }

        private void Fun_79_1(INetData data)
        {
            var msg = new DivineInfoMsg_79_1();
            msg.read(data.GetMemoryStream());
            // The model replaces the pool, items, winners, log and refresh count, and recomputes
            // the drawn positions from this message.
            Singleton<DivinationMode>.Instance.getDivinationInfo(msg);


        }

        private void Fun_79_2(INetData data)
        {
            var msg = new DivineDivineMsg_79_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The model is updated before the alert, so listeners get UPDATE_DIVINATION with the
            // first reward before the grand-reward popup appears.
            Singleton<DivinationMode>.Instance.getDivinationReward(msg);
            if (msg.grandReward.Count > 0)
            {
                // Only the first grand-reward entry is shown in the alert, even if the list holds
                // more.
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.grandReward[0].id, msg.grandReward[0].count, msg.grandReward[0].bind, 0);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
                //触发特效的回调
                EffectMgr.Instance.CreateUIEffect("30014", Vector3.zero, null, true, new Effect.EffectCreateCallback(Singleton<DiggerControl>.Instance.EffectCreatedCallback));
                // Both effect callbacks belong to DiggerControl; the timer removes the effect 4
                // seconds after this reply.
                vp_Timer.In(4, new vp_Timer.Callback(Singleton<DiggerControl>.Instance.destroyEffect));
            }
        }

        //天机1
        public void request_79_1()
        {
            var stream = Module_79.write_79_1();
            AppNet.gameNet.send(stream);
        }

        //测字2
        public void request_79_2(byte pos)
        {
            // pos is the chosen slot; DivinationMode tracks slots numbered 1 to 12.
            var stream = Module_79.write_79_2(pos);
            AppNet.gameNet.send(stream);
        }
        //刷新3
        public void request_79_3()
        {
            var stream = Module_79.write_79_3();
            AppNet.gameNet.send(stream);
        }

        //重置4
        public void request_79_4()
        {
            var stream = Module_79.write_79_4();
            AppNet.gameNet.send(stream);
        }

    }
}
