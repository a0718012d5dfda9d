/*
 * Sends soul-star requests to the game server and handles its replies. NetListener binds eight
 * consecutive command ids to the Fun_14_5x handlers. Each request method builds a stream with the
 * matching Module_14 writer and sends it over AppNet.gameNet. Each handler reads its message type
 * and shows the error for a nonzero code; otherwise it pushes the result into SoulStarMode or
 * plays a UI effect. Several requests look up an item's slot in SoulStarMode before sending, so
 * the model must already know that item.
 */
using System.Collections.Generic;
using System.IO;
using Proto;
using com.net;
using com.net.interfaces;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.module.effect;
using UnityEngine;

namespace com.game.module.SoulStar
{
    public class SoulStarControl : BaseControl<SoulStarControl>
    {
        public SoulStarControl()
        {
        }

        /// <summary>
        /// The ids 0xe33 to 0xe3a pair, in order, with the handlers Fun_14_51 through Fun_14_58.
        /// </summary>
        protected override void NetListener()
        {
            NetMsgCallback callback;
            callback = new NetMsgCallback(this.Fun_14_51);
            AppNet.main.addCMD(0xe33, callback);
            callback = new NetMsgCallback(this.Fun_14_52);
            AppNet.main.addCMD(0xe34, callback);
            callback = new NetMsgCallback(this.Fun_14_53);
            AppNet.main.addCMD(0xe35, callback);
            callback = new NetMsgCallback(this.Fun_14_54);
            AppNet.main.addCMD(0xe36, callback);
            callback = new NetMsgCallback(this.Fun_14_55);
            AppNet.main.addCMD(0xe37, callback);
            callback = new NetMsgCallback(this.Fun_14_56);
            AppNet.main.addCMD(0xe38, callback);
            callback = new NetMsgCallback(this.Fun_14_57);
            AppNet.main.addCMD(0xe39, callback);
            callback = new NetMsgCallback(this.Fun_14_58);
            AppNet.main.addCMD(0xe3a, callback);
        }

        public void requestMove(byte pos, uint id, byte shape)
        {
            MemoryStream stream;
            stream = Module_14.write_14_56(pos, id, shape);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// The move reply only reports errors; on success nothing is updated here.
        /// </summary>
        private void Fun_14_56(INetData data)
        {
            SmeltStarSoulMovePosMsg_14_56 msg;
            msg = new SmeltStarSoulMovePosMsg_14_56();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void requestLock(uint id, bool isLock)
        {
            MemoryStream stream;
            stream = Module_14.write_14_55(id, isLock);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// The model's lock flag changes only on success, using the id and flag echoed back in the
        /// reply.
        /// </summary>
        private void Fun_14_55(INetData data)
        {
            SmeltStarSoulLockMsg_14_55 msg;
            msg = new SmeltStarSoulLockMsg_14_55();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<SoulStarMode>.Instance.updateSoulStarLock(msg.id, msg.isLock);
            }
        }

        public void requestPutOn(bool isOn, byte pos, uint id)
        {
            MemoryStream stream;
            stream = Module_14.write_14_52(isOn, pos, id);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// The equipment is refreshed whatever the result code is, so a failed put-on still reloads
        /// the equip data from the model.
        /// </summary>
        private void Fun_14_52(INetData data)
        {
            SmeltStarSoulPutOnOffMsg_14_52 msg;
            msg = new SmeltStarSoulPutOnOffMsg_14_52();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            this.updateEquip();
        }

        private void updateEquip()
        {
            Singleton<SoulStarMode>.Instance.updateEquip();
        }

        public void requestStren(byte pos, List<uint> list)
        {
            MemoryStream stream;
            stream = Module_14.write_14_54(pos, list);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// On success the cached equip infos are cleared before the new level is applied, and the
        /// order of these two calls is kept.
        /// </summary>
        private void Fun_14_54(INetData data)
        {
            SmeltStarSoulStrenMsg_14_54 msg;
            msg = new SmeltStarSoulStrenMsg_14_54();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<SoulStarMode>.Instance.clearEquipInfos();
                Singleton<SoulStarMode>.Instance.updateSoulStarLevel(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void requestRefine(uint id, bool isAutoBuy)
        {
            MemoryStream stream;
            stream = Module_14.write_14_51(id, isAutoBuy);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// The slot is looked up in the model from the item id instead of being passed by the
        /// caller; requestCarve does the same.
        /// </summary>
        public void requestFumo(uint id, bool isAutoBuy, byte color)
        {
            byte pos;
            MemoryStream stream;
            pos = Singleton<SoulStarMode>.Instance.getPosById(id);
            stream = Module_14.write_14_57(id, pos, isAutoBuy, color);
            AppNet.gameNet.send(stream);
        }

        public void requestCarve(uint id, bool isAutoBuy)
        {
            byte pos;
            MemoryStream stream;
            pos = Singleton<SoulStarMode>.Instance.getPosById(id);
            stream = Module_14.write_14_58(id, pos, isAutoBuy);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// There are three outcomes. A nonzero code goes to updateAutoStor before the error is
        /// shown. State 1 plays the effect only and leaves the model unchanged. Any other state
        /// shows a message and calls updateAddRate with false, while the Fumo reply calls the same
        /// method with true.
        /// </summary>
        private void Fun_14_51(INetData data)
        {
            SmeltStarSoulSmeltMsg_14_51 msg;
            msg = new SmeltStarSoulSmeltMsg_14_51();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                Singleton<SoulStarMode>.Instance.updateAutoStor(msg.code);
                ErrorCodeManager.ShowError(msg.code);
            }
            else if (msg.state == 1)
            {
                EffectMgr.Instance.CreateUIEffect("30002", new Vector3(0f, 0.3f, 0f), null, true, null, false, false, false);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("SoulStarControl_100"), MessageManager.ShowType.FAST);
                Singleton<SoulStarMode>.Instance.updateAddRate(msg.id, msg.addRate, false);
            }
        }

        /// <summary>
        /// The first argument is always true, so this method only ever sends the put-on direction
        /// of the one-key command.
        /// </summary>
        public void requestOneKeyPutOn(byte pos)
        {
            MemoryStream stream;
            stream = Module_14.write_14_53(true, pos);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Unlike Fun_14_52, the equipment is refreshed only when the code is zero.
        /// </summary>
        private void Fun_14_53(INetData data)
        {
            SmeltStarSoulOneKeyPutOnOffMsg_14_53 msg;
            msg = new SmeltStarSoulOneKeyPutOnOffMsg_14_53();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                this.updateEquip();
            }
        }

        /// <summary>
        /// The waiting view closes before the code is checked, so it closes in every outcome. A
        /// replacePos above zero is the branch that plays the effect and calls updateFumoSucc with
        /// the new attribute. A replacePos of zero or less shows a message and passes the added
        /// rate to the model.
        /// </summary>
        private void Fun_14_57(INetData data)
        {
            SmeltStarSoulEnchantMsg_14_57 msg;
            msg = new SmeltStarSoulEnchantMsg_14_57();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                Singleton<SoulStarMode>.Instance.updateAutoStor(msg.code);
                ErrorCodeManager.ShowError(msg.code);
            }
            else if (msg.replacePos > 0)
            {
                EffectMgr.Instance.CreateUIEffect("30002", new Vector3(0f, 0.3f, 0f), null, true, null, false, false, false);
                Singleton<SoulStarMode>.Instance.updateFumoSucc(msg.id, msg.replacePos, msg.newAttr);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("SoulStarControl_200"), MessageManager.ShowType.FAST);
                Singleton<SoulStarMode>.Instance.updateAddRate(msg.id, msg.addRate, true);
            }
        }

        /// <summary>
        /// The waiting view also closes first here. On success the returned carveColor is stored
        /// against the item id.
        /// </summary>
        private void Fun_14_58(INetData data)
        {
            SmeltStarSoulCarveMsg_14_58 msg;
            msg = new SmeltStarSoulCarveMsg_14_58();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                Singleton<SoulStarMode>.Instance.updateAutoStor(msg.code);
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<SoulStarMode>.Instance.updateCarveSucc(msg.id, msg.carveColor);
            }
        }
    }
}
