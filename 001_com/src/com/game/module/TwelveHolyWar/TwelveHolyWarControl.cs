/*
 * Connects the 129 message group to TwelveHolyWarMode. NetListener registers one handler per
 * server command, and each Request method builds its packet with Module_129 and sends it on the
 * game connection. Each Fun_129_x handler parses its reply from the data's memory stream and
 * passes it to the mode, which raises the update events that views listen to. Requests and replies
 * are not paired here, so a reply reaches the mode whenever the server sends it. Only the draw
 * reply checks a result code before the mode is updated.
 */
using com.game.manager;
using com.game.module.test;
using com.net.interfaces;
using Com.Game.Module.Role;
using Proto;
using UnityEngine;
using UnityEngine.SceneManagement;
using XLua;

namespace com.game.module.TwelveHolyWar
{
    /// <summary>
    /// 十二圣战
    /// </summary>
    public class TwelveHolyWarControl : BaseControl<TwelveHolyWarControl>
    {
        protected override void NetListener()
        {
            // Each command id is cast to ushort before uint, so only its low 16 bits form the key
            // the handler is registered under.
            AppNet.main.addCMD((uint)(ushort)CommandID.SC_LEAVETWELVEHOLYWAR_TIP_129_1, Fun_129_1);
            AppNet.main.addCMD((uint)(ushort)CommandID.SC_ENTERTWELVEHOLYWAR_INFO_129_2, Fun_129_2);
            AppNet.main.addCMD((uint)(ushort)CommandID.SC_ENTERTWELVEHOLYWAR_RANKLIST_129_3, Fun_129_3);
            AppNet.main.addCMD((uint)(ushort)CommandID.SC_STRATEGYANKANCARD_TIP_129_4, Fun_129_4);
            AppNet.main.addCMD((uint)(ushort)CommandID.SC_STRATEGYANKANCARD_RESULT_129_5, Fun_129_5);
            AppNet.main.addCMD((uint)(ushort)CommandID.SC_HOLYWARINFOMSG_129_6, Fun_129_6);
        }


        /// <summary>
        /// 1.1离开十二圣战界面的类型
        /// </summary>
        public void RequestHolyWarStateMsg()
        {
            var stream = Module_129.write_129_1();
            AppNet.gameNet.send(stream);
        }

        void Fun_129_1(INetData data)
        {
            HolyWarStateMsg_129_1 msg = new HolyWarStateMsg_129_1();
            msg.read(data.GetMemoryStream());
            // Only the time field is forwarded, and the mode adds it to the current server
            // timestamp to store an absolute end time.
            Singleton<TwelveHolyWarMode>.Instance.UpdateHolyWarStateMsg(msg.time);
        }

        /// <summary>
        /// 2.1进入十二圣战界面的时间
        /// </summary>
        public void RequestHolyWarInfoMsg()
        {
            var stream = Module_129.write_129_2();
            AppNet.gameNet.send(stream);
        }

        void Fun_129_2(INetData data)
        {
            HolyWarInfoMsg_129_2 msg = new HolyWarInfoMsg_129_2();
            msg.read(data.GetMemoryStream());
            // The parsed message replaces the mode's stored HolyWarInfoMsg as a whole, and
            // ShowTips reads its draw count from there.
            Singleton<TwelveHolyWarMode>.Instance.UpdateHolyWarInfoMsg(msg);
        }

        /// <summary>
        /// 3.1排行榜
        /// </summary>
        public void RequestHolyWarRankMsg(byte page)
        {
            // The page byte goes unchanged into the encoder, and the reply comes back through
            // Fun_129_3 as a code 3 event.
            var stream = Module_129.write_129_3(page);
            AppNet.gameNet.send(stream);
        }

        void Fun_129_3(INetData data)
        {
            HolyWarRankMsg_129_3 msg = new HolyWarRankMsg_129_3();
            msg.read(data.GetMemoryStream());
            Singleton<TwelveHolyWarMode>.Instance.UpdateHolyWarRankMsg(msg);
        }

        /// <summary>
        /// 1.4翻卡信息
        /// </summary>
        public void RequestHolyWarDrawInfoMsg()
        {
            var stream = Module_129.write_129_4();
            AppNet.gameNet.send(stream);
        }

        void Fun_129_4(INetData data)
        {
            HolyWarDrawInfoMsg_129_4 msg = new HolyWarDrawInfoMsg_129_4();
            msg.read(data.GetMemoryStream());
            Singleton<TwelveHolyWarMode>.Instance.UpdateHolyWarDrawInfoMsg(msg);
        }

        /// <summary>
        /// 1.5翻卡
        /// </summary>
        public void RequestHolyWarDrawMsg(byte pos)
        {
            var stream = Module_129.write_129_5(pos);
            AppNet.gameNet.send(stream);
        }

        void Fun_129_5(INetData data)
        {
            HolyWarDrawMsg_129_5 msg = new HolyWarDrawMsg_129_5();
            msg.read(data.GetMemoryStream());
            // A nonzero code shows the matching error and returns, so neither the stored draw
            // count nor the card list is updated when a draw fails.
            if (msg.code != 0)
            {
                Public.Message.ErrorCodeManager.ShowError((int)msg.code);
                return;
            }
            // The overload chosen for the 129_5 type copies drawCount into the stored info message
            // before raising code 5 with the card list.
            Singleton<TwelveHolyWarMode>.Instance.UpdateHolyWarDrawInfoMsg(msg);
        }

        /// <summary>
        /// 6.6信息发送
        /// </summary>
        public void RequestHolyWarSceneInfoMsg()
        {
            var stream = Module_129.write_129_6();
            AppNet.gameNet.send(stream);
        }

        void Fun_129_6(INetData data)
        {
            HolyWarSceneInfoMsg_129_6 msg = new HolyWarSceneInfoMsg_129_6();
            msg.read(data.GetMemoryStream());
            // The mode raises this as code 6, which is the update TwelveHolyWarBattleView handles
            // to refresh score, pass count and time.
            Singleton<TwelveHolyWarMode>.Instance.UpdateHolyWarSceneInfoMsg(msg);
        }
    }
}
