/*
 * Registers handlers for ring-related server replies, decodes each one and forwards the results to
 * the MarryRingMode singleton; it also builds and sends the matching requests. Item-list and
 * delete messages are filtered by pack type. Ring-pack data passes through whole, while
 * equipment-pack data is cut down to the item at position 13 before it reaches the model. A
 * strengthen reply either shows its error code or sets the model's isTrain flag and raises STRAIN;
 * refresh and draw replies only surface errors. Replies reach these handlers only after
 * NetListener has bound them.
 */
using System.Collections.Generic;
using Proto;
using System.IO;
using com.net;
using com.net.interfaces;
using com.game;
using com.game.cmd;
using com.game.Public.Message;
using com.game.manager;
using PCustomDataType;
using com.game.data;
using com.game.utils;
using com.game.module.test;
using Com.Game.Module.Role;

namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    /// <summary>
    /// 网络控制层
    /// 网络收发逻辑处理
    /// </summary>
    public class MarryRingControl : BaseControl<MarryRingControl>
    {
        #region 网络相关

        protected override void NetListener()
        {
            // Each command id is bound to one handler, and each handler reads its message from the
            // data's memory stream.
            AppNet.main.addCMD((uint)CmdType.MarryRingList, Fun_5_1);
            AppNet.main.addCMD((uint)CmdType.MarryRingRemove, Fun_5_2);
            AppNet.main.addCMD((uint)CmdType.MarryRingTrain, Fun_14_43);
            AppNet.main.addCMD((uint)CmdType.MarryRingRefresh, Fun_14_44);
            AppNet.main.addCMD((uint)CmdType.MarryRingPropGet, Fun_14_45);
        }

        //装备数据
        private void Fun_5_1(INetData data)
        {
            GoodsInfoMsg_5_1 msg = new GoodsInfoMsg_5_1();
            msg.read(data.GetMemoryStream());
            // Messages for any other pack are ignored, so only ring-pack and equipment-pack
            // updates reach the model.
            if (msg.repos == (byte)PackType.MarryRing)
            {
                Singleton<MarryRingMode>.Instance.UpdateMarryRingList(msg);
            }
            else if (msg.repos == (byte)PackType.EQUIP)
            {
                List<PGoods> equiplist = new List<PGoods>();
                // Find returns null when no item is at position 13, so the list then holds one
                // null entry; the check below keeps it from the model, whose update reads
                // goodsInfo[0].
                equiplist.Add(msg.goodsInfo.Find(i => i.pos == 13));
                msg.goodsInfo = equiplist;
                if (equiplist[0] != null)
                {
                    Singleton<MarryRingMode>.Instance.UpdateMarryRingList(msg);
                }
            }
        }

        private void Fun_5_2(INetData data)
        {
            GoodsDeleteMsg_5_2 msg = new GoodsDeleteMsg_5_2();
            msg.read(data.GetMemoryStream());
            if (msg.repos == (byte)PackType.MarryRing)
            {
                Singleton<MarryRingMode>.Instance.UpdateMarryRingList(msg);
            }
        }

        //14-43 点击强化 返回结果
        void Fun_14_43(INetData data)
        {
            SmeltStrenRingMsg_14_43 msg = new SmeltStrenRingMsg_14_43();
            msg.read(data.GetMemoryStream());
            // A nonzero code means the server rejected the request, and the model is left
            // untouched.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // isTrain is set before DataUpdate, so listeners reacting to STRAIN already see it
                // as true.
                Singleton<MarryRingMode>.Instance.isTrain = true;
                Singleton<MarryRingMode>.Instance.DataUpdate((int)MarryRingMode.STRAIN);
            }
        }

        /// <summary>
        /// 刷新属性返回
        /// </summary>
        /// <param name="data"></param>
        void Fun_14_44(INetData data)
        {
            SmeltRefeshRingAttrMsg_14_44 msg = new SmeltRefeshRingAttrMsg_14_44();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /// <summary>
        /// 提取属性返回
        /// </summary>
        /// <param name="data"></param>
        void Fun_14_45(INetData data)
        {
            SmeltDrawRingAttrMsg_14_45 msg = new SmeltDrawRingAttrMsg_14_45();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void sendStrength(uint id, byte isAutoBuy, byte repos = 0)
        {
            // The pack type comes from where the item is: an id in RoleMode's worn equipment list
            // is sent as EQUIP, anything else as MarryRing, and any repos the caller passed is
            // overwritten.
            if (Singleton<RoleMode>.Instance.equipList.Find(i => i.id == id) == null)
            {
                repos = (byte)PackType.MarryRing;
            }
            else { repos = (byte)PackType.EQUIP; }
            MemoryStream stream = Module_14.write_14_43(repos, id, isAutoBuy);
            AppNet.gameNet.send(stream);
        }

        public void sendRefresh()
        {
            // The refresh and draw requests carry no arguments; their replies arrive through
            // Fun_14_44 and Fun_14_45.
            MemoryStream stream = Module_14.write_14_44();
            AppNet.gameNet.send(stream);
        }

        public void sendDraw()
        {
            MemoryStream stream = Module_14.write_14_45();
            AppNet.gameNet.send(stream);
        }
        #endregion
    }
}
