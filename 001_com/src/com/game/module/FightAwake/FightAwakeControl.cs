/*
 * Network controller for fight-spirit module 108. NetListener binds consecutive command ids to six
 * reply handlers, so handler n gets 27648+n. Each handler parses its message and forwards the
 * result to the FightAwakeMode singleton. The public methods build requests with Module_108 and
 * send them over gameNet. AdvanceInfo opens a waiting view that the info reply closes, and a
 * successful work reply sends a cooldown request in turn.
 */
using com.game.module.test;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;
using com.game.Public.Message;
using com.game.consts;
using com.game.module.effect;
using com.game.utils;
using UnityEngine;
using Com.Game.Module.Mount;

namespace com.game.module.FightAwake
{
    class FightAwakeControl : BaseControl<FightAwakeControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(27649, Fun_108_1);
            AppNet.main.addCMD(27650, Fun_108_2);
            AppNet.main.addCMD(27651, Fun_108_3);
            AppNet.main.addCMD(27652, Fun_108_4);
            AppNet.main.addCMD(27653, Fun_108_5);
            AppNet.main.addCMD(27654, Fun_108_6);
        }

        /// <summary>
        /// A non-zero code shows the error but does not return. The double effect, when flagged,
        /// still plays, and the mode is told to stop auto-advancing.
        /// </summary>
        private void Fun_108_6(INetData data)
        {
            FightSpiritAdvanceMsg_108_6 msg = new FightSpiritAdvanceMsg_108_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            if (msg.isDouble == 1)
            {
                // The effect is pushed to z 60 and moved to the TopUI layer inside the creation
                // callback, because the object is only available once it has been created.
                EffectMgr.Instance.CreateUIEffect(UrlUtils.GetUIEffectUrl("30003"), Vector3.zero, null, true, delegate(GameObject obj)
                {
                    obj.transform.localPosition = new Vector3(0f, 0f, 60f);
                    NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                });
            }
            FightAwakeMode.Instance.UpdateSpellbookAdvance(!(msg.code == 0));
        }

        private void Fun_108_5(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            FightSpiritCdMsg_108_5 msg = new FightSpiritCdMsg_108_5();
            msg.read(data.GetMemoryStream());
            FightAwakeMode.Instance.UpdateFightSpiritCd(msg.cd);
        }

        /// <summary>
        /// On error it returns before the mode changes, so activeLvl keeps its old value.
        /// </summary>
        private void Fun_108_4(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            FightSpiritChooseMsg_108_4 msg = new FightSpiritChooseMsg_108_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            FightAwakeMode.Instance.ChooseFightSpirit(msg.lvl);
        }

        private void Fun_108_3(INetData data)
        {

            FightSpiritWorkMsg_108_3 msg = new FightSpiritWorkMsg_108_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            FightAwakeMode.Instance.UpdateWork(msg);
            // The cooldown is only requested after a successful work reply, and its answer arrives
            // in Fun_108_5.
            RequestFightSpiritCd();
        }



        private void Fun_108_2(INetData data)
        {
            FightSpiritAngerMsg_108_2 msg = new FightSpiritAngerMsg_108_2();
            msg.read(data.GetMemoryStream());
            FightAwakeMode.Instance.UpdateSpiritAnger(msg.value);
        }



        /// <summary>
        /// This closes the waiting view that AdvanceInfo opened. The level goes to ImpressControl
        /// before the mode replaces its stored info.
        /// </summary>
        private void Fun_108_1(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            FightSpiritInfoMsg_108_1 msg = new FightSpiritInfoMsg_108_1();
            msg.read(data.GetMemoryStream());
            Singleton<ImpressControl>.Instance.GetImprintOn(msg.lvl);
            FightAwakeMode.Instance.UpdateFightSpiritInfo(msg);
        }


        public void AdvanceInfo()
        {
            Singleton<WaitingView>.Instance.OpenView();
            var buffer = Module_108.write_108_1();
            AppNet.gameNet.send(buffer);
        }

        public void SpiritChoose(byte fsId)
        {
            var buffer = Module_108.write_108_4(fsId);
            AppNet.gameNet.send(buffer);
        }

        public void SetWork(byte opt)
        {
            // The player is dismounted before the work request is sent.
            Singleton<MountMode>.Instance.MountDown();
            var buffer = Module_108.write_108_3(opt);
            AppNet.gameNet.send(buffer);
        }

        public void RequestFightSpiritCd()
        {
            var buffer = Module_108.write_108_5();
           AppNet.gameNet.send(buffer);
        }

        public void GetAdvanceReward(byte id)
        {

        }

        static Effect.EffectCreateCallback doo;
        public void Advance(bool  isAutoBuy)
        {
            var buffer = Module_108.write_108_6(isAutoBuy);
            AppNet.gameNet.send(buffer);
        }
    }
}
