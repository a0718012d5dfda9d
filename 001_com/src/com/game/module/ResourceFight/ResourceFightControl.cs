/*
 *==============================================================================
 *FileName :   ResourceFightControl.cs
 *Description: 资源争夺控制类
 *==============================================================================
*/

namespace com.game.module.ResourceFight
{
    using com.game.module.test;
    using com.net.interfaces;
    using com.net.connection;
    using com.net;
    using com.game;
    using com.game.manager;
    using Proto;
    using com.game.vo;
    using System.IO;

    using UnityEngine;
    using com.game.Public.Message;
    using Com.Game.Module.Waiting;

    /// <summary>
    /// Registers reply handlers for the resource-fight messages. Each handler reads the stream into
    /// its message type, then either hands it to ResourceFightMode or opens a view. The internal
    /// and public methods build and send the matching requests, several of them behind a waiting
    /// view that the reply handler closes.
    /// </summary>
    class ResourceFightControl : BaseControl<ResourceFightControl>
    {

        /// <summary>
        /// Binds each message id to its handler. No handler is bound here for the 80_3 message that
        /// DrawOver sends.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(WebSocketID.RESOURCE_ROB_INFO_80_1, Fun_80_1);

            AppNet.main.addCMD(WebSocketID.RESOURCE_ROB_DRAW_80_2, Fun_80_2);

            AppNet.main.addCMD(WebSocketID.RESOURCE_ROB_ITEM_STATE_80_4, Fun_80_4);

            AppNet.main.addCMD(WebSocketID.RESOURCE_ROB_MAP_80_5, Fun_80_5);
            AppNet.main.addCMD(WebSocketID.RESOURCE_ROB_CRYSTAL_COUNT_80_6, Fun_80_6);
            AppNet.main.addCMD(WebSocketID.RESOURCE_ROB_CRYSTAL_DOUBLE_80_7, Fun_80_7);

            AppNet.main.addCMD(WebSocketID.RESOURCE_ROB_TREASURE_START_80_10, Fun_80_10);
            AppNet.main.addCMD(WebSocketID.RESOURCE_ROB_TREASURE_STOP_80_11, Fun_80_11);
            AppNet.main.addCMD(WebSocketID.RESOURCE_ROB_TREASURE_ACTIVITY_80_12, Fun_80_12);
            AppNet.main.addCMD(WebSocketID.RESOURCE_ROB_TREASURE_ACTIVITY_COUNT_80_13, Fun_80_13);

        }


        /// <summary>
        /// Answer to GetSkyDropItemTimes: passes the remaining counts to the mode.
        /// </summary>
        void Fun_80_13(INetData receiveData)
        {
            ResourceRobTreasureActivityCountMsg_80_13 msg = new ResourceRobTreasureActivityCountMsg_80_13();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ResourceFightMode>.Instance.UpdateSkyDropItemTimes(msg);
        }

        private void Fun_80_12(INetData receiveData)
        {
            ResourceRobTreasureActivityMsg_80_12 msg = new ResourceRobTreasureActivityMsg_80_12();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ResourceFightMode>.Instance.UpdateSkyDropItem(msg);
        }

        /// <summary>
        /// 增产水晶次数
        /// </summary>
        /// <param name="receiveData"></param>
        void Fun_80_6(INetData receiveData)
        {
            ResourceRobCrystalCountMsg_80_6 msg = new ResourceRobCrystalCountMsg_80_6();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ResourceFightMode>.Instance.OnCrystal(msg);
        }

        /// <summary>
        /// 激活状态
        /// </summary>
        /// <param name="receiveData"></param>
        void Fun_80_7(INetData receiveData)
        {
            ResourceRobCrystalDoubleMsg_80_7 msg = new ResourceRobCrystalDoubleMsg_80_7();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ResourceFightMode>.Instance.OnCrystalOpen(msg);
        }

        /// <summary>
        /// Answers GetTreasureRobInfo. It closes the waiting view that the request opened, then
        /// opens TreasureRobView for panel 174 on the map id from the server.
        /// </summary>
        void Fun_80_5(INetData receiveData)
        {
            Singleton<WaitingView>.Instance.CloseView();
            ResourceRobMapInfoMsg_80_5 msg = new ResourceRobMapInfoMsg_80_5();
            msg.read(receiveData.GetMemoryStream());
            Singleton<TreasureRobView>.Instance.OpenView(174u, msg.mapid);
        }

        void Fun_80_4(INetData receiveData)
        {
            ResourceRobItemStateMsg_80_4 msg = new ResourceRobItemStateMsg_80_4();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ResourceFightMode>.Instance.OnResourceRobItemState(msg);
        }

        /// <summary>
        /// Start and stop of treasure robbing each go straight to the mode.
        /// </summary>
        void Fun_80_10(INetData receiveData)
        {
            ResourceRobStartMsg_80_10 msg = new ResourceRobStartMsg_80_10();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ResourceFightMode>.Instance.OnResourceRobStart(msg);
        }

        void Fun_80_11(INetData receiveData)
        {
            ResourceRobStopMsg_80_11 msg = new ResourceRobStopMsg_80_11();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ResourceFightMode>.Instance.OnResourceRobStop(msg);
        }

        void Fun_80_1(INetData receiveData)
        {

            // Closes the waiting view opened by GetInfo. Data is stored before the view opens so
            // it renders current values. Later pushes only refresh the data, since an open view is
            // left as is.
            Singleton<WaitingView>.Instance.CloseView();
            ResourceRobInfoMsg_80_1 msg = new ResourceRobInfoMsg_80_1();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ResourceFightMode>.Instance.UpdateInfo(msg.list);

            if (!Singleton<ResourceFightView>.Instance.IsOpened)
            {
                Singleton<ResourceFightView>.Instance.OpenView();
            }
        }

        void Fun_80_2(INetData receiveData)
        {
            Singleton<WaitingView>.Instance.CloseView();
            ResourceRobDrawMsg_80_2 msg = new ResourceRobDrawMsg_80_2();
            msg.read(receiveData.GetMemoryStream());
            // Code 0 means success and passes the reward and count on. Any other code is shown as
            // an error, and drawType keeps the value Draw set.
            if (msg.code == 0)
            {
                Singleton<ResourceFightMode>.Instance.UpdateDraw(msg.reward, msg.count);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        internal void GetInfo()
        {
            // The waiting view stays up until Fun_80_1 closes it.
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = Module_80.write_80_1();
            AppNet.gameNet.send(stream);
        }



        internal void GetTreasureRobInfo()
        {
            // When treasure robbing is open, the map id comes from the server, and Fun_80_5 opens
            // the view. Otherwise the view opens at once with map 0, with no request.
            if (Singleton<ResourceFightMode>.Instance.IsTreasureRobOpen)
            {
                Singleton<WaitingView>.Instance.OpenView();
                MemoryStream stream = Module_80.write_80_5(Singleton<ResourceFightMode>.Instance.TreasureRobID);
                AppNet.gameNet.send(stream);
            }
            else
            {
                Singleton<TreasureRobView>.Instance.OpenView(174u, 0);
            }
        }

        internal void Draw(byte id, ResourceFightMode.DrawType type)
        {
            Singleton<WaitingView>.Instance.OpenView();
            // The draw type is stored before sending so that it is already set when the reply
            // reaches UpdateDraw.
            Singleton<ResourceFightMode>.Instance.drawType = type;
            MemoryStream stream = Module_80.write_80_2(id, (byte)type);
            AppNet.gameNet.send(stream);
        }

        public void DrawOver()
        {
            // Sent with no waiting view.
            MemoryStream stream = Module_80.write_80_3();
            AppNet.gameNet.send(stream);
        }

        public void GetSkyDropItemTimes()
        {
            // The reply arrives in Fun_80_13.
            MemoryStream stream = Module_80.write_80_13();
            AppNet.gameNet.send(stream);
        }
    }
}
