/*
 * Network controller for the imprint feature. NetListener binds ten server command numbers to
 * handlers, and each handler decodes the matching Proto message and hands the result to
 * ImpressMode, which holds the state the imprint views read. The Get* methods build request
 * streams through Module_130 and send them on AppNet.gameNet. Each reply comes back later on its
 * own handler, not to the caller. Replies that carry a code treat 0 as success and pass any other
 * value to ErrorCodeManager.
 */
namespace com.game.module.FightAwake
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.Public.UICommon;
    using com.net;
    using com.net.interfaces;
    using PCustomDataType;
    using Proto;
    using System.Collections.Generic;
    using System.IO;

    public class ImpressControl : BaseControl<ImpressControl>
    {
        protected override void NetListener()
        {
            // Each command number goes to the handler with the same suffix, from 0x8201 for
            // Fun_130_1 up to 0x820a for Fun_130_10.
            AppNet.main.addCMD(0x8201, new NetMsgCallback(this.Fun_130_1));
            AppNet.main.addCMD(0x8202, new NetMsgCallback(this.Fun_130_2));
            AppNet.main.addCMD(0x8203, new NetMsgCallback(this.Fun_130_3));
            AppNet.main.addCMD(0x8204, new NetMsgCallback(this.Fun_130_4));
            AppNet.main.addCMD(0x8205, new NetMsgCallback(this.Fun_130_5));
            AppNet.main.addCMD(0x8206, new NetMsgCallback(this.Fun_130_6));
            AppNet.main.addCMD(0x8207, new NetMsgCallback(this.Fun_130_7));
            AppNet.main.addCMD(0x8208, new NetMsgCallback(this.Fun_130_8));
            AppNet.main.addCMD(0x8209, new NetMsgCallback(this.Fun_130_9));
            AppNet.main.addCMD(0x820a, new NetMsgCallback(this.Fun_130_10));
        }

        private void Fun_130_1(INetData data)
        {
            ImprintEssenceMsg_130_1 msg = new ImprintEssenceMsg_130_1();
            msg.read(data.GetMemoryStream());
            // Pushes the server's essence total into ImpressMode.
            Singleton<ImpressMode>.Instance.UpdateEssenceNum((int) msg.val);
        }

        private void Fun_130_10(INetData data)
        {
            ImprintOnListMsg_130_10 msg = new ImprintOnListMsg_130_10();
            msg.read(data.GetMemoryStream());
            // Each reply answers one GetImprintOn request, so GetImprintOnList produces one of
            // these per SysFightAwakeVo row.
            Singleton<ImpressMode>.Instance.UpdateFightIdList(msg.list);
        }

        private void Fun_130_2(INetData data)
        {
            ImprintChipMsg_130_2 msg = new ImprintChipMsg_130_2();
            msg.read(data.GetMemoryStream());
            // Pushes the server's chip total into ImpressMode.
            Singleton<ImpressMode>.Instance.UpdateChipNum((int) msg.val);
        }

        private void Fun_130_3(INetData data)
        {
            ImprintResolveMsg_130_3 msg = new ImprintResolveMsg_130_3();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // The model is updated before the success message is shown.
                Singleton<ImpressMode>.Instance.UpdateResolve(msg);
                MessageManager.Show(LanguageManager.GetWord("ImpressControl_100"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_130_4(INetData data)
        {
            ImprintUpgradeMsg_130_4 msg = new ImprintUpgradeMsg_130_4();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // Unlike resolve and exchange, a successful upgrade shows no message here.
                Singleton<ImpressMode>.Instance.UpdateUpGrade(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_130_5(INetData data)
        {
            ImprintExchangeMsg_130_5 msg = new ImprintExchangeMsg_130_5();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<ImpressMode>.Instance.UpdateExchange(msg);
                MessageManager.Show(LanguageManager.GetWord("ImpressControl_200"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_130_6(INetData data)
        {
            ImprintPutonMsg_130_6 msg = new ImprintPutonMsg_130_6();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ImpressControl_300"), MessageManager.ShowType.NORMAL);
                // The server's imprint list replaces the current fighting spirit's list before
                // DataUpdate(1) fires, so listeners read the new list.
                Singleton<ImpressMode>.Instance.CurPFightSpirit.list = msg.imprint;
                Singleton<ImpressMode>.Instance.GetShowHHHD();
                Singleton<ImpressMode>.Instance.DataUpdate(1);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_130_7(INetData data)
        {
            new ImprintTakeoffMsg_130_7().read(data.GetMemoryStream());
        }

        private void Fun_130_8(INetData data)
        {
            ImprintActivityMsg_130_8 msg = new ImprintActivityMsg_130_8();
            msg.read(data.GetMemoryStream());
            // No code check: the activity reply always goes to the model.
            Singleton<ImpressMode>.Instance.UpdateImpressFindList(msg);
        }

        private void Fun_130_9(INetData data)
        {
            ImprintDrawMsg_130_9 msg = new ImprintDrawMsg_130_9();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<ImpressMode>.Instance.updateImprssInfo(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void GetImprintActivity()
        {
            // Takes no arguments; the reply arrives in Fun_130_8.
            MemoryStream stream = Module_130.write_130_8();
            AppNet.gameNet.send(stream);
        }

        public void GetImprintDraw(uint id, uint type)
        {
            // The reply arrives in Fun_130_9, which updates the model only on code 0.
            MemoryStream stream = Module_130.write_130_9(id, type);
            AppNet.gameNet.send(stream);
        }

        public void GetImprintExchange(uint goodsId)
        {
            MemoryStream stream = Module_130.write_130_5(goodsId);
            AppNet.gameNet.send(stream);
        }

        public void GetImprintOn(byte fslvl)
        {
            MemoryStream stream = Module_130.write_130_10(fslvl);
            AppNet.gameNet.send(stream);
        }

        public void GetImprintOnList()
        {
            // Sends one 130_10 request per SysFightAwakeVo row. The byte cast keeps only the low 8
            // bits, so an id goes out unchanged only if it is below 256.
            using (List<SysFightAwakeVo>.Enumerator enumerator = BaseDataMgr.instance.GetDataListByType<SysFightAwakeVo>().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    this.GetImprintOn((byte) enumerator.Current.id);
                }
            }
        }

        public void GetImprintPuton(uint fsid, byte pos, uint id)
        {
            // ImpressBagItem calls this with the fighting-spirit level, the slot and the goods
            // instance id. The reply goes to Fun_130_6.
            MemoryStream stream = Module_130.write_130_6(fsid, pos, id);
            AppNet.gameNet.send(stream);
        }

        public void GetImprintResolve(List<uint> list)
        {
            // Resolves the whole list of goods ids in one request. On success Fun_130_3 updates
            // the model and shows a message.
            MemoryStream stream = Module_130.write_130_3(list);
            AppNet.gameNet.send(stream);
        }

        public void GetImprintTakeoff(uint fsid, byte pos)
        {
            // The reply arrives in Fun_130_7.
            MemoryStream stream = Module_130.write_130_7(fsid, pos);
            AppNet.gameNet.send(stream);
        }

        public void GetImprintUpgrade(uint fsid, byte pos)
        {
            // The reply arrives in Fun_130_4, which passes it to ImpressMode.UpdateUpGrade on code
            // 0.
            MemoryStream stream = Module_130.write_130_4(fsid, pos);
            AppNet.gameNet.send(stream);
        }
    }
}
