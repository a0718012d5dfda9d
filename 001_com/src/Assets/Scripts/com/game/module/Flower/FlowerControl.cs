/*
 * Sends the flower requests and routes each flower reply into FlowerMode. NetListener binds every
 * reply id to the Fun_52_x handler with the same suffix. Each handler reads its message from the
 * data's memory stream and passes it to FlowerMode, and some of them also open a view or send
 * follow-up requests. Drop messages wait in FlowerMode.FlowerEffectList. CheckPlayFlowerDrop opens
 * FlowerDropView with the first of them, and FlowerDropView.CloseView calls it again, so queued
 * drops play one after another. Two fields carry state between calls: type links a gift request to
 * its reply, and eggCount holds the capped egg count.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.game.manager;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.Flower
{
    class FlowerControl : BaseControl<FlowerControl>
    {
        /// <summary>
        /// The request methods below send the paired messages through gameNet; only the ids bound
        /// here reach a handler.
        /// </summary>
        protected override void NetListener()
        {
            global::com.game.AppNet.main.addCMD(ConstProto._52_1, Fun_52_1);
            global::com.game.AppNet.main.addCMD(ConstProto._52_2, Fun_52_2);
            global::com.game.AppNet.main.addCMD(ConstProto._52_3, Fun_52_3);
            global::com.game.AppNet.main.addCMD(ConstProto._52_4, Fun_52_4);
            global::com.game.AppNet.main.addCMD(ConstProto._52_5, Fun_52_5);
            global::com.game.AppNet.main.addCMD(ConstProto._52_6, Fun_52_6);
            global::com.game.AppNet.main.addCMD(ConstProto._52_7, Fun_52_7);
            global::com.game.AppNet.main.addCMD(ConstProto._52_8, Fun_52_8);
            global::com.game.AppNet.main.addCMD(ConstProto._52_9, Fun_52_9);

            global::com.game.AppNet.main.addCMD(ConstProto._52_10, Fun_52_10);
            global::com.game.AppNet.main.addCMD(ConstProto._52_11, Fun_52_11);

            global::com.game.AppNet.main.addCMD(ConstProto._52_13, Fun_52_13);
            global::com.game.AppNet.main.addCMD(ConstProto._52_14, Fun_52_14);
        }

        /// <summary>
        /// Plays at most one queued drop per call. Nothing happens when the list is null or empty
        /// or a scene change is in progress. With checkViewOpen true, an open drop view blocks the
        /// call, so a new drop waits behind the current one. CloseView passes false to skip that
        /// check when it chains to the next drop. The first entry is removed before the view opens,
        /// so it is shown once.
        /// </summary>
        public void CheckPlayFlowerDrop(bool checkViewOpen = true)
        {
            if (Singleton<FlowerMode>.Instance.FlowerEffectList != null && Singleton<FlowerMode>.Instance.FlowerEffectList.Count > 0 && !Singleton<global::com.game.module.map.MapMode>.Instance.IsChangingScene)
            {
                if (checkViewOpen && Singleton<FlowerDropView>.Instance.IsOpened)
                {
                    return;
                }
                var data = Singleton<FlowerMode>.Instance.FlowerEffectList[0];
                if (data != null)
                {
                    Singleton<FlowerMode>.Instance.FlowerEffectList.Remove(data);
                    Singleton<FlowerDropView>.Instance.OpenView(data);
                }
            }
        }
        /// <summary>
        /// Closes any drop view and empties the list of drops still waiting to play.
        /// </summary>
        public void OnReConnect()
        {
            Singleton<FlowerDropView>.Instance.CloseView();
            Singleton<FlowerMode>.Instance.FlowerEffectList.Clear();
        }

        /// <summary>
        /// Plain pass-through: the reply is stored in FlowerMode with no error-code check, as in
        /// Fun_52_2, Fun_52_5, Fun_52_7, Fun_52_8 and Fun_52_11.
        /// </summary>
        void Fun_52_1(INetData data)
        {
            FlowerRecvCountMsg_52_1 resultdata = new FlowerRecvCountMsg_52_1();
            resultdata.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateMyFlower(resultdata);
        }
        void Fun_52_2(INetData data)
        {
            FlowerCharmMsg_52_2 resultdata = new FlowerCharmMsg_52_2();
            resultdata.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateMyCharm(resultdata);
        }

        /// <summary>
        /// 赠花
        /// </summary>
        /// <param name="roleId"></param>
        /// <param name="num"></param>
        /// <param name="words"></param>
        byte type = 0;
        /// <summary>
        /// Saves the gift type in the field before sending, so that Fun_52_3 can choose its success
        /// text. The field keeps only the value from the latest call.
        /// </summary>
        public void request3(ulong roleId, bool useGoods, byte type, uint num, string words)
        {
            var bytes = Module_52.write_52_3(roleId, useGoods, type, num, words);
            this.type = type;
            global::com.game.AppNet.gameNet.send(bytes);
        }
        void Fun_52_3(INetData data)
        {
            FlowerPresentMsg_52_3 resultdata = new FlowerPresentMsg_52_3();
            resultdata.read(data.GetMemoryStream());
            if (resultdata.code != 0)
            {
                ErrorCodeManager.ShowError(resultdata.code);
                return;
            }
            // Type 4 shows the FlowerControl_200 text; every other type shows FlowerControl_100.
            if (type == 4)
            {
                MessageManager.Show(LanguageManager.GetWord("FlowerControl_200"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("FlowerControl_100"), MessageManager.ShowType.NORMAL);
            }
            Singleton<FlowerMode>.Instance.FlowerPresentSuccsed();
            // If FlowerView has a game object, the record for its roleId is fetched again so it
            // includes the new gift. request8 then refreshes the server-wide history.
            if (Singleton<FlowerView>.Instance.gameObject != null)
            {
                Singleton<FlowerControl>.Instance.request4(Singleton<FlowerView>.Instance.roleId);
            }
            request8();
        }

        /// <summary>
        /// 查看某玩家被送花记录
        /// </summary>
        /// <param name="roleId"></param>
        public void request4(ulong roleId)
        {
            var bytes = Module_52.write_52_4(roleId);
            global::com.game.AppNet.gameNet.send(bytes);
        }
        void Fun_52_4(INetData data)
        {
            FlowerRoleFlowerInfoMsg_52_4 resultdata = new FlowerRoleFlowerInfoMsg_52_4();
            resultdata.read(data.GetMemoryStream());
            if (resultdata.code != 0)
            {
                ErrorCodeManager.ShowError(resultdata.code);
                return;
            }
            Singleton<FlowerMode>.Instance.UpdateTargetFlowerInfo(resultdata);
            // The view opens only when it has no game object or is inactive. A repeated request4
            // while the view is shown only updates the data.
            if(Singleton<FlowerView>.Instance.gameObject == null || !Singleton<FlowerView>.Instance.gameObject.activeSelf)
            {
                Singleton<FlowerView>.Instance.OpenView();
            }
        }
        void Fun_52_5(INetData data)
        {
            FlowerRecvMsgNumMsg_52_5 resultdata = new FlowerRecvMsgNumMsg_52_5();
            resultdata.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateUnReadFlowerMsgCount(resultdata);
        }

        /// <summary>
        /// 红点相关信息 礼物类型
        /// </summary>
        /// <param name="type"></param>
        public void request6(byte type)
        {
            var bytes = Module_52.write_52_6(type);
            global::com.game.AppNet.gameNet.send(bytes);
        }
        void Fun_52_6(INetData data)
        {
            FlowerReadMsg_52_6 resultdata = new FlowerReadMsg_52_6();
            resultdata.read(data.GetMemoryStream());
            if (resultdata.code != 0)
            {
                ErrorCodeManager.ShowError(resultdata.code);
                return;
            }
            Singleton<FlowerMode>.Instance.UpdateReceiveFlowerInfo(resultdata);
            // The alert view opens only after a zero code and the data update.
            Singleton<FlowerAlertView>.Instance.OpenView();
        }

        /// <summary>
        /// 请求获取自己送花历史
        /// </summary>
        public void request7()
        {
            var bytes = Module_52.write_52_7();
            global::com.game.AppNet.gameNet.send(bytes);
        }
        void Fun_52_7(INetData data)
        {
            FlowerSelfHistoryMsg_52_7 resultdata = new FlowerSelfHistoryMsg_52_7();
            resultdata.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateSelfHistory(resultdata);
        }

        /// <summary>
        /// 全服送花历史 
        /// </summary>
        public void request8()
        {
            var bytes = Module_52.write_52_8();
            global::com.game.AppNet.gameNet.send(bytes);
        }
        void Fun_52_8(INetData data)
        {
            FlowerGlobalHistoryMsg_52_8 resultdata = new FlowerGlobalHistoryMsg_52_8();
            resultdata.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateGlobalHistory(resultdata);
        }

        /// <summary>
        /// 鲜花掉落
        /// </summary>
        /// <param name="data"></param>
        void Fun_52_9(INetData data)
        {
            FlowerEffectMsg_52_9 resultdata = new FlowerEffectMsg_52_9();
            resultdata.read(data.GetMemoryStream());

            // A drop is ignored, not stored, when there is no map data for the player's current
            // map id.
            var map_data = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
            if (map_data == null)
            {
                return;
            }
            Singleton<FlowerMode>.Instance.UpdateFlowerEffectData(resultdata);
            // Tries to play at once. If a drop view is already open, CheckPlayFlowerDrop returns
            // and the new data waits for CloseView to chain to it.
            CheckPlayFlowerDrop();
        }
        /// <summary>
        /// 花掉落拣取
        /// </summary>
        /// <param name="goodsId"></param>
        public void request10(uint effectId,uint goodsId)
        {
            var bytes = Module_52.write_52_10(effectId, goodsId);
            global::com.game.AppNet.gameNet.send(bytes);
        }
        void Fun_52_10(INetData data)
        {
            FlowerCatchFlowerMsg_52_10 resultdata = new FlowerCatchFlowerMsg_52_10();
            resultdata.read(data.GetMemoryStream());
            // Unlike the other replies, a nonzero code here shows no error; it only skips
            // CatchFlowerSuccsed.
            if(resultdata.code != 0)
            {
                return;
            }

            Singleton<FlowerMode>.Instance.CatchFlowerSuccsed();
        }
        public void request11(byte type,byte page)
        {
            var bytes = Module_52.write_52_11(type,page);
            global::com.game.AppNet.gameNet.send(bytes);
        }
        void Fun_52_11(INetData data)
        {
            FlowerFlowerLogMsg_52_11 resultdata = new FlowerFlowerLogMsg_52_11();
            resultdata.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.GetFlowerLogList(resultdata);
        }


        void Fun_52_13(INetData data)
        {
            FlowerRecvLogUnreadMsg_52_13 resultdata = new FlowerRecvLogUnreadMsg_52_13();
            resultdata.read(data.GetMemoryStream());
            // Any nonzero state turns the log red dot on, and 0 turns it off.
            Singleton<FlowerMode>.Instance.isShowLogRed = resultdata.state == 0 ? false : true;
        }

        /// <summary>
        /// 鸡蛋雨
        /// </summary>
        private uint eggCount;
        void Fun_52_14(INetData data)
        {
            FlowerRecvEggMsg_52_14 resultdata = new FlowerRecvEggMsg_52_14();
            resultdata.read(data.GetMemoryStream());
            eggCount = resultdata.num;
            // Caps the effects at 25. Timers start at 0.2 s and step by 0.2 s, so 30 eggs give 25
            // effects at 0.2, 0.4 and so on up to 5.0 s.
            if (eggCount > 25)
            {
                eggCount = 25;
            }
            float time = 0f;
            for(int i=0;i< eggCount;i++)
            {
                vp_Timer.In(time += 0.2f, CreateEffect);
            }
        }
        public void CreateEffect()
        {
            // Integer Random.Range excludes its upper bound, so x and y each fall between -1.0 and
            // 0.9 in steps of 0.1 around the origin.
            float x = UnityEngine.Random.Range(-10, 10) * 0.1f;
            float y = UnityEngine.Random.Range(-10, 10) * 0.1f;
            global::com.game.module.effect.EffectMgr.Instance.CreateUIEffect("20079", new UnityEngine.Vector3(x, y, 0));
        }
    }

}
