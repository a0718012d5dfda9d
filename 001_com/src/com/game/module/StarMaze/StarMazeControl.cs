/*
 * Binds the star maze replies and pushes to handlers and sends the matching requests, keeping
 * shared activity state in the StarMazeMode singleton. Each request method builds its packet with
 * Module_74 and sends it; the exchange, exchange list, refresh and info requests also open
 * WaitingView, and their handlers close it before parsing, so error replies close it too. Handlers
 * read the reply, show ErrorCodeManager errors on a non-zero code, and otherwise write fields such
 * as Pos, CanEnter, ShowTips, TodayPass and exchangeGoodsList or raise DataUpdate(1001). Fun_74_6
 * sets CanEnter, which ReqStarMazeEnterPortal checks before sending.
 */
using System;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.u3d.bases.display.effect;
using Com.Game.Module.Waiting;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Role;

using Proto;
namespace com.game.module.StarMaze
{
    public class StarMazeControl : BaseControl<StarMazeControl>
    {
       /// <summary>
       /// Each command id is paired with the handler in the same order, 18945u with Fun_74_1
       /// through 18955u with Fun_74_11; pairing an id with the wrong handler would make it parse
       /// the wrong message class.
       /// </summary>
       protected override void NetListener()
       {
            AppNet.main.addCMD(18945u, Fun_74_1);
            AppNet.main.addCMD(18946u, Fun_74_2);
            AppNet.main.addCMD(18947u, Fun_74_3);
            AppNet.main.addCMD(18948u, Fun_74_4);
            AppNet.main.addCMD(18949u, Fun_74_5);
            AppNet.main.addCMD(18950u, Fun_74_6);
            AppNet.main.addCMD(18951u, Fun_74_7);
            AppNet.main.addCMD(18952u, Fun_74_8);
            AppNet.main.addCMD(18953u, Fun_74_9);
            AppNet.main.addCMD(18954u, Fun_74_10);
            AppNet.main.addCMD(18955u, Fun_74_11);
        }

        private void Fun_74_11(com.net.interfaces.INetData data)
        {
            StarMazeRightPosMsg_74_11 msg = new StarMazeRightPosMsg_74_11();
            msg.read(data.GetMemoryStream());
            // The position is stored first; a value of 0 leaves every map point in place.
            Singleton<StarMazeMode>.Instance.Pos = msg.pos;
            //如果不是空时，将其他Npc隐藏掉
            if (msg.pos > 0)
            {
                // Walks the current map's transfers and disposes the displays of type 4 points
                // whose sub_type differs from Pos, e.g. with Pos 3 and type 4 points of sub_type
                // 1, 2 and 3, only the sub_type 3 point stays. Transfers without a config entry or
                // without a display are skipped.
                foreach (Assets.Scripts.com.game.utils.Tile.MapTransferVo current in MapParser.Instance.mapDataVo.transfers)
                {
                    var vo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)current.id);
                    if (vo != null && vo.type == 4 && vo.sub_type != Singleton<StarMazeMode>.Instance.Pos)
                    {
                        MapPointDisplay display = AppMap.Instance.GetMapPoint(current.id.ToString());
                        if (display != null)
                            display.Dispose();
                    }
                }
            }
        }


        /// <summary>
        /// 进入副本界面
        /// </summary>
        public void ReqStarMazeEnter()
        {
            System.IO.MemoryStream stream = Module_74.write_74_1();
            AppNet.gameNet.send(stream);
        }

        private void Fun_74_1(com.net.interfaces.INetData data)
        {
            StarMazeEnterMsg_74_1 msg = new StarMazeEnterMsg_74_1();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
      
            // On success the last maze map id is reset to 0 before StarMaze() runs; a non-zero
            // code returns earlier and leaves both untouched.
            Singleton<StarMazeMode>.Instance.lastStarMazeMapID = 0;
            Singleton<StarMazeMode>.Instance.StarMaze();   
        }


        /// <summary>
        /// 请求传送位置
        /// </summary>
        /// <param name="pos"></param>
        public void ReqStarMazeEnterPortal(int pos)
        {
            // Does nothing until Fun_74_6 has set CanEnter. The position is cast to a byte, so
            // values above 255 keep only the low byte, e.g. 257 is sent as 1.
            if (!Singleton<StarMazeMode>.Instance.CanEnter) return;
            System.IO.MemoryStream stream = Module_74.write_74_2((byte)pos);
            AppNet.gameNet.send(stream);
            
            // StarMaze() runs right after sending, without waiting for Fun_74_2, which only shows
            // an error code when the reply has one.
            Singleton<StarMazeMode>.Instance.StarMaze();
        }
        
        private void Fun_74_2(com.net.interfaces.INetData data)
        {
            StarMazeEnterPortalMsg_74_2 msg = new StarMazeEnterPortalMsg_74_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }


        /// <summary>
        ///  兑换请求
        /// </summary>
        public void ReqExchange()
        {
            System.IO.MemoryStream stream = Module_74.write_74_3();
            AppNet.gameNet.send(stream);
            Singleton<WaitingView>.Instance.OpenView();
        }

        private void Fun_74_3(com.net.interfaces.INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            StarMazeExchangeMsg_74_3 msg = new StarMazeExchangeMsg_74_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            //奖励
            for (int i = 0; i < msg.reward.Count; i++)
            {
                // Each reward entry is queued with its id, count and bind flag; addComplete is
                // called once after the loop, when every entry is queued.
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.reward[i].id, msg.reward[i].count,
                 msg.reward[i].bind, 0);
            }
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
        }


        /// <summary>
        ///  请求兑换列表
        /// </summary>
        public void ReqExchangeList()
        {
            System.IO.MemoryStream stream = Module_74.write_74_4();
            AppNet.gameNet.send(stream);
            Singleton<WaitingView>.Instance.OpenView();
        }

        private void Fun_74_4(com.net.interfaces.INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            StarMazeExchangeInfoMsg_74_4 msg = new StarMazeExchangeInfoMsg_74_4();
            msg.read(data.GetMemoryStream());
            // The list is stored without a code check and followed by DataUpdate(1001), the same
            // code Fun_74_5 raises after a successful refresh.
            Singleton<StarMazeMode>.Instance.exchangeGoodsList = msg.info;
            Singleton<StarMazeMode>.Instance.DataUpdate(1001);

        }


        /// <summary>
        /// 展示刷新
        /// </summary>
        public void ReqRefreshExchange()
        {
            System.IO.MemoryStream stream = Module_74.write_74_5();
            AppNet.gameNet.send(stream);
            Singleton<WaitingView>.Instance.OpenView();
        }

        private void Fun_74_5(com.net.interfaces.INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            StarMazeRefreshExchangeMsg_74_5 msg = new StarMazeRefreshExchangeMsg_74_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<StarMazeMode>.Instance.exchangeGoodsList = msg.info;
            Singleton<StarMazeMode>.Instance.DataUpdate(1001);
        }


        /// <summary>
        /// 是否挑战成功，主要是通过该条协议更新Npc显示
        /// </summary>
        /// <param name="data"></param>
        private void Fun_74_6(com.net.interfaces.INetData data)
        {
            StarMazeIsPassMsg_74_6 msg = new StarMazeIsPassMsg_74_6();
            msg.read(data.GetMemoryStream());
     
            // A non-zero info rebuilds the map points of the current map and allows portal entry;
            // zero only sets CanEnter false, blocking ReqStarMazeEnterPortal.
            if (msg.info != 0)
            {
                Singleton<com.game.module.map.MapControl>.Instance.CreateMapPoint(MapParser.Instance.MapId);
                Singleton<StarMazeMode>.Instance.CanEnter = true;

            }
            else
            {
               
                Singleton<StarMazeMode>.Instance.CanEnter = false;

            }
        }

        private void Fun_74_7(com.net.interfaces.INetData data)
        {
            StarMazeIsInActivityMsg_74_7 msg = new StarMazeIsInActivityMsg_74_7();
            msg.read(data.GetMemoryStream());


            // ShowTips is true only when opening check 158 passes and info is non-zero; the
            // activity hint view below opens on non-zero info whatever the check returns.
            if (OpenLevelLimitManager.CheckOpenState(158, false))
            {
                Singleton<StarMazeMode>.Instance.ShowTips = msg.info != 0 ? true : false;
            }
            else
            {
                Singleton<StarMazeMode>.Instance.ShowTips = false;
            }

            if (msg.info != 0)
            {
                Singleton<Experience.ExperienceMode>.Instance.OpenActivityOpenHintView(158);
            }
        }

        /// <summary>
        /// 请求信息
        /// </summary>
        public void GetMazeInfo()
        {
            System.IO.MemoryStream stream = Module_74.write_74_8();
            AppNet.gameNet.send(stream);
            Singleton<WaitingView>.Instance.OpenView();
        }
        
        private void Fun_74_8(com.net.interfaces.INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            StarMazeActivityInfoMsg_74_8 msg = new StarMazeActivityInfoMsg_74_8();
            msg.read(data.GetMemoryStream());
            // The parsed StarMazeActivityInfoMsg_74_8 goes to StarMazeMode; StarMazeActivityView
            // reads the same message type when it gets update code 1002.
            Singleton<StarMazeMode>.Instance.OnUpdateMazeInfo(msg);
        }

        private void Fun_74_9(com.net.interfaces.INetData data)
        {
            StarMazeTodayPassMsg_74_9 msg = new StarMazeTodayPassMsg_74_9();
            msg.read(data.GetMemoryStream());
            // Any non-zero state counts as passed today.
            Singleton<StarMazeMode>.Instance.TodayPass = !(msg.state == 0);
        }



        /// <summary>
        /// 请求扫荡
        /// </summary>
        public void RequestSaoDang()
        {
            // The count of goods 100021u in the bag sets how many runs to request; with none, a
            // message is shown and nothing is sent.
            var times = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100021u);
            if ( times <= 0)
            {
                Public.Message.MessageManager.Show(LanguageManager.GetWord("StarMazeControl_100"), Public.Message.MessageManager.ShowType.NORMAL);
                return;
            }

            // The count is capped at 255 to fit the byte field, e.g. 300 becomes 255 while 12
            // stays 12.
            times = Math.Min(255, times);
            RequestSaoDang((byte)times);
        }

        /// <summary>
        /// Sends the given count as it is, with no bag check.
        /// </summary>
        public void RequestSaoDang(byte times)
        {
            System.IO.MemoryStream stream = Module_74.write_74_10(times);
            AppNet.gameNet.send(stream);
        }


        private void Fun_74_10(com.net.interfaces.INetData data)
        {
            StarMazeMopUpMsg_74_10 msg = new StarMazeMopUpMsg_74_10();
            msg.read(data.GetMemoryStream());
            // Only errors are acted on; a zero code changes no state here.
            if (msg.code != 0)
            {
                Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }
    }

}
