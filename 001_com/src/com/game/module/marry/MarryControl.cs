/*
 * Connects the marriage feature to the game server. Outgoing requests are built by the Module_61
 * writers and sent on AppNet.gameNet. Replies and pushes come back on the handlers that
 * NetListener registers with AppNet.main. Most reply handlers parse a Proto message from the
 * packet's memory stream and show any non-zero code through ErrorCodeManager, while push handlers
 * pass the parsed fields to the MarryMode singleton. A request method returns nothing: its outcome
 * shows up later in the Fun_61_ handler with the same sub-number, so callers must never wait on a
 * send.
 */
using System.IO;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Waiting;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using Proto;

namespace com.game.module.marry
{
    /// <summary>
    /// Declares no fields, so all marriage state read or written here lives in MarryMode, MeVo and
    /// the UI singletons. A handler depends only on the message it parses and on those shared
    /// objects.
    /// </summary>
    public class MarryControl : BaseControl<MarryControl>
    {
        /// <summary>
        /// CallDivorce casts these values to byte, so Normal goes on the wire as 1 and Free as 2.
        /// Any new member needs a value that fits in a byte and that the server accepts.
        /// </summary>
        public enum DivorceType
        {
            Normal = 1,
            Free = 2,
        }

        /// <summary>
        /// Binds every incoming marriage message id to its handler. A handler that is not added
        /// here is never called, however it is named.
        /// </summary>
        protected override void NetListener()
        {
            // Each id is 15616 plus the suffix of the handler it is bound to: 15617 goes to
            // Fun_61_1 and 15666 to Fun_61_50. A new registration should keep that pairing.
            AppNet.main.addCMD(15617, Fun_61_1);
            AppNet.main.addCMD(15618, Fun_61_2);
            AppNet.main.addCMD(15619, Fun_61_3);
            AppNet.main.addCMD(15620, Fun_61_4);
            AppNet.main.addCMD(15621, Fun_61_5);
            AppNet.main.addCMD(15622, Fun_61_6);
            AppNet.main.addCMD(15623, Fun_61_7);
            AppNet.main.addCMD(15624, Fun_61_8);
            AppNet.main.addCMD(15625, Fun_61_9);
            AppNet.main.addCMD(15626, Fun_61_10);
            AppNet.main.addCMD(15627, Fun_61_11);
            AppNet.main.addCMD(15628, Fun_61_12);
            AppNet.main.addCMD(15629, Fun_61_13);
            AppNet.main.addCMD(15630, Fun_61_14);
            AppNet.main.addCMD(15631, Fun_61_15);
            AppNet.main.addCMD(15632, Fun_61_16);
            AppNet.main.addCMD(15633, Fun_61_17);
            AppNet.main.addCMD(15634, Fun_61_18);
            AppNet.main.addCMD(15635, Fun_61_19);
            AppNet.main.addCMD(15636, Fun_61_20);
            AppNet.main.addCMD(15637, Fun_61_21);
            // The ids jump from 15637 to 15645, so ids 15638 through 15644 get no handler from
            // this class.
            AppNet.main.addCMD(15645, Fun_61_29);
            AppNet.main.addCMD(15646, Fun_61_30);
            AppNet.main.addCMD(15647, Fun_61_31);
            AppNet.main.addCMD(15648, Fun_61_32);
            AppNet.main.addCMD(15649, Fun_61_33);
            AppNet.main.addCMD(15650, Fun_61_34);
            AppNet.main.addCMD(15651, Fun_61_35);
            AppNet.main.addCMD(15652, Fun_61_36);
            AppNet.main.addCMD(15653, Fun_61_37);
            AppNet.main.addCMD(15654, Fun_61_38);
            AppNet.main.addCMD(15655, Fun_61_39);
            AppNet.main.addCMD(15656, Fun_61_40);
            AppNet.main.addCMD(15657, Fun_61_41);
            AppNet.main.addCMD(15658, Fun_61_42);
            AppNet.main.addCMD(15659, Fun_61_43);
            AppNet.main.addCMD(15660, Fun_61_44);
            AppNet.main.addCMD(15661, Fun_61_45);
            AppNet.main.addCMD(15662, Fun_61_46);
            AppNet.main.addCMD(15663, Fun_61_47);
            AppNet.main.addCMD(15664, Fun_61_48);
            AppNet.main.addCMD(15665, Fun_61_49);
            AppNet.main.addCMD(15666, Fun_61_50);
        }

        //61-16婚宴取消预约回复
        private void Fun_61_16(INetData receiveData)
        {
            // Registered like the public handlers even though it is private. Every handler builds
            // a fresh Proto object and fills it from the packet stream before reading any field.
            Proto.MarryCancelOrderMsg_61_16 respInfo = new Proto.MarryCancelOrderMsg_61_16();
            respInfo.read(receiveData.GetMemoryStream());
            // A successful cancel gives no feedback here. Only a non-zero code produces a visible
            // result, and that goes through ErrorCodeManager.
            if (respInfo.code != 0)
            {
                ErrorCodeManager.ShowError(respInfo.code);
            }
        }

        //61-1求婚回复
        public void Fun_61_1(INetData data)
        {
            Proto.MarryProposeMsg_61_1 respInfo = new Proto.MarryProposeMsg_61_1();
            respInfo.read(data.GetMemoryStream());
            if (respInfo.code != 0)
            {
                ErrorCodeManager.ShowError(respInfo.code);
                // The return keeps the success toast below from appearing after an error has been
                // shown.
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("MarryProposeView_300"), MessageManager.ShowType.NORMAL);
        }

        //61-2离婚回复
        public void Fun_61_2(INetData data)
        {
            Proto.MarryDivorceMsg_61_2 respInfo = new Proto.MarryDivorceMsg_61_2();
            respInfo.read(data.GetMemoryStream());
            if (respInfo.code != 0)
            {
                // Code 6120 is the one divorce error handled here. Instead of the generic error
                // text, the player is offered a confirm dialog; every other non-zero code goes to
                // ErrorCodeManager.
                if (respInfo.code == 6120)
                {
                    // The price shown comes from the SysPriceVo row with id 4508, and only the
                    // first entry of its gold array is used. If the row were missing or gold were
                    // empty, this would throw before the dialog opens.
                    SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4508u);
                    uint[] gold = priceVo.gold;
                    // The amount is joined to the MarryControl_500 word and wrapped in NGUI colour
                    // markup. For example, if gold[0] is 100, the inserted text is "100" plus that
                    // word, shown in colour FED600.
                    ConfirmMgr.Instance.ShowOkCancelAlert(
                        string.Format(LanguageManager.GetWord("MarryControl_100"), string.Format("[FED600]{0}[-]", gold[0] + LanguageManager.GetWord("MarryControl_500"))),
                        "OK_CANCEL",
                        () =>
                        {
                            // Confirming sends the divorce request again with isForce set to true
                            // and the Normal type. Cancelling sends nothing.
                            Singleton<MarryControl>.Instance.CallDivorce(true, DivorceType.Normal);
                        },
                        NGUIText.Alignment.Automatic);
                }
                else
                {
                    ErrorCodeManager.ShowError(respInfo.code);
                }
            }
        }

        //61-3结婚/离婚 请求答复回复
        public void Fun_61_3(INetData data)
        {
            Proto.MarryAnwserRequestMsg_61_3 respInfo = new Proto.MarryAnwserRequestMsg_61_3();
            respInfo.read(data.GetMemoryStream());
            if (respInfo.code != 0)
            {
                ErrorCodeManager.ShowError(respInfo.code);
            }
        }

        //61-4推送请求
        public void Fun_61_4(INetData data)
        {
            Proto.MarryPushRequestMsg_61_4 respInfo = new Proto.MarryPushRequestMsg_61_4();
            respInfo.read(data.GetMemoryStream());
            // Passes the request's type, the requester's name and role id to MarryMode. Nothing is
            // shown from this class.
            Singleton<MarryMode>.Instance.OnPushRequest(respInfo.type, respInfo.name, respInfo.roleId);
        }

        //61-5推送答复
        public void Fun_61_5(INetData data)
        {
            Proto.MarryPushAnwserMsg_61_5 respInfo = new Proto.MarryPushAnwserMsg_61_5();
            respInfo.read(data.GetMemoryStream());
            // Both flags, isAgree and isActor, are passed through unchanged. MarryMode decides
            // what to display for each combination.
            Singleton<MarryMode>.Instance.MarryPushAnwser(respInfo.type, respInfo.role, respInfo.isAgree, respInfo.isActor);
        }

        //61-6婚宴房间信息
        public void Fun_61_6(INetData data)
        {
            Proto.MarryRoomInfoMsg_61_6 respInfo = new Proto.MarryRoomInfoMsg_61_6();
            respInfo.read(data.GetMemoryStream());
            // Closes the waiting view that GetRoomInfo opens before it sends its request. This
            // push is what ends that wait.
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<MarryMode>.Instance.UpdateMarryRoomList(respInfo.list);
        }

        //61-7预约婚宴回复
        public void Fun_61_7(INetData data)
        {
            Proto.MarryOrderRoomMsg_61_7 respInfo = new Proto.MarryOrderRoomMsg_61_7();
            respInfo.read(data.GetMemoryStream());
            if (respInfo.code != 0)
            {
                ErrorCodeManager.ShowError(respInfo.code);
            }
        }

        //61-8我的预约房间
        public void Fun_61_8(INetData data)
        {
            Proto.MarryMyBookRoomMsg_61_8 respInfo = new Proto.MarryMyBookRoomMsg_61_8();
            respInfo.read(data.GetMemoryStream());
            // Room id, countdown and order flag go to MarryMode together, so the three values
            // always come from the same message.
            Singleton<MarryMode>.Instance.UpdateMyRoom(respInfo.roomId, respInfo.countdown, respInfo.isOrder);
        }

        //61-9迎亲祝福列表
        public void Fun_61_9(INetData data)
        {
            Proto.MarryPrayInfoMsg_61_9 respInfo = new Proto.MarryPrayInfoMsg_61_9();
            respInfo.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UpdatePrayInfo(respInfo.isPray, respInfo.list);
        }

        //61-10祝福回复
        public void Fun_61_10(INetData data)
        {
            Proto.MarryPrayMsg_61_10 respInfo = new Proto.MarryPrayMsg_61_10();
            respInfo.read(data.GetMemoryStream());
            if (respInfo.code != 0)
            {
                ErrorCodeManager.ShowError(respInfo.code);
                return;
            }
            // Queues each reward entry's id, count and bind flag in the item alert, with 0 as the
            // last argument for every entry.
            for (int i = 0; i < respInfo.list.Count; i++)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(respInfo.list[i].id, respInfo.list[i].count, respInfo.list[i].bind, 0);
            }
            // Called once after the loop, so the alert is completed even when the reward list is
            // empty.
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
        }

        //61-11婚宴传闻和当前进度信息
        public void Fun_61_11(INetData data)
        {
            Proto.MarryShowLogAndCurrentWeddingsMsg_61_11 respInfo = new Proto.MarryShowLogAndCurrentWeddingsMsg_61_11();
            respInfo.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.OnMarryShowLogAndCurrentWeddingsMsg(respInfo);
        }

        //61-12更新伴侣信息
        public void Fun_61_12(INetData data)
        {
            Proto.MarryUpdateLoveInfoMsg_61_12 respInfo = new Proto.MarryUpdateLoveInfoMsg_61_12();
            respInfo.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UpdateLoveInfo(respInfo);
        }

        //61-13邀请上限状态
        public void Fun_61_13(INetData data)
        {
            Proto.MarryInviteLimitInfoMsg_61_13 respInfo = new Proto.MarryInviteLimitInfoMsg_61_13();
            respInfo.read(data.GetMemoryStream());
            // Gives both the used count and the limit. The reply to the limit-increase request,
            // below, supplies only the new limit.
            Singleton<MarryMode>.Instance.UpdateInviteLimit(respInfo.inviteNum, respInfo.inviteLimit);
        }

        //61-14增加婚宴邀请上限回复
        public void Fun_61_14(INetData data)
        {
            Proto.MarryIncInviteLimitMsg_61_14 respInfo = new Proto.MarryIncInviteLimitMsg_61_14();
            respInfo.read(data.GetMemoryStream());
            if (respInfo.code != 0)
            {
                ErrorCodeManager.ShowError(respInfo.code);
                return;
            }
            // On success only the new limit is passed. The current invite count is left as
            // MarryMode already holds it.
            Singleton<MarryMode>.Instance.UpdateInviteLimit(respInfo.inviteLimit);
        }

        //61-15婚宴邀请回复
        public void Fun_61_15(INetData data)
        {
            Proto.MarryInvitePlayerMsg_61_15 respInfo = new Proto.MarryInvitePlayerMsg_61_15();
            respInfo.read(data.GetMemoryStream());
            if (respInfo.code != 0)
            {
                ErrorCodeManager.ShowError(respInfo.code);
            }
        }

        //61-17婚宴宾客列表
        public void Fun_61_17(INetData data)
        {
            Proto.MarryGuestListMsg_61_17 respInfo = new Proto.MarryGuestListMsg_61_17();
            respInfo.read(data.GetMemoryStream());
            // Uses the message's full list field. Fun_61_20 passes updateList to a different
            // MarryMode method.
            Singleton<MarryMode>.Instance.OnMarryInviteData(respInfo.list);
            // The same four counters are refreshed both here and in Fun_61_20, so the totals stay
            // in step whichever message arrives last.
            Singleton<MarryMode>.Instance.OnInviteNum(respInfo.inviteNum, respInfo.enterNum, respInfo.loveInviteNum, respInfo.loveEnterNum);
        }

        //61-18入场申请列表
        public void Fun_61_18(INetData data)
        {
            Proto.MarryApplyListMsg_61_18 respInfo = new Proto.MarryApplyListMsg_61_18();
            respInfo.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.OnApplyList(respInfo.list);
        }

        //61-19新的入场申请
        public void Fun_61_19(INetData data)
        {
            Proto.MarryNewApplyMsg_61_19 respInfo = new Proto.MarryNewApplyMsg_61_19();
            respInfo.read(data.GetMemoryStream());
            // New applications arrive as newList through UpdateApplyList. The full list from 61-18
            // goes through OnApplyList instead.
            Singleton<MarryMode>.Instance.UpdateApplyList(respInfo.newList);
        }

        //61-20宾客更新
        public void Fun_61_20(INetData data)
        {
            Proto.MarryUpdateGuestMsg_61_20 respInfo = new Proto.MarryUpdateGuestMsg_61_20();
            respInfo.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UpdateInviteData(respInfo.updateList);
            Singleton<MarryMode>.Instance.OnInviteNum(respInfo.inviteNum, respInfo.enterNum, respInfo.loveInviteNum, respInfo.loveEnterNum);
        }

        //61-21伴侣在线状态
        public void Fun_61_21(INetData data)
        {
            Proto.MarryOnlineStatusMsg_61_21 respInfo = new Proto.MarryOnlineStatusMsg_61_21();
            respInfo.read(data.GetMemoryStream());
            // Writes the partner fields straight into MeVo rather than through MarryMode. The raw
            // byte is cast to LoveState without any range check.
            MeVo.instance.loveState = (LoveState)respInfo.loveState;
            MeVo.instance.loveId = respInfo.loveId;
            MeVo.instance.loveName = respInfo.loveName;
            // Only a status of exactly 1 counts as online; any other value sets loveOnline to
            // false.
            MeVo.instance.loveOnline = respInfo.status == 1;
            // After MeVo is updated, MarryMode is notified with 21, the sub-number of this
            // message.
            Singleton<MarryMode>.Instance.DataUpdate(21);
        }

        //61-29婚礼状态
        public void Fun_61_29(INetData data)
        {
            Proto.MarryWeddingStateMsg_61_29 respInfo = new Proto.MarryWeddingStateMsg_61_29();
            respInfo.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.MarryWeddingState(respInfo);
        }

        //61-30仪式准备
        public void Fun_61_30(INetData data)
        {
            Proto.MarryPushRitualReadyMsg_61_30 respInfo = new Proto.MarryPushRitualReadyMsg_61_30();
            respInfo.read(data.GetMemoryStream());
            // The parsed message is not used; only its arrival triggers RitualReady.
            Singleton<MarryMode>.Instance.RitualReady();
        }

        //61-31婚礼开始回复
        public void Fun_61_31(INetData data)
        {
            Proto.MarryStartWeddingRitualMsg_61_31 respInfo = new Proto.MarryStartWeddingRitualMsg_61_31();
            respInfo.read(data.GetMemoryStream());
            if (respInfo.code != 0)
            {
                ErrorCodeManager.ShowError(respInfo.code);
            }
        }

        //61-32使用烟花回复
        public void Fun_61_32(INetData data)
        {
            Proto.MarryUseFireworksMsg_61_32 respInfo = new Proto.MarryUseFireworksMsg_61_32();
            respInfo.read(data.GetMemoryStream());
            if (respInfo.code != 0)
            {
                // Unlike most reply handlers, this one does not return on error.
                ErrorCodeManager.ShowError(respInfo.code);
            }
            // The fireworks state is refreshed from the reply whether the code was zero or not.
            Singleton<MarryMode>.Instance.UpdateFireworks(respInfo);
        }

        //61-33 烟花效果（非使用者）
        public void Fun_61_33(INetData data)
        {
            Proto.MarryFireworksEffectMsg_61_33 respInfo = new Proto.MarryFireworksEffectMsg_61_33();
            respInfo.read(data.GetMemoryStream());
            // Plays the effect for players who did not set off the fireworks; the message contents
            // are not read.
            Singleton<MarryMode>.Instance.UseFireworks();
        }

        //61-34婚礼开始
        public void Fun_61_34(INetData data)
        {
            Proto.MarryWeddingStartNotifyMsg_61_34 respInfo = new Proto.MarryWeddingStartNotifyMsg_61_34();
            respInfo.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.MarryStart();
        }

        //61-35价格信息
        public void Fun_61_35(INetData data)
        {
            Proto.MarryCandyPriceInfoMsg_61_35 respInfo = new Proto.MarryCandyPriceInfoMsg_61_35();
            respInfo.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UpdateMarryCandyPriceInfo(respInfo);
        }

        //61-36喜糖飞入
        public void Fun_61_36(INetData data)
        {
            Proto.MarrySprinkleCandyMsg_61_36 respInfo = new Proto.MarrySprinkleCandyMsg_61_36();
            respInfo.read(data.GetMemoryStream());
            // Success and failure both fall through to the sprinkle-time update below, so a failed
            // request still refreshes that timer.
            if (respInfo.code == 0)
            {
            }
            else
            {
                ErrorCodeManager.ShowError(respInfo.code);
            }
            Singleton<MarryMode>.Instance.UpdateSprinkleTime();
        }

        //61-37烟花信息
        public void Fun_61_37(INetData data)
        {
            Proto.MarryFireworksInfoMsg_61_37 respInfo = new Proto.MarryFireworksInfoMsg_61_37();
            respInfo.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UpdateFireworksInfo(respInfo);
        }

        //61-38婚宴邀请
        public void Fun_61_38(INetData data)
        {
            Proto.MarryInviteTipsMsg_61_38 respInfo = new Proto.MarryInviteTipsMsg_61_38();
            respInfo.read(data.GetMemoryStream());
            // Both names are wrapped in NGUI colour markup with colour 009CED before being
            // inserted into the MarryControl_300 text.
            MessageManager.Show(string.Format(LanguageManager.GetWord("MarryControl_300"), string.Format("[009CED]{0}[-]", respInfo.aName), string.Format("[009CED]{0}[-]", respInfo.bName)), MessageManager.ShowType.NORMAL);
        }

        //61-39增加红钻
        public void Fun_61_39(INetData data)
        {
            Proto.MarryAddGoldMsg_61_39 respInfo = new Proto.MarryAddGoldMsg_61_39();
            respInfo.read(data.GetMemoryStream());
            // When IsOnMarryStroy is true, both the toast and the gold update are skipped, so the
            // message has no effect at all.
            if (!Singleton<MarryMode>.Instance.IsOnMarryStroy)
            {
                // Same format as the divorce confirm: a gold value of 50 shows as "50" followed by
                // the MarryControl_500 word, in colour FED600.
                MessageManager.Show(string.Format(LanguageManager.GetWord("MarryControl_400"), string.Format("[FED600]{0}[-]", respInfo.gold + LanguageManager.GetWord("MarryControl_500"))), MessageManager.ShowType.NORMAL);
                Singleton<MarryMode>.Instance.UpdateMarryGold(respInfo);
            }
        }

        //61-40巡游状态
        public void Fun_61_40(INetData data)
        {
            Proto.MarryCruiseStateMsg_61_40 respInfo = new Proto.MarryCruiseStateMsg_61_40();
            respInfo.read(data.GetMemoryStream());
            // MarryMode gets the whole message. The debug log below prints its state and remaining
            // time on every push.
            Singleton<MarryMode>.Instance.UpdateCruiseState(respInfo);
            UnityEngine.Debug.Log("61-40===" + respInfo.state + "----" + respInfo.remainTime);
        }

        //邀请巡游请求
        public void Send61_41()
        {
            // Takes no arguments; the outcome arrives later in Fun_61_41.
            MemoryStream stream = Module_61.write_61_41();
            AppNet.gameNet.send(stream);
        }

        //61-41邀请巡游回复
        public void Fun_61_41(INetData data)
        {
            Proto.MarryInviteCruiseMsg_61_41 respInfo = new Proto.MarryInviteCruiseMsg_61_41();
            respInfo.read(data.GetMemoryStream());
            if (respInfo.code == 0)
            {
            }
            else
            {
                ErrorCodeManager.ShowError(respInfo.code);
            }
        }

        //61-42接受巡游请求回复
        public void Fun_61_42(INetData data)
        {
            Proto.MarryRecvCruiseMsg_61_42 respInfo = new Proto.MarryRecvCruiseMsg_61_42();
            respInfo.read(data.GetMemoryStream());
            if (respInfo.code == 0)
            {
                Singleton<MarryMode>.Instance.UpdateCruiseRecv();
            }
            else
            {
                ErrorCodeManager.ShowError(respInfo.code);
            }
        }


        //61-43邀请巡游答复请求
        public void Send61_43(bool i)
        {
            // The flag is passed to the writer unchanged; the reply comes back on Fun_61_43.
            MemoryStream stream = Module_61.write_61_43(i);
            AppNet.gameNet.send(stream);
        }

        //61-43邀请巡游答复回复
        public void Fun_61_43(INetData data)
        {
            Proto.MarryAnswerCruiseMsg_61_43 respInfo = new Proto.MarryAnswerCruiseMsg_61_43();
            respInfo.read(data.GetMemoryStream());
            if (respInfo.code == 0)
            {
            }
            else
            {
                ErrorCodeManager.ShowError(respInfo.code);
            }
        }

        //61-44喜糖剩余次数推送
        public void Fun_61_44(INetData data)
        {
            Proto.MarryCruiseCandyRemainMsg_61_44 respInfo = new Proto.MarryCruiseCandyRemainMsg_61_44();
            respInfo.read(data.GetMemoryStream());
            // Only the remaining-times count is taken from the message.
            Singleton<MarryMode>.Instance.UpdateCruiseCandyNum(respInfo.remainTimes);
        }

        //61-45抛喜糖请求
        public void Send61_45()
        {
            MemoryStream stream = Module_61.write_61_45();
            AppNet.gameNet.send(stream);
        }

        //61-45抛喜糖推送
        public void Fun_61_45(INetData data)
        {
            Proto.MarryThrowCruiseCandyMsg_61_45 respInfo = new Proto.MarryThrowCruiseCandyMsg_61_45();
            respInfo.read(data.GetMemoryStream());
        }

        //61-46抛喜球请求
        public void Send61_46(ushort num, string words)
        {
            // Sends a count and a text together. The reply, handled by Fun_61_46, shows only
            // errors.
            MemoryStream stream = Module_61.write_61_46(num, words);
            AppNet.gameNet.send(stream);
        }

        //61-46抛捧花请求回复
        public void Fun_61_46(INetData data)
        {
            Proto.MarryThrowBallMsg_61_46 respInfo = new Proto.MarryThrowBallMsg_61_46();
            respInfo.read(data.GetMemoryStream());
            if (respInfo.code == 0)
            {
            }
            else
            {
                ErrorCodeManager.ShowError(respInfo.code);
            }
        }

        //61-49开始自动烟花效果推送
        public void Fun_61_49(INetData data)
        {
            Proto.MarryThrowBallEffectMsg_61_49 respInfo = new Proto.MarryThrowBallEffectMsg_61_49();
            respInfo.read(data.GetMemoryStream());
            // Any arrival of this message starts the timed effect sequence; the message fields are
            // not read.
            ShowFireworks();
        }

        //61-50婚礼热度更新
        public void Fun_61_50(INetData data)
        {
            Proto.MarryHotUpdateMsg_61_50 respInfo = new Proto.MarryHotUpdateMsg_61_50();
            respInfo.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UpdateMarryHot(respInfo);
        }

        /// <summary>
        /// Schedules three effects instead of spawning them at once, so the bursts appear one after
        /// another.
        /// </summary>
        private void ShowFireworks()
        {
            // The bursts fire 0.3, 0.6 and 0.9 seconds after the call, each with its own effect
            // id.
            vp_Timer.In(0.3f, () =>
            {
                Fireworks("20076");
            });
            vp_Timer.In(0.6f, () =>
            {
                Fireworks("20077");
            });
            vp_Timer.In(0.9f, () =>
            {
                Fireworks("20078");
            });

        }

        /// <summary>
        /// Places one effect at a random spot around the player's controller on the horizontal
        /// plane.
        /// </summary>
        public void Fireworks(string EffectId)
        {
            // Called with int arguments, Unity's Random.Range excludes the upper bound, so each
            // offset is a whole number from -4 to 3.
            float MySelfx = UnityEngine.Random.Range(-4, 4);
            float MySelfZ = UnityEngine.Random.Range(-4, 4);
            // For example, a player at x = 10 with an offset of -4 gets the effect at x = 6. The
            // same is done for z.
            float effectplayer_posx = MeVo.instance.Controller.transform.position.x + MySelfx;
            float effectplayer_posz = MeVo.instance.Controller.transform.position.z + MySelfZ;
            // Height is fixed at 0 rather than taken from the player's position.
            EffectMgr.Instance.CreateMainEffect(EffectId, new UnityEngine.Vector3(effectplayer_posx, 0, effectplayer_posz));
        }


        //61-47邀请巡游答复结果
        public void Fun_61_47(INetData data)
        {
            Proto.MarryAnswerCruiseResultMsg_61_47 respInfo = new Proto.MarryAnswerCruiseResultMsg_61_47();
            respInfo.read(data.GetMemoryStream());
        }

        //61-48巡游开始通知
        public void Fun_61_48(INetData data)
        {
            Proto.MarryCruiseInfoMsg_61_48 respInfo = new Proto.MarryCruiseInfoMsg_61_48();
            respInfo.read(data.GetMemoryStream());
            // Logs the position and the number of roles before the whole message is passed on to
            // MarryMode.
            UnityEngine.Debug.Log("61-48" + respInfo.pos + " num:" + respInfo.roles.Count);
            Singleton<MarryMode>.Instance.MarryCruiseStart(respInfo);
        }

        //61-1求婚请求
        public void CallPropose(ulong id)
        {
            // Sends the target's id; the reply is shown by Fun_61_1 as either an error or a
            // success toast.
            MemoryStream stream = Module_61.write_61_1(id);
            AppNet.gameNet.send(stream);
        }

        //61-2离婚请求
        public void CallDivorce(bool isForce, DivorceType type = DivorceType.Normal)
        {
            // The default is Normal. The enum is cast to byte and passed to the byte overload,
            // which does the sending.
            CallDivorce(isForce, (byte)type);
        }
        public void CallDivorce(bool isForce, byte type)
        {
            // The writer takes the type first and the force flag second, the reverse of this
            // method's parameter order.
            MemoryStream stream = Module_61.write_61_2(type, isForce);
            AppNet.gameNet.send(stream);
        }

        //61-3结婚/离婚 请求答复
        public void AnwserRequest(byte type, ulong roleId, bool isAgree)
        {
            // Sends the type, the role id and the player's answer together. The reply in Fun_61_3
            // shows only errors.
            MemoryStream stream = Module_61.write_61_3(type, roleId, isAgree);
            AppNet.gameNet.send(stream);
        }

        //61-6婚宴房间信息
        public void GetRoomInfo()
        {
            // Clears the stored room list before asking for a new one, so the old rooms are not
            // shown while the reply is pending.
            Singleton<MarryMode>.Instance.ClearRoom();
            // Opens the waiting view before the request goes out. It stays open until the
            // room-info push reaches Fun_61_6 and closes it.
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = Module_61.write_61_6();
            AppNet.gameNet.send(stream);
        }


        //61-7预约婚宴请求
        public void OrderRoom(ushort id, byte type)
        {
            // Sends the room id and the type; errors come back on Fun_61_7.
            MemoryStream stream = Module_61.write_61_7(id, type);
            AppNet.gameNet.send(stream);
        }

        //61-9迎亲祝福列表请求
        public void GetPrayInfo()
        {
            MemoryStream stream = Module_61.write_61_9();
            AppNet.gameNet.send(stream);
        }

        //61-10祝福
        public void Pray(byte type)
        {
            // The rewards from a successful blessing are shown by Fun_61_10.
            MemoryStream stream = Module_61.write_61_10(type);
            AppNet.gameNet.send(stream);
        }

        //61-11婚宴传闻和当前进度信息
        public void ShowLogAndCurrentWeddings()
        {
            MemoryStream stream = Module_61.write_61_11();
            AppNet.gameNet.send(stream);
        }

        //61-13邀请上限状态
        public void GetInviteLimitInfo()
        {
            MemoryStream stream = Module_61.write_61_13();
            AppNet.gameNet.send(stream);
        }

        //61-14 增加婚宴邀请上限
        public void IncInviteLimit()
        {
            // On success, Fun_61_14 passes the new limit to MarryMode.
            MemoryStream stream = Module_61.write_61_14();
            AppNet.gameNet.send(stream);
        }

        //61-15婚宴邀请
        public void InvitePlayer(ulong id)
        {
            // Errors in the invitation come back on Fun_61_15.
            MemoryStream stream = Module_61.write_61_15(id);
            AppNet.gameNet.send(stream);
        }

        //61-17婚宴宾客列表
        public void GetGuestList()
        {
            MemoryStream stream = Module_61.write_61_17();
            AppNet.gameNet.send(stream);
        }

        //61-18入场申请列表
        public void GetApplyList()
        {
            MemoryStream stream = Module_61.write_61_18();
            AppNet.gameNet.send(stream);
        }

        //61-31婚礼开始
        public void StartWeddingRitual()
        {
            // Only starts the request; the start itself is pushed through Fun_61_34.
            MemoryStream stream = Module_61.write_61_31();
            AppNet.gameNet.send(stream);
        }


        //61-32使用烟花请求
        public void UseFireworks(byte type)
        {
            // The type byte is passed on unchanged. Fun_61_32 refreshes the fireworks state
            // whatever the result.
            MemoryStream stream = Module_61.write_61_32(type);
            AppNet.gameNet.send(stream);
        }

        //61-36喜糖飞入请求
        public void SprinkleCandy()
        {
            // The reply in Fun_61_36 refreshes the sprinkle time even when it carries an error.
            MemoryStream stream = Module_61.write_61_36();
            AppNet.gameNet.send(stream);
        }

        //61-16婚宴取消预约
        public void CancelRoom()
        {
            // A successful cancel gives no feedback; Fun_61_16 shows only errors.
            MemoryStream stream = Module_61.write_61_16();
            AppNet.gameNet.send(stream);
        }
    }
}
