/*
 * Connects the spellbook feature to the game server. NetListener binds each reply command code to
 * a handler. Each handler reads its message from the stream, then either shows an error through
 * ErrorCodeManager or passes the data to the SpellbookMode singleton. The public request methods
 * build a packet with Module_125 and send it over AppNet.gameNet without waiting. Results arrive
 * only through the matching handler, so NetListener must have run before any reply can reach the
 * model.
 */
namespace com.game.module.Spellbook {
    using com.game.module.test;
    using com.game.utils;
    using com.net;
    using com.net.interfaces;
    using Proto;
    using System.IO;
    using UnityEngine;
    using XLua;

    [Hotfix]
    internal class SpellbookControl : BaseControl<SpellbookControl>
    {
        private bool isRequestActive = false;

        /// <summary>
        /// The low byte of each code picks the handler with the same suffix: 0x7d01 goes to
        /// Fun_125_1 and 0x7d0a goes to Fun_125_10. The high byte 0x7d is 125, the module number in
        /// the handler and message names.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x7d01, new NetMsgCallback(this.Fun_125_1));
            AppNet.main.addCMD(0x7d02, new NetMsgCallback(this.Fun_125_2));
            AppNet.main.addCMD(0x7d03, new NetMsgCallback(this.Fun_125_3));
            AppNet.main.addCMD(0x7d04, new NetMsgCallback(this.Fun_125_4));
            AppNet.main.addCMD(0x7d05, new NetMsgCallback(this.Fun_125_5));
            AppNet.main.addCMD(0x7d07, new NetMsgCallback(this.Fun_125_7));
            AppNet.main.addCMD(0x7d08, new NetMsgCallback(this.Fun_125_8));
            AppNet.main.addCMD(0x7d09, new NetMsgCallback(this.Fun_125_9));
            AppNet.main.addCMD(0x7d0a, new NetMsgCallback(this.Fun_125_10));
            AppNet.main.addCMD(0x7d0b, new NetMsgCallback(this.Fun_125_11));
            AppNet.main.addCMD(0x7d0c, new NetMsgCallback(this.Fun_125_12));
        }

        private void Fun_125_12(INetData data)
        {
            // No result code is checked here; the received time goes straight to the model.
            SpellbookActiveTimeMsg_125_12 num = new SpellbookActiveTimeMsg_125_12();
            num.read(data.GetMemoryStream());
            Singleton<SpellbookMode>.Instance.UpdateActiveTime(num.time);
        }

        private void Fun_125_2(INetData data)
        {
            // The waiting view is closed before decoding, so it goes away on both success and
            // failure.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            SpellbookActiveMsg_125_2 num = new SpellbookActiveMsg_125_2();
            num.read(data.GetMemoryStream());
            // A nonzero code means failure: the error is shown and the level in SpellbookMode is
            // left unchanged.
            if (num.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(num.code);
            }
            else
            {
                Singleton<SpellbookMode>.Instance.UpdateSpellbookOut(num.lvl);
            }
        }

        private void Fun_125_3(INetData data)
        {
            SpellbookAdvanceMsg_125_3 num = new SpellbookAdvanceMsg_125_3();
            num.read(data.GetMemoryStream());
            if (num.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(num.code);
            }
            // This check does not depend on the result code, so the effect plays whenever isDouble
            // is 1, even after an error was shown.
            if (num.isDouble == 1)
            {
                // The callback runs once the effect object exists. It moves the object 60 units
                // forward in z and puts it on the TopUI layer so it draws above the spellbook UI.
                com.game.module.effect.EffectMgr.Instance.CreateUIEffect(com.game.utils.UrlUtils.GetUIEffectUrl("30003"), Vector3.zero, null, true, delegate (GameObject obj) {
                    obj.transform.localPosition = new Vector3(0f, 0f, 60f);
                    NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                }, false, true, false);
            }
            // The argument is true when the reply carried an error code, so the model learns both
            // outcomes of an advance attempt.
            Singleton<SpellbookMode>.Instance.UpdateSpellbookAdvance(num.code != 0);
        }

        private void Fun_125_4(INetData data)
        {
            SpellbookTalentUpMsg_125_4 num = new SpellbookTalentUpMsg_125_4();
            num.read(data.GetMemoryStream());
            if (num.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(num.code);
            }
            // The whole message is forwarded even after an error, so SpellbookMode receives the
            // code along with the talent data.
            Singleton<SpellbookMode>.Instance.UpdateSpellbookAdvanceTalent(num);
        }

        private void Fun_125_5(INetData data)
        {
            SpellbookGrowUpMsg_125_5 num = new SpellbookGrowUpMsg_125_5();
            num.read(data.GetMemoryStream());
            if (num.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(num.code);
            }
            else
            {
                // Grow-up data reaches the model only on success; on failure only the error is
                // shown.
                Singleton<SpellbookMode>.Instance.UpdateSpellbookAdvanceGrowUp(num);
            }
        }

        private void Fun_125_7(INetData data)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            SpellbookGetAdvanceRewardMsg_125_7 num = new SpellbookGetAdvanceRewardMsg_125_7();
            num.read(data.GetMemoryStream());
            if (num.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(num.code);
            }
            else
            {
                Singleton<SpellbookMode>.Instance.UpdateGetAdvanceReward();
            }
        }

        private void Fun_125_8(INetData data)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            SpellbookPutonEquipMsg_125_8 num = new SpellbookPutonEquipMsg_125_8();
            num.read(data.GetMemoryStream());
            if (num.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(num.code);
            }
            else
            {
                // Putting on and taking off equipment both end in the same UpdateSpellbookEquip
                // refresh.
                Singleton<SpellbookMode>.Instance.UpdateSpellbookEquip();
            }
        }

        private void Fun_125_9(INetData data)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            SpellbookPutoffEquipMsg_125_9 num = new SpellbookPutoffEquipMsg_125_9();
            num.read(data.GetMemoryStream());
            if (num.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(num.code);
            }
            else
            {
                Singleton<SpellbookMode>.Instance.UpdateSpellbookEquip();
            }
        }

        private void Fun_125_1(INetData data)
        {
            SpellbookAdvanceInfoMsg_125_1 num = new SpellbookAdvanceInfoMsg_125_1();
            num.read(data.GetMemoryStream());
            // Unlike the other handlers that close the waiting view, this one closes it after
            // decoding. It has no code check, so the advance info is always applied.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            Singleton<SpellbookMode>.Instance.UpdateSpellbookAdvanceInfo(num);
        }

        private void Fun_125_10(INetData data)
        {
            SpellbookGetSpellbookMsg_125_10 num = new SpellbookGetSpellbookMsg_125_10();
            num.read(data.GetMemoryStream());
            if (num.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(num.code);
            }
            else
            {
                // On success no data is stored; the flag only marks the tips for recomputation by
                // SpellbookMode.
                Singleton<SpellbookMode>.Instance.NeedReCheckTips = true;
            }
        }

        private void Fun_125_11(INetData data)
        {
            SpellbookSkillUpMsg_125_11 num = new SpellbookSkillUpMsg_125_11();
            num.read(data.GetMemoryStream());
            if (num.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(num.code);
            }
            else
            {
                Singleton<SpellbookMode>.Instance.UpdateSkillUpMsg(num);
            }
        }

        /// <summary>
        /// Requests the advance info; the reply arrives in Fun_125_1.
        /// </summary>
        public void AdvanceInfo()
        {
            MemoryStream msg = Module_125.write_125_1();
            AppNet.gameNet.send(msg);
        }

        public void Active(uint lvl)
        {
            this.isRequestActive = true;
            // The level is written into the request, and the reply in Fun_125_2 applies the level
            // the server returns.
            MemoryStream msg = Module_125.write_125_2(lvl);
            AppNet.gameNet.send(msg);
        }

        /// <summary>
        /// isAutoBuy is sent as part of the request. The outcome, including the optional effect,
        /// arrives in Fun_125_3.
        /// </summary>
        public void Advance(bool isAutoBuy = false)
        {
            MemoryStream msg = Module_125.write_125_3(isAutoBuy);
            AppNet.gameNet.send(msg);
        }

        public void TalentUp()
        {
            MemoryStream msg = Module_125.write_125_4();
            AppNet.gameNet.send(msg);
        }

        public void GrowUp()
        {
            MemoryStream msg = Module_125.write_125_5();
            AppNet.gameNet.send(msg);
        }

        /// <summary>
        /// The reward level is sent as a byte. Success is reported by Fun_125_7 through
        /// UpdateGetAdvanceReward, with no level passed back.
        /// </summary>
        public void GetAdvanceReward(byte lvl)
        {
            MemoryStream msg = Module_125.write_125_7(lvl);
            AppNet.gameNet.send(msg);
        }

        public void PutonEquip(uint id)
        {
            MemoryStream msg = Module_125.write_125_8(id);
            AppNet.gameNet.send(msg);
        }

        /// <summary>
        /// Sends write_125_9. The reply goes to Fun_125_9, which refreshes equipment the same way
        /// PutonEquip's reply does.
        /// </summary>
        public void PutonOutEquip(uint id)
        {
            MemoryStream msg = Module_125.write_125_9(id);
            AppNet.gameNet.send(msg);
        }

        /// <summary>
        /// Success in Fun_125_10 only sets NeedReCheckTips and updates no spellbook data.
        /// </summary>
        public void GetSpellbook()
        {
            MemoryStream msg = Module_125.write_125_10();
            AppNet.gameNet.send(msg);
        }

        /// <summary>
        /// pos is a byte identifying which skill to upgrade. Fun_125_11 forwards the full reply to
        /// the model only on success.
        /// </summary>
        public void SkillUp(byte pos)
        {
            MemoryStream msg = Module_125.write_125_11(pos);
            AppNet.gameNet.send(msg);
        }

        public SpellbookControl()
        {
        }
    }
}
