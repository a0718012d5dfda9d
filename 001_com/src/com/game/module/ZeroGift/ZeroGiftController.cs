/*
 * Handles the network side of the zero gift feature. It registers handlers for messages 29_104 to
 * 29_110, sends the matching requests, and passes parsed replies into ZeroGiftMode. The 29_104
 * reply starts the chain by requesting the gift info and the return info of three gift ids. Buying
 * a gift (29_107) leads to a claim request (29_108), and a successful claim refreshes that gift's
 * return info through 29_106. Claiming a day's return (29_109) and the recharge gift notice
 * (29_110) both end in the shared new-goods popup. Nonzero reply codes are shown through
 * ErrorCodeManager, except 501 on the claim reply.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using com.game.Public.Message;
using com.game;
using PCustomDataType;
using Com.Game.Module.CommonNewItemsAlert;

namespace Com.Game.Module.ZeroGift
{
    public class ZeroGiftController : BaseControl<ZeroGiftController>
    {
        override protected void NetListener()
        {
            // Each message id is bound to one handler, and each handler parses the reply by
            // reading a fresh message object from the received stream.
            AppNet.main.addCMD((uint)gameStatus.GiftZeroIconMsg_29_104, Fun_29_104);
            AppNet.main.addCMD((uint)gameStatus.GiftZeroInfoMsg_29_105, Fun_29_105);
            AppNet.main.addCMD((uint)gameStatus.GiftZeroRewardInfoMsg_29_106, Fun_29_106);
            AppNet.main.addCMD((uint)gameStatus.GiftZeroBuyMsg_29_107, Fun_29_107);
            AppNet.main.addCMD((uint)gameStatus.GiftZeroGetActiveRewardMsg_29_108, Fun_29_108);
            AppNet.main.addCMD((uint)gameStatus.GiftZeroGetReturnRewardMsg_29_109, Fun_29_109);
            AppNet.main.addCMD((uint)gameStatus.GiftRechargeBuyInfoMsg_29_110, Fun_29_110);
        }
        /// <summary>
        /// 发送 查询礼包信息
        /// </summary>
        public void GetGiftZeroInfoMsg()
        {
            // Each request writes its message into a stream and sends it over gameNet at once; the
            // replies come back through the handlers registered in NetListener.
            System.IO.MemoryStream send = Module_29.write_29_105();
            AppNet.gameNet.send(send);
        }

        public void GetGiftZeroRewardInfoMsg(ushort id)
        {
            System.IO.MemoryStream send = Module_29.write_29_106(id);
            AppNet.gameNet.send(send);
        }

        public void GetGiftZeroBuyMsg(ushort id)
        {
            System.IO.MemoryStream send = Module_29.write_29_107(id);
            AppNet.gameNet.send(send);
        }

        public void GetGiftZeroGetActiveRewardMsg(ushort id)
        {
            System.IO.MemoryStream send = Module_29.write_29_108(id);
            AppNet.gameNet.send(send);
        }

        public void GetGiftZeroGetReturnRewardMsg(ushort id,ushort day)
        {
            System.IO.MemoryStream send = Module_29.write_29_109(id,day);
            AppNet.gameNet.send(send);
        }

        /// <summary>
        /// 1.初始化主界面图标显示
        /// </summary>
        private void Fun_29_104(INetData receiveData)
        {
            GiftZeroIconMsg_29_104 msg = new GiftZeroIconMsg_29_104();
            msg.read(receiveData.GetMemoryStream());
            // isShow is stored first; UpdateShowIcon may overwrite it later, once all three return
            // lists have arrived.
            Singleton<ZeroGiftMode>.Instance.isShow = msg.isShow;

            GetGiftZeroInfoMsg();
            // Three gift ids are queried, and Fun_29_106 acts once returnInfoDic holds three
            // entries.
            Singleton<ZeroGiftController>.Instance.GetGiftZeroRewardInfoMsg(20001);
            Singleton<ZeroGiftController>.Instance.GetGiftZeroRewardInfoMsg(20002);
            Singleton<ZeroGiftController>.Instance.GetGiftZeroRewardInfoMsg(10001);



        }
        /// <summary>
        /// 2.初始化界面数据
        /// </summary>
        private void Fun_29_105(INetData receiveData)
        {
            GiftZeroInfoMsg_29_105 msg = new GiftZeroInfoMsg_29_105();
            msg.read(receiveData.GetMemoryStream());
            // Only a zero code updates the mode; any other code is shown as an error and the
            // stored gift info is kept.
            if (msg.code == 0)
            {
                Singleton<ZeroGiftMode>.Instance.UpdateGiftInfo(msg);
            }
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }
        /// <summary>
        /// 3.返还信息发送
        /// </summary>
        private void Fun_29_106(INetData receiveData)
        {
            GiftZeroRewardInfoMsg_29_106 msg = new GiftZeroRewardInfoMsg_29_106();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // Removing the old entry first lets a repeated reply for the same id replace its
                // list, because Dictionary.Add throws on a duplicate key.
                if(Singleton<ZeroGiftMode>.Instance.returnInfoDic.ContainsKey(msg.id))
                {
                    Singleton<ZeroGiftMode>.Instance.returnInfoDic.Remove(msg.id);
                    
                }
                Singleton<ZeroGiftMode>.Instance.returnInfoDic.Add(msg.id, msg.returnInfo);
                // The count reaches 3 when the third distinct id replies; later replies for a
                // known id keep it at 3, so UpdateShowIcon runs again on each of them.
                if(Singleton<ZeroGiftMode>.Instance.returnInfoDic.Count == 3)
                {
                    Singleton<ZeroGiftMode>.Instance.firstOpen = false;
                    Singleton<ZeroGiftMode>.Instance.UpdateShowIcon();
                }
                // UpdateGiftReturnInfo sets returnInfo to this reply's list, so returnInfo holds
                // the list of whichever id replied most recently.
                Singleton<ZeroGiftMode>.Instance.UpdateGiftReturnInfo(msg);
            }
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        private void Fun_29_107(INetData receiveData)
        {
            GiftZeroBuyMsg_29_107 msg = new GiftZeroBuyMsg_29_107();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // A successful buy is followed at once by a claim request for the same gift id,
                // which Fun_29_108 answers.
                GetGiftZeroGetActiveRewardMsg(msg.id);
            }
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }
        /// <summary>
        /// 立刻领取特惠礼包的返回
        /// </summary>
        private void Fun_29_108(INetData receiveData)
        {
            GiftZeroGetActiveRewardMsg_29_108 msg = new GiftZeroGetActiveRewardMsg_29_108();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // On success the gift is marked state 2 and its goods go to the popup. Its return
                // list is then requested again, so the dictionary and the icon state refresh.
                Singleton<ZeroGiftMode>.Instance.giftInfo.Find(o => o.id == msg.id).state = 2;
                Singleton<ZeroGiftMode>.Instance.updateActiveRewardInfo(msg.id, true);
                Singleton<ZeroGiftController>.Instance.GetGiftZeroRewardInfoMsg(msg.id);
                
            }
            else if (msg.code == 501)
            {
                // Code 501 also marks the gift state 2 and shows a message, but it passes false,
                // so no goods are added to the popup.
                Singleton<ZeroGiftMode>.Instance.giftInfo.Find(o => o.id == msg.id).state = 2;
                MessageManager.Show(LanguageManager.GetWord("ZeroGiftController_100"), MessageManager.ShowType.NORMAL);
                Singleton<ZeroGiftMode>.Instance.updateActiveRewardInfo(msg.id, false);
                
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }
        /// <summary>
        /// 领取返还奖励返回
        /// </summary>
        private void Fun_29_109(INetData receiveData)
        {
            GiftZeroGetReturnRewardMsg_29_109 msg = new GiftZeroGetReturnRewardMsg_29_109();
            msg.read(receiveData.GetMemoryStream());
            // The day must exist in returnInfo; with code 0 and no matching day, nothing changes
            // and no error is shown.
            if (msg.code == 0 && Singleton<ZeroGiftMode>.Instance.returnInfo.Find(o => o.day == msg.day) != null)
            {
                Singleton<ZeroGiftMode>.Instance.returnInfo.Find(o => o.day == msg.day).state = 2;
                Singleton<ZeroGiftMode>.Instance.updateReturnRewardInfo(msg);
            }
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

        }

        /// <summary>
        /// The recharge gift opened: its goods (goods id, count) shown in the new-goods popup.
        /// </summary>
        private void Fun_29_110(INetData receiveData)
        {
            GiftRechargeBuyInfoMsg_29_110 msg = new GiftRechargeBuyInfoMsg_29_110();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ZeroGiftMode>.Instance.UpdateGiftRechargeBuy(msg);
        }
    }
}
