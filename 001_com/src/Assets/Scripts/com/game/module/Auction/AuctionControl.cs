/*
 * Handles the auction house network traffic. It binds each server command id to a handler, builds
 * and sends request messages, and turns replies into updates on the shared AuctionMode singleton
 * and into on-screen messages. Requests leave through AppNet.gameNet, and the matching reply
 * arrives later in a Fun_71_* handler. That handler parses the payload with its message type and
 * then either updates AuctionMode or shows the error code. Trade password state lives in
 * AuctionMode (isSetPsw, psw and the no-more-tip flags). Buy, Sell and OnAgain read that state to
 * decide whether to ask for the password first, and every password is passed through encrypt
 * before it is sent.
 */
using System.IO;
using com.game;
using com.game.module.test;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Auction
{
    /// <summary>
    /// 拍卖行相关协议处理
    /// </summary>
    internal class AuctionControl : BaseControl<AuctionControl>
    {
        /// <summary>
        /// Binds each reply command id to one handler. A new handler method has no effect until its
        /// id is added to this list.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(18177u, Fun_71_1);
            AppNet.main.addCMD(18178u, Fun_71_2);
            AppNet.main.addCMD(18179u, Fun_71_3);
            AppNet.main.addCMD(18180u, Fun_71_4);
            AppNet.main.addCMD(18181u, Fun_71_5);
            AppNet.main.addCMD(18182u, Fun_71_6);
            AppNet.main.addCMD(18183u, Fun_71_7);
            AppNet.main.addCMD(18184u, Fun_71_8);
            AppNet.main.addCMD(18185u, Fun_71_9);
            AppNet.main.addCMD(18186u, Fun_71_10);
            AppNet.main.addCMD(18187u, Fun_71_11);
            AppNet.main.addCMD(18188u, Fun_71_12);
            AppNet.main.addCMD(18196u, Fun_71_20);
            AppNet.main.addCMD(18197u, Fun_71_21);
            AppNet.main.addCMD(18198u, Fun_71_22);
            AppNet.main.addCMD(18206u, Fun_71_30);
            AppNet.main.addCMD(18207u, Fun_71_31);
            AppNet.main.addCMD(18208u, Fun_71_32);
            AppNet.main.addCMD(18209u, Fun_71_33);
        }
        #region 发送数据

        /// <summary>
        /// Holds the caller's callback until the 71_30 reply arrives. A second requestPswInfo call
        /// before that reply replaces the first callback, so only the latest caller is notified.
        /// </summary>
        EventDelegate.Callback requestPswInfoCallBack;
        /// <summary>
        /// 请求是否有密码
        /// </summary>
        public void requestPswInfo(EventDelegate.Callback callBack = null)
        {
            requestPswInfoCallBack = callBack;

            // The reply is handled in Fun_71_30.
            MemoryStream ms = Proto.Module_71.write_71_30();
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 拿到是否有密码
        /// </summary>
        /// <param name="receiveData"></param>
        void Fun_71_30(global::com.net.interfaces.INetData receiveData)
        {
            global::Proto.AuctionHousePasswdInfoMsg_71_30 data = new Proto.AuctionHousePasswdInfoMsg_71_30();
            data.read(receiveData.GetMemoryStream());

            // Any non-zero isSet counts as a password being set. The flag is written before the
            // callback runs, so the callback sees the new value.
            Singleton<AuctionMode>.Instance.isSetPsw = !(data.isSet == 0);

            if (requestPswInfoCallBack != null)
            {
                requestPswInfoCallBack();
                // Cleared after use so that a later 71_30 reply does not run the same callback
                // again.
                requestPswInfoCallBack = null;
            }
        }

        /// <summary>
        /// 修改密码.
        /// </summary>
        /// <param name="old">旧密码</param>
        /// <param name="newPsw">新密码</param>
        public void requestModifyPsw(string old, string newPsw)
        {
            //先加密
            old = encrypt(old);
            // Both values are encoded the same way by encrypt. A null or empty input becomes an
            // empty string.
            newPsw = encrypt(newPsw);

            // The encoded new password fills both of the last two fields, so the two copies the
            // server receives always match.
            MemoryStream ms = global::Proto.Module_71.write_71_33(old, newPsw, newPsw);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 处理返回
        /// </summary>
        /// <param name="receiveData"></param>
        void Fun_71_33(global::com.net.interfaces.INetData receiveData)
        {
            global::Proto.AuctionHousePasswdModifyMsg_71_33 data = new Proto.AuctionHousePasswdModifyMsg_71_33();
            data.read(receiveData.GetMemoryStream());

            if (data.code == 0)
            {
                // On success the message is shown first, and then the password state is brought up
                // to date.
                MessageManager.ShowError(LanguageManager.GetWord("AuctionControl_900")); ;

                // Resetting both tip-suppression flags while isSetPsw becomes true means the next
                // Buy, Sell or OnAgain opens AuctionPswVerify before sending.
                Singleton<AuctionMode>.Instance.noMoreTipAuctionPswTmp = false;
                Singleton<AuctionMode>.Instance.noMoreTipAuctionPsw = false;
			    Singleton<AuctionMode>.Instance.isSetPsw = true;
            }
            else
            {
                // Any non-zero code is handed to ErrorCodeManager, and AuctionMode is left
                // unchanged.
                global::com.game.Public.Message.ErrorCodeManager.ShowError(data.code);
            }
        }

        /// <summary>
        /// 取消密码
        /// </summary>
        public void requestCancelPsw(string psw)
        {
            psw = encrypt(psw);

            MemoryStream ms = global::Proto.Module_71.write_71_32(psw);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 处理返回
        /// </summary>
        /// <param name="receiveData"></param>
        void Fun_71_32(global::com.net.interfaces.INetData receiveData)
        {
            global::Proto.AuctionHousePasswdDelMsg_71_32 data = new Proto.AuctionHousePasswdDelMsg_71_32();
            data.read(receiveData.GetMemoryStream());

            if (data.code == 0)
            {
                // With isSetPsw false, Buy, Sell and OnAgain send at once without opening the
                // verify view.
                Singleton<AuctionMode>.Instance.isSetPsw = false;
                MessageManager.Show(LanguageManager.GetWord("AuctionControl_800"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(data.code);
            }
        }

        /// <summary>
        /// 设置交易密码
        /// </summary>
        public void requestSetPsw(string psw)
        {
            psw = encrypt(psw);

            // The same encoded value goes into both fields, as in the modify request.
            MemoryStream ms = global::Proto.Module_71.write_71_31(psw, psw);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 从输入加密
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        string encrypt(string value)
        {
            // Turns each character into its numeric code plus an offset and ends each number with
            // an underscore. Even positions get -5*i and odd positions get +5*i. For "ab": 'a' is
            // 97 at i=0 with offset 0, giving "97_"; 'b' is 98 at i=1 with offset 5, giving
            // "103_"; the result is "97_103_". Null and empty input both return an empty string.
            if (value != null && value != string.Empty)
            {
                string result = string.Empty;

                char[] array = value.ToCharArray();
                int len = array.Length;
                for (int i = 0; i < len; i++)
                {
                    int add = 0;
                    if (i % 2 == 0)
                    {
                        add = -5 * i;
                    }
                    else
                    {
                        add = 5 * i;
                    }
                    // A char plus an int is an int, so the sum is appended as decimal digits, not
                    // as a character. The sum can go negative, for example 'a' at i=20 gives
                    // 97-100 = -3, which appends "-3_".
                    result = result + (array[i] + add) + "_";
                }

                return result;
            }

            return string.Empty;
        }


        void Fun_71_31(global::com.net.interfaces.INetData receiveData)
        {
            global::Proto.AuctionHousePasswdSetMsg_71_31 data = new Proto.AuctionHousePasswdSetMsg_71_31();
            data.read(receiveData.GetMemoryStream());

            if (data.code == 0)
            {
                // This is the same success path as the modify reply: the message is shown, the tip
                // flags are reset and the password is marked as set.
                MessageManager.ShowError(LanguageManager.GetWord("AuctionControl_700")); ;

                Singleton<AuctionMode>.Instance.noMoreTipAuctionPswTmp = false;
                Singleton<AuctionMode>.Instance.noMoreTipAuctionPsw = false;
                Singleton<AuctionMode>.Instance.isSetPsw = true;
            }
            else
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(data.code);
            }
        }


        #endregion

        #region 接收数据
		void Fun_71_22(global::com.net.interfaces.INetData receiveData)
        {
            global::Proto.AuctionHouseAmountMsg_71_22 data = new Proto.AuctionHouseAmountMsg_71_22();
            data.read(receiveData.GetMemoryStream());

            // The count is passed to AuctionMode unchanged.
            Singleton<AuctionMode>.Instance.UpdateBuyLimit(data.num);
        }

        void Fun_71_1(global::com.net.interfaces.INetData receiveData)
        {
            global::Proto.AuctionHouseInfoMsg_71_1 data = new Proto.AuctionHouseInfoMsg_71_1();
            data.read(receiveData.GetMemoryStream());

            // The current page, the page total and that page's items go to AuctionMode together,
            // so the list and its paging stay in step.
            Singleton<AuctionMode>.Instance.UpdateInfo(data.page, data.pageSum, data.items);
        }

        void Fun_71_2(global::com.net.interfaces.INetData receiveData)
        {
            global::Proto.AuctionHouseBoothMsg_71_2 data = new Proto.AuctionHouseBoothMsg_71_2();
            data.read(receiveData.GetMemoryStream());

            // The player's own listings, as requested by GetStallInfo.
            Singleton<AuctionMode>.Instance.UpdateMyStallInfo(data.items);
        }

        void Fun_71_3(global::com.net.interfaces.INetData receiveData)
        {
            global::Proto.AuctionHouseSaleInfoMsg_71_3 data = new Proto.AuctionHouseSaleInfoMsg_71_3();
            data.read(receiveData.GetMemoryStream());

            // Quantity and price statistics for the goods asked about in GetSellItemInfo, passed
            // on in the order the reply holds them.
            Singleton<AuctionMode>.Instance.UpdateSellInfo(data.num, data.minPrice, data.maxPrice, data.avePrice, data.priceLimit);
        }

        void Fun_71_4(global::com.net.interfaces.INetData receiveData)
        {
            global::Proto.AuctionHouseSaleMsg_71_4 data = new Proto.AuctionHouseSaleMsg_71_4();
            data.read(receiveData.GetMemoryStream());

            if (data.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("AuctionControl_100"), MessageManager.ShowType.NORMAL);
                // The success message comes first, and then AuctionMode updates its sell-side
                // state. On an error code neither happens.
                Singleton<AuctionMode>.Instance.SellSuccess();
            }
            else
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(data.code);
            }
        }

        void Fun_71_5(global::com.net.interfaces.INetData receiveData)
        {
            // The waiting view is closed before parsing, so it goes away on both success and error
            // replies.
            Singleton<global::Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();

            global::Proto.AuctionHouseBuyMsg_71_5 data = new Proto.AuctionHouseBuyMsg_71_5();
            data.read(receiveData.GetMemoryStream());

            if (data.code == 0)
            {
                string goodsName;
                string goodsColor;
                // The name comes from buyGoodsId already stored in AuctionMode, not from the
                // reply. That id must hold the bought goods before this reply arrives, or the
                // message names the wrong item.
                global::com.game.consts.GoodsConst.GetNameColor(Singleton<AuctionMode>.Instance.buyGoodsId, out goodsName, out goodsColor);
                MessageManager.Show(string.Format(LanguageManager.GetWord("AuctionControl_200"), goodsName), MessageManager.ShowType.NORMAL);
                Singleton<AuctionMode>.Instance.BuySuccess();
            }
            else
            {
                ErrorCodeManager.ShowError(data.code);
            }
        }

        void Fun_71_6(global::com.net.interfaces.INetData receiveData)
        {
            // Closes the waiting view opened by Attention, whatever the result code is.
            Singleton<global::Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();

            global::Proto.AuctionHouseAttentionMsg_71_6 data = new Proto.AuctionHouseAttentionMsg_71_6();
            data.read(receiveData.GetMemoryStream());

            if (data.code == 0)
            {
                // A type of 1 and any other value pick different messages. The same type is then
                // passed to AuctionMode together with the item id.
                if (data.type == 1)
                {
                    MessageManager.Show(LanguageManager.GetWord("AuctionControl_300"), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("AuctionControl_400"), MessageManager.ShowType.NORMAL);
                }

                Singleton<AuctionMode>.Instance.UpdateAttentionInfo(data.itemId, data.type);
            }
            else
            {
                ErrorCodeManager.ShowError(data.code);
            }
        }

        void Fun_71_7(global::com.net.interfaces.INetData receiveData)
        {
            global::Proto.AuctionHouseAttentionInfoMsg_71_7 data = new Proto.AuctionHouseAttentionInfoMsg_71_7();
            data.read(receiveData.GetMemoryStream());

            // The full followed list, as requested by GetAttentionInfo. It uses the list overload
            // of UpdateAttentionInfo, not the single-item one.
            Singleton<AuctionMode>.Instance.UpdateAttentionInfo(data.items);
        }

        void Fun_71_8(global::com.net.interfaces.INetData receiveData)
        {
            global::Proto.AuctionHouseTradeLogMsg_71_8 data = new Proto.AuctionHouseTradeLogMsg_71_8();
            data.read(receiveData.GetMemoryStream());

            // Sale and buy logs arrive in one reply and are handed over together.
            Singleton<AuctionMode>.Instance.UpdateRecordInfo(data.saleLog, data.buyLog);
        }

        void Fun_71_9(global::com.net.interfaces.INetData receiveData)
        {
            // The reply payload is never read, so any 71_9 reply clears the local records.
            Singleton<AuctionMode>.Instance.ClearRecord();
        }

        void Fun_71_10(global::com.net.interfaces.INetData receiveData)
        {
            global::Proto.AuctionHouseSaleOffMsg_71_10 data = new Proto.AuctionHouseSaleOffMsg_71_10();
            data.read(receiveData.GetMemoryStream());

            if (data.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("AuctionControl_500"), MessageManager.ShowType.NORMAL);
                // AuctionMode updates its stall state only after the server confirms the removal.
                Singleton<AuctionMode>.Instance.OffStallSuccess();
            }
            else
            {
                ErrorCodeManager.ShowError(data.code);
            }
        }

        void Fun_71_11(global::com.net.interfaces.INetData receiveData)
        {
            global::Proto.AuctionHouseSearchMsg_71_11 data = new Proto.AuctionHouseSearchMsg_71_11();
            data.read(receiveData.GetMemoryStream());

            // The search filters come back with the results, so AuctionMode learns which tag,
            // type, subtype and filter the items belong to.
            Singleton<AuctionMode>.Instance.UpdateSearchInfos(data.tag, data.type, data.subtype, data.filter, data.items);
        }

        void Fun_71_12(global::com.net.interfaces.INetData receiveData)
        {
            global::Proto.AuctionHouseSaleAgainMsg_71_12 data = new Proto.AuctionHouseSaleAgainMsg_71_12();
            data.read(receiveData.GetMemoryStream());

            if (data.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("AuctionControl_600"), MessageManager.ShowType.NORMAL);
                // A re-listing success runs the same SellSuccess as a first listing.
                Singleton<AuctionMode>.Instance.SellSuccess();
            }
            else
            {
                ErrorCodeManager.ShowError(data.code);
            }
        }

        void Fun_71_20(global::com.net.interfaces.INetData receiveData)
        {
            global::Proto.AuctionHouseFilterInfoMsg_71_20 data = new Proto.AuctionHouseFilterInfoMsg_71_20();
            data.read(receiveData.GetMemoryStream());

            // Category tree and filter data, as requested by GetScreening.
            Singleton<AuctionMode>.Instance.UpdateScreeningInfo(data.typeInfo, data.filter);
        }

        void Fun_71_21(global::com.net.interfaces.INetData receiveData)
        {
            global::Proto.AuctionHouseGoodsIdsMsg_71_21 data = new Proto.AuctionHouseGoodsIdsMsg_71_21();
            data.read(receiveData.GetMemoryStream());

            // The id list, as requested by GetSellIds.
            Singleton<AuctionMode>.Instance.UpdateSellIds(data.list);
        }
        #endregion
        #region 发送协议
        /// <summary>
        /// 获取交易所数据
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="type"></param>
        /// <param name="subType"></param>
        /// <param name="screening"></param>
        /// <param name="order"></param>
        /// <param name="job"></param>
        /// <param name="page"></param>
        public void GetAuctionInfo(byte tag, byte type, byte subType, byte screening, byte order, byte job, byte page)
        {
            // The arguments are written in this fixed order, and the reply comes back in Fun_71_1.
            MemoryStream ms = global::Proto.Module_71.write_71_1(tag, type, subType, screening, order, job, page);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 获取筛选信息
        /// </summary>
        internal void GetScreening()
        {
            // The reply is handled in Fun_71_20.
            MemoryStream ms = global::Proto.Module_71.write_71_20();
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 获取关注
        /// </summary>
        internal void GetAttentionInfo()
        {
            // The reply is handled in Fun_71_7.
            MemoryStream ms = global::Proto.Module_71.write_71_7();
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 购买
        /// </summary>
        /// <param name="itemId"></param>
        internal void Buy(uint itemId)
        {
            // Sends at once when the player chose not to be asked again or has no password set.
            // Otherwise the verify view opens, and the request is sent only if the view invokes
            // the callback, so nothing is sent when it does not.
            if (Singleton<AuctionMode>.Instance.noMoreTipAuctionPsw || !Singleton<AuctionMode>.Instance.isSetPsw)
            {
                // When no password is set, psw may be null or empty, and encrypt then sends an
                // empty string.
                MemoryStream ms = global::Proto.Module_71.write_71_5(itemId, encrypt(Singleton<AuctionMode>.Instance.psw));
                AppNet.gameNet.send(ms);
            }
            else
            {
                Singleton<AuctionPswVerify>.Instance.OpenView(() => 
                {
                    // The lambda reads psw when it runs, not when Buy was called. Whatever
                    // AuctionMode holds at callback time is what gets encoded.
                    MemoryStream ms = global::Proto.Module_71.write_71_5(itemId, encrypt(Singleton<AuctionMode>.Instance.psw));
                    AppNet.gameNet.send(ms);
                });
            }
        }

        /// <summary>
        /// 关注
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="type"></param>
        internal void Attention(uint itemId, byte type)
        {
            // The waiting view stays open until Fun_71_6 closes it.
            Singleton<global::Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);

            MemoryStream ms = global::Proto.Module_71.write_71_6(itemId, type);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 获取摊位数据
        /// </summary>
        internal void GetStallInfo()
        {
            // The reply is handled in Fun_71_2.
            MemoryStream ms = global::Proto.Module_71.write_71_2();
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 清除交易记录
        /// </summary>
        internal void ClearRecord()
        {
            // The local records are cleared only when the reply reaches Fun_71_9.
            MemoryStream ms = global::Proto.Module_71.write_71_9();
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 获取出售物品数据
        /// </summary>
        /// <param name="goodsId"></param>
        internal void GetSellItemInfo(uint goodsId)
        {
            // The reply in Fun_71_3 carries the price and quantity data for this goods id.
            MemoryStream ms = global::Proto.Module_71.write_71_3(goodsId);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 出售
        /// </summary>
        /// <param name="id"></param>
        /// <param name="price"></param>
        internal void Sell(uint id, uint price)
        {
            // Uses the same gate as Buy, and the price is sent as given.
            if (Singleton<AuctionMode>.Instance.noMoreTipAuctionPsw || !Singleton<AuctionMode>.Instance.isSetPsw)
            {
                MemoryStream ms = global::Proto.Module_71.write_71_4(id, price, encrypt(Singleton<AuctionMode>.Instance.psw));
                AppNet.gameNet.send(ms);
            }
            else
            {
                Singleton<AuctionPswVerify>.Instance.OpenView(() =>
                {
                    // As in Buy, psw is read and encoded only when the verify view calls back.
                    MemoryStream ms = global::Proto.Module_71.write_71_4(id, price, encrypt(Singleton<AuctionMode>.Instance.psw));
                    AppNet.gameNet.send(ms);
                });
            }
        }

        /// <summary>
        /// 获取出售信息
        /// </summary>
        internal void GetSellIds()
        {
            // The reply is handled in Fun_71_21.
            MemoryStream ms = global::Proto.Module_71.write_71_21();
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 获取交易记录
        /// </summary>
        internal void GetAuctionRecord()
        {
            // The reply is handled in Fun_71_8.
            MemoryStream ms = global::Proto.Module_71.write_71_8();
            AppNet.gameNet.send(ms);
        }

        public void GetBuyLimit()
        {
            // The reply is handled in Fun_71_22, which passes the count to AuctionMode.
            MemoryStream ms = global::Proto.Module_71.write_71_22();
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 物品跳转
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="goodsId"></param>
        internal void Search(byte tag, uint goodsId)
        {
            // The reply in Fun_71_11 echoes the filters along with the matching items.
            MemoryStream ms = global::Proto.Module_71.write_71_11(tag, goodsId);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        ///  下架
        /// </summary>
        /// <param name="id"></param>
        internal void OffStall(uint id)
        {
            // The stall state changes only in Fun_71_10, and only when the code is zero.
            MemoryStream ms = global::Proto.Module_71.write_71_10(id);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 重新上架
        /// </summary>
        /// <param name="id"></param>
        /// <param name="price"></param>
        internal void OnAgain(uint id, uint price)
        {
            // Uses the same gate as Buy and Sell. The reply in Fun_71_12 reuses SellSuccess.
            if (Singleton<AuctionMode>.Instance.noMoreTipAuctionPsw || !Singleton<AuctionMode>.Instance.isSetPsw)
            {
                MemoryStream ms = global::Proto.Module_71.write_71_12(id, price, encrypt(Singleton<AuctionMode>.Instance.psw));
                AppNet.gameNet.send(ms);
            }
            else
            {
                Singleton<AuctionPswVerify>.Instance.OpenView(() =>
                {
                    // As in Buy and Sell, psw is read and encoded only when the verify view calls
                    // back.
                    MemoryStream ms = global::Proto.Module_71.write_71_12(id, price, encrypt(Singleton<AuctionMode>.Instance.psw));
                    AppNet.gameNet.send(ms);
                });
            }
        }

        #endregion
    }
}
