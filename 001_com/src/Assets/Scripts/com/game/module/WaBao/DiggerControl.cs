/*
 * Registers handlers for seven consecutive server command ids and turns each incoming message into
 * client reactions. Every handler builds its own proto message and reads it from the received
 * stream. It then either shows an error for a nonzero code, hands the data to the DiggerModle
 * singleton, or queues reward goods in the common new-items alert and finishes with
 * addComplete(3). The 67_3 handler also shows UI effect "30014". EffectCreatedCallback repositions
 * that effect once it is created, and a timer removes it after four seconds through destroyEffect.
 */
using com.game;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.net.interfaces;
using UnityEngine;

namespace Assets.Scripts.com.game.module.WaBao {
    class DiggerControl : BaseControl<DiggerControl> {
    
        protected override void NetListener()
        {
            // Each command id is paired with the handler that parses its matching proto type, so
            // an id and its Fun method must change together.
            AppNet.main.addCMD(17153u, Fun_67_1);
            AppNet.main.addCMD(17154u, Fun_67_2);
            AppNet.main.addCMD(17155u, Fun_67_3);
            AppNet.main.addCMD(17156u, Fun_67_4);
            AppNet.main.addCMD(17157u, Fun_67_5);
            AppNet.main.addCMD(17158u, Fun_67_6);
            AppNet.main.addCMD(17159u, Fun_67_7);
        }

        private void Fun_67_7(INetData receiveData)
        {
            Proto.DiggerJoinMysteryRewardMsg_67_7 msg = new Proto.DiggerJoinMysteryRewardMsg_67_7();
            msg.read(receiveData.GetMemoryStream());
            // While times is below maxTimes, the rewards are queued and the message shows the
            // remaining count (times 2, maxTimes 5 shows 3). Once times reaches or passes
            // maxTimes, only an OK alert quoting maxTimes appears and no rewards are queued.
            if (msg.times < msg.maxTimes)
            {
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addPKeyValueList(msg.reward);
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(3);
                MessageManager.Show(string.Format(LanguageManager.GetWord("DiggerControl_300"), (msg.maxTimes - msg.times)));
            }
            else
            {
                ConfirmMgr.Instance.ShowOkAlert(string.Format(LanguageManager.GetWord("DiggerControl_200"), msg.maxTimes),"OK", null, string.Empty);
            }
        }

        private void Fun_67_6(INetData receiveData)
        {
            Proto.DiggerOpenBoxMsg_67_6 msg = new Proto.DiggerOpenBoxMsg_67_6();
            msg.read(receiveData.GetMemoryStream());
            // A zero code is success. Every reward entry is added before addComplete(3) is called
            // once after the loop, so the alert receives the whole list.
            if (msg.code == 0)
            {
                for (int i = 0; i < msg.reward.Count; i++)
                {
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(msg.reward[i].id, msg.reward[i].count, msg.reward[i].bind);
                }
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(3);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            
        }

        private void Fun_67_5(INetData receiveData)
        {
            Proto.DiggerOpenBoxTimesMsg_67_5 msg = new Proto.DiggerOpenBoxTimesMsg_67_5();
            msg.read(receiveData.GetMemoryStream());
            // Forwards both counters to the model without checking any result code.
            DiggerModle.Instance.UpdateBoxTimes(msg.times, msg.doubleLimitTimes);
        }

        public void Fun_67_1(INetData data)
        {
            Proto.DiggerInfoMsg_67_1 msg = new Proto.DiggerInfoMsg_67_1();
            msg.read(data.GetMemoryStream());
            DiggerModle.Instance.GetDiggerInfo(msg);
        }
        public void Fun_67_2(INetData data)
        {
            Proto.DiggerDoMsg_67_2 msg = new Proto.DiggerDoMsg_67_2();
            msg.read(data.GetMemoryStream());
            // A nonzero code shows the error and skips the model update entirely.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                DiggerModle.Instance.GetListDiggerResult(msg);
            }
        }
        public void Fun_67_3(INetData data)
        {
            Proto.DiggerShakeTreeMsg_67_3 msg = new Proto.DiggerShakeTreeMsg_67_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0) {
                ErrorCodeManager.ShowError(msg.code);
            }else {
                
                // EffectCreatedCallback receives the created object and moves it onto the top UI
                // layer.
                EffectMgr.Instance.CreateUIEffect("30014", Vector3.zero, null, true, new Effect.EffectCreateCallback(EffectCreatedCallback), false, false, false);
                for (int i = 0; i < msg.reward.Count; i++)
                {
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(msg.reward[i].id, msg.reward[i].count, msg.reward[i].bind);
                }
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(3);
                // Removal is scheduled four seconds later by effect id, whether or not the
                // creation callback has run.
                vp_Timer.In(4, destroyEffect);
            }
        }
        public void Fun_67_4(INetData data)
        {
            Proto.DiggerGetRewardMsg_67_4 msg = new Proto.DiggerGetRewardMsg_67_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // The model is notified only after a successful reply.
                DiggerModle.Instance.getRewardAfter();
            }
        }

        public void EffectCreatedCallback(GameObject effectObj)
        {
            // Vector3 is a struct, so s is a copy. Changing it moves nothing until it is assigned
            // back; x is kept while y and z are overwritten.
            Vector3 s = effectObj.transform.localPosition;
            s.z = 0;
            s.y = 0.3f;
            effectObj.transform.localPosition = s;
            NGUITools.SetLayer(effectObj, LayerMask.NameToLayer("TopUI"));
        }

        public void destroyEffect()
        {
            // Removes by the same "30014" id used when the effect was created in Fun_67_3.
            EffectMgr.Instance.RemoveEffect("30014", true);
        }
    }
}
