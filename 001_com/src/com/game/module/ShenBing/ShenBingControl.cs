/*
 * Handles the network side of module 69. NetListener binds reply handlers to commands 0x4501 to
 * 0x450d. Each public request method builds a stream with the matching Module_69 writer and sends
 * it on AppNet.gameNet. Each reply handler decodes its typed message and passes the result to the
 * ShenBingMode singleton. Most replies carry a code: a non-zero code goes to
 * ErrorCodeManager.ShowError and the model is not updated. Replies 1, 6, 7 and 13 skip that check,
 * and 6 and 7 have no request method here.
 */
namespace com.game.module.ShenBing
{
    using com.game.module.test;
    using com.game.module.effect;
    using Proto;
    using System.IO;
    using UnityEngine;
    using com.game.utils;
    using com.net;
    using com.net.interfaces;
    using com.game.Public.Message;

    internal class ShenBingControl : BaseControl<ShenBingControl>
    {
        public ShenBingControl()
        {
        }

        /// <summary>
        /// The command ids run one after another, so the low byte gives the handler suffix in hex.
        /// For example, 0x450a maps to Fun_69_10 and 0x450d to Fun_69_13. A new command needs both
        /// an id here and a handler, or its reply will not reach this class.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x4501, new NetMsgCallback(Fun_69_1));
            AppNet.main.addCMD(0x4502, new NetMsgCallback(Fun_69_2));
            AppNet.main.addCMD(0x4503, new NetMsgCallback(Fun_69_3));
            AppNet.main.addCMD(0x4504, new NetMsgCallback(Fun_69_4));
            AppNet.main.addCMD(0x4505, new NetMsgCallback(Fun_69_5));
            AppNet.main.addCMD(0x4506, new NetMsgCallback(Fun_69_6));
            AppNet.main.addCMD(0x4507, new NetMsgCallback(Fun_69_7));
            AppNet.main.addCMD(0x4508, new NetMsgCallback(Fun_69_8));
            AppNet.main.addCMD(0x4509, new NetMsgCallback(Fun_69_9));
            AppNet.main.addCMD(0x450a, new NetMsgCallback(Fun_69_10));
            AppNet.main.addCMD(0x450b, new NetMsgCallback(Fun_69_11));
            AppNet.main.addCMD(0x450c, new NetMsgCallback(Fun_69_12));
            AppNet.main.addCMD(0x450d, new NetMsgCallback(Fun_69_13));
        }

        /// <summary>
        /// Sends an empty request. The reply arrives through 0x4501 at Fun_69_1.
        /// </summary>
        public void request1()
        {
            MemoryStream stream = Module_69.write_69_1();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Has no code check, so every 0x4501 reply is handed straight to UpdateShenBinginfoMsg.
        /// </summary>
        private void Fun_69_1(INetData data)
        {
            WeaponInfoMsg_69_1 meg = new WeaponInfoMsg_69_1();
            meg.read(data.GetMemoryStream());
            Singleton<ShenBingMode>.Instance.UpdateShenBinginfoMsg(meg);
        }

        public void request2(bool auto)
        {
            // The auto flag is only passed to the writer. The reply comes back through 0x4502.
            MemoryStream stream = Module_69.write_69_2(auto);
            AppNet.gameNet.send(stream);
        }

        private void Fun_69_2(INetData data)
        {
            WeaponAdvanceMsg_69_2 msg = new WeaponAdvanceMsg_69_2();
            msg.read(data.GetMemoryStream());
            // A non-zero code ends the handling after the error is shown, so the effect and the
            // model update both run only on success.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                string uRL = UrlUtils.GetUIEffectUrl("30003");
                // The effect plays only when isDouble is exactly 1. With 0 or any other value the
                // effect is skipped, but the model update below still runs.
                if (msg.isDouble == 1)
                {
                    // The callback sets the created effect's local position to z 60 and moves it
                    // and its children to the TopUI layer.
                    EffectMgr.Instance.CreateUIEffect(uRL, Vector3.zero, null, true, delegate (GameObject obj) {
                        obj.transform.localPosition = new Vector3(0f, 0f, 60f);
                        NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                    }, false, true, false);
                }
                // This line sits outside the isDouble branch, so every successful advance reply
                // reaches UpdateJinjieMsg.
                Singleton<ShenBingMode>.Instance.UpdateJinjieMsg(msg);
            }
        }

        public void request3()
        {
            MemoryStream stream = Module_69.write_69_3();
            AppNet.gameNet.send(stream);
        }

        private void Fun_69_3(INetData data)
        {
            WeaponTalentUpMsg_69_3 msg = new WeaponTalentUpMsg_69_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // The whole decoded message goes to the model only after the code check passes.
                Singleton<ShenBingMode>.Instance.UpdateZiZhiMsg(msg);
            }
        }

        public void request4()
        {
            MemoryStream stream = Module_69.write_69_4();
            AppNet.gameNet.send(stream);
        }

        private void Fun_69_4(INetData data)
        {
            WeaponGrowUpMsg_69_4 msg = new WeaponGrowUpMsg_69_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<ShenBingMode>.Instance.UpdateGrowUpMsg(msg);
            }
        }

        public void request5(byte skill)
        {
            MemoryStream stream = Module_69.write_69_5(skill);
            AppNet.gameNet.send(stream);
        }

        private void Fun_69_5(INetData data)
        {
            WeaponSkillUpMsg_69_5 msg = new WeaponSkillUpMsg_69_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // UpdateSkillMsg takes no argument, so the decoded reply is used only for its
                // code.
                Singleton<ShenBingMode>.Instance.UpdateSkillMsg();
            }
        }

        /// <summary>
        /// No request in this class sends 0x4506. The reply is decoded and applied without a code
        /// check.
        /// </summary>
        private void Fun_69_6(INetData data)
        {
            WeaponSkillUpdateMsg_69_6 msg = new WeaponSkillUpdateMsg_69_6();
            msg.read(data.GetMemoryStream());
            Singleton<ShenBingMode>.Instance.UpdateSkillUpMsg(msg);
        }

        private void Fun_69_7(INetData data)
        {
            // The stream is never read here. The arrival of 0x4507 alone triggers UpdateZFvMsg.
            Singleton<ShenBingMode>.Instance.UpdateZFvMsg();
        }

        public void request8(byte lvl)
        {
            // The lvl byte goes to the writer unchanged. Success is reported through 0x4508.
            MemoryStream stream = Module_69.write_69_8(lvl);
            AppNet.gameNet.send(stream);
        }

        private void Fun_69_8(INetData data)
        {
            WeaponGetAdvanceRewardMsg_69_8 msg = new WeaponGetAdvanceRewardMsg_69_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // Only a success signal reaches the model, because UpdatelqjlMsg receives nothing
                // from the reply.
                Singleton<ShenBingMode>.Instance.UpdatelqjlMsg();
            }
        }

        public void request9(byte lvl)
        {
            MemoryStream stream = Module_69.write_69_9(lvl);
            AppNet.gameNet.send(stream);
        }

        private void Fun_69_9(INetData data)
        {
            WeaponChangeFigureMsg_69_9 msg = new WeaponChangeFigureMsg_69_9();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // A successful 0x4509 reply is handled by UpdateImage, which takes no data from
                // the message.
                Singleton<ShenBingMode>.Instance.UpdateImage();
            }
        }

        public void request10(uint goodsid)
        {
            MemoryStream stream = Module_69.write_69_10(goodsid);
            AppNet.gameNet.send(stream);
        }

        private void Fun_69_10(INetData data)
        {
            WeaponPutonEquipMsg_69_10 msg = new WeaponPutonEquipMsg_69_10();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // Putting equipment on and taking it off (Fun_69_11) end in the same
                // UpdataShenBingEquip2 refresh.
                Singleton<ShenBingMode>.Instance.UpdataShenBingEquip2();
            }
        }

        public void request11(uint goodsid)
        {
            MemoryStream stream = Module_69.write_69_11(goodsid);
            AppNet.gameNet.send(stream);
        }

        private void Fun_69_11(INetData data)
        {
            WeaponPutoffEquipMsg_69_11 msg = new WeaponPutoffEquipMsg_69_11();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<ShenBingMode>.Instance.UpdataShenBingEquip2();
            }
        }

        public void requestWeaponActive()
        {
            // Uses writer 13 but is matched by its reply on 0x450c, Fun_69_12.
            MemoryStream stream = Module_69.write_69_12();
            AppNet.gameNet.send(stream);
        }

        private void Fun_69_12(INetData data)
        {
            WeaponActiveMsg_69_12 msg = new WeaponActiveMsg_69_12();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<ShenBingMode>.Instance.UpdateShenBinginfoMsg12();
            }
        }

        public void requestWeaponActiveTime()
        {
            // Its reply arrives on 0x450d at Fun_69_13.
            MemoryStream stream = Module_69.write_69_13();
            AppNet.gameNet.send(stream);
        }

        private void Fun_69_13(INetData data)
        {
            WeaponActiveTimeMsg_69_13 msg = new WeaponActiveTimeMsg_69_13();
            msg.read(data.GetMemoryStream());
            // Only the time field is passed on, and it is used without any code check.
            Singleton<ShenBingMode>.Instance.UpdateWeaponActiveTime(msg.time);
        }
    }
}
