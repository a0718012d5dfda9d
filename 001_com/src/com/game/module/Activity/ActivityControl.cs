/*
 * Receives the server's activity and gift messages and turns each one into state changes on the
 * ActivityMode singleton. NetListener binds each command id to one handler. Every handler builds
 * the matching message object and fills it from the packet's memory stream with read. It then
 * stores fields on ActivityMode, calls one of ActivityMode's Update methods, or shows the server's
 * error code through ErrorCodeManager. Many claim responses close the WaitingView before checking
 * the result, so the blocking indicator goes away on both success and failure. The only state held
 * here is one flag that lets the second kind of notice through a single time.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;
using PCustomDataType;
using com.game.Public.Message;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.main;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.Public;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.Activity
{
        /// <summary>
        /// Control side of the activity module: NetListener is where every handler is tied to its
        /// command id, and the handlers only decode packets and push the results into ActivityMode,
        /// QQInviteFriendView, WaitingView or CommonNewItemsAlertView.
        /// </summary>
        public class ActivityControl : BaseControl<ActivityControl>
        {
                /// <summary>
                /// Set by Fun_29_40 after the first type 2 notice is stored. Nothing in this class
                /// clears it, so later type 2 notices are dropped for as long as this control
                /// instance lives.
                /// </summary>
                bool isLoadIng = false;

                //网络事件监听
                protected override void NetListener()
                {
                        // Each id matches its handler's name as module * 256 + sub-command. For
                        // example, 29 * 256 + 0 = 7424 goes to Fun_29_0, and 29 * 256 + 5 = 7429
                        // goes to Fun_29_5.
                        AppNet.main.addCMD(7424u, this.Fun_29_0);
                        AppNet.main.addCMD(7425u, this.Fun_29_1);
                        AppNet.main.addCMD(7429u, this.Fun_29_5);
                        AppNet.main.addCMD(7430u, this.Fun_29_6);
                        AppNet.main.addCMD(7431u, this.Fun_29_7);
                        AppNet.main.addCMD(7432u, this.Fun_29_8);
                        AppNet.main.addCMD(7444u, this.Fun_29_20);


                        // Same numbering for the later sub-commands: 7424 + 39 = 7463 for
                        // Fun_29_39. The invite-code block below uses module 89, where 89 * 256 +
                        // 1 = 22785.
                        AppNet.main.addCMD(7463u, this.Fun_29_39);
                        AppNet.main.addCMD(7464u, this.Fun_29_40);
                        AppNet.main.addCMD(7465u, this.Fun_29_41);
                        AppNet.main.addCMD(7466u, this.Fun_29_42);
                        AppNet.main.addCMD(7467u, this.Fun_29_43);
                        AppNet.main.addCMD(7468u, this.Fun_29_44);
                        AppNet.main.addCMD(7470u, this.Fun_29_46);

                        AppNet.main.addCMD(7472u, this.Fun_29_48);
                        AppNet.main.addCMD(7473u, this.Fun_29_49);
                        AppNet.main.addCMD(7474u, this.Fun_29_50);

                        AppNet.main.addCMD(7476u, this.Fun_29_52);
                        AppNet.main.addCMD(7477u, this.Fun_29_53);
                        AppNet.main.addCMD(7478u, this.Fun_29_54);
                        AppNet.main.addCMD(7479u, this.Fun_29_55);
                        AppNet.main.addCMD(7480u, this.Fun_29_56);
                        AppNet.main.addCMD(7481u, this.Fun_29_57);
                        AppNet.main.addCMD(7482u, this.Fun_29_58);
                        AppNet.main.addCMD(7483u, this.Fun_29_59);
                        AppNet.main.addCMD(7484u, this.Fun_29_60);
                        AppNet.main.addCMD(7485u, this.Fun_29_61);
                        AppNet.main.addCMD(7496u, this.Fun_29_72);
                        AppNet.main.addCMD(7497u, this.Fun_29_73);


                        //邀请码广播
                        AppNet.main.addCMD(22785u, this.Fun_89_1);
                        //邀请码目标
                        AppNet.main.addCMD(22786u, this.Fun_89_2);
                        //邀请码领取目标奖励
                        AppNet.main.addCMD(22787u, this.Fun_89_3);
                        //邀请码确认输入
                        AppNet.main.addCMD(22788u, this.Fun_89_4);
                }

                //邀请码广播
                private void Fun_89_1(INetData data)
                {
                        // The broadcast message is read whole and passed to ActivityMode
                        // unchanged. This handler has no result code to check.
                        InviteCodeInfoMsg_89_1 msg = new InviteCodeInfoMsg_89_1();
                        msg.read(data.GetMemoryStream());

                        Singleton<ActivityMode>.Instance.UpdateInvitationCode(msg);
                }

                //邀请码目标
                private void Fun_89_2(INetData data)
                {
                        // Only the list field of the target message is forwarded. Any other fields
                        // the message carries are not used here.
                        InviteCodeTargetMsg_89_2 msg = new InviteCodeTargetMsg_89_2();
                        msg.read(data.GetMemoryStream());
                        Singleton<ActivityMode>.Instance.UpdateInviteCodeTarget(msg.list);
                }

                //邀请码领取目标奖励
                private void Fun_89_3(INetData data)
                {
                        InviteCodeGetRewardMsg_89_3 msg = new InviteCodeGetRewardMsg_89_3();
                        msg.read(data.GetMemoryStream());
                        // On a non-zero code the error is shown and ActivityMode is not told about
                        // any reward. Only a zero code passes the claimed targetId on.
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                                return;
                        }
                        Singleton<ActivityMode>.Instance.UpdateInviteCodeGetReward(msg.targetId);
                }

                //邀请码确认输入
                private void Fun_89_4(INetData data)
                {
                        InviteCodeAckFriendMsg_89_4 msg = new InviteCodeAckFriendMsg_89_4();
                        msg.read(data.GetMemoryStream());
                        // A zero code does nothing here. Only a failure gives visible feedback.
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                }

                /** 领取sdk实名认证奖励 */
                private void Fun_29_46(INetData receiveData)
                {
                        GiftSdkBindRewardMsg_29_46 msg = new GiftSdkBindRewardMsg_29_46();
                        msg.read(receiveData.GetMemoryStream());

                        // Zero means the claim succeeded, and the new rewardState replaces the one
                        // ActivityMode holds. Any other value is shown as an error and leaves the
                        // state untouched.
                        if (msg.code == 0)
                        {
                                Singleton<ActivityMode>.Instance.UpdateSDKBindRewardState(msg.rewardState);
                        }
                        else
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                }

                /** xx好友邀请码过来的 */
                void Fun_29_39(INetData data)
                {
                        GiftQqInviteFriendMsg_29_39 msg = new GiftQqInviteFriendMsg_29_39();
                        msg.read(data.GetMemoryStream());
                        // The decoded message goes straight to the view rather than to
                        // ActivityMode, so ActivityMode keeps none of its data.
                        Singleton<QQInviteFriendView>.Instance.ShowInfo(msg);
                }

                //登陆礼包的状态
                void Fun_29_0(INetData data)
                {
                        GiftLoginGiftStatusMsg_29_0 msg = new GiftLoginGiftStatusMsg_29_0();
                        msg.read(data.GetMemoryStream());
                        // The status message is handed over whole. ApplyDayInfo in Fun_29_1 is
                        // what reapplies the day data after a successful claim.
                        Singleton<ActivityMode>.Instance.UpdateDayInfo(msg);
                }

                //领取登陆礼包
                void Fun_29_1(INetData data)
                {
                        GiftGetLoginGiftMsg_29_1 msg = new GiftGetLoginGiftMsg_29_1();
                        msg.read(data.GetMemoryStream());
                        // Closed before the code is checked, so the waiting indicator opened for
                        // the claim goes away even when the server refuses it.
                        Singleton<WaitingView>.Instance.CloseView();
                        if (msg.code == 0)
                        {
                                // UpdateAward runs before ApplyDayInfo, so the day info is
                                // re-applied only after the award from this message has been
                                // recorded.
                                Singleton<ActivityMode>.Instance.UpdateAward(msg);
                                Singleton<ActivityMode>.Instance.ApplyDayInfo();
                        }
                        else
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                }

                //在线礼包信息更新
                void Fun_29_5(INetData data)
                {
                        GiftOnlineGiftMsg_29_5 msg = new GiftOnlineGiftMsg_29_5();
                        msg.read(data.GetMemoryStream());
                        // Info pushes like this one never touch WaitingView. Only the claim
                        // response in Fun_29_6 closes it.
                        Singleton<ActivityMode>.Instance.UpdateOnlineGift(msg);
                }

                //在线礼包领取
                void Fun_29_6(INetData data)
                {
                        GiftGetOnlineGiftMsg_29_6 msg = new GiftGetOnlineGiftMsg_29_6();
                        msg.read(data.GetMemoryStream());
                        Singleton<WaitingView>.Instance.CloseView();
                        if (msg.code == 0)
                        {
                                // The whole claim message is passed on only on success. A failure
                                // leaves ActivityMode's online gift data as it was.
                                Singleton<ActivityMode>.Instance.UpdateGetOnlineGift(msg);
                        }
                        else
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                }

                //等级礼包信息
                void Fun_29_7(INetData data)
                {
                        GiftLevelGiftMsg_29_7 msg = new GiftLevelGiftMsg_29_7();
                        msg.read(data.GetMemoryStream());
                        // Level gift info replaces or updates ActivityMode's data through
                        // UpdateLevelGiftInfo. Claims arrive separately in Fun_29_8.
                        Singleton<ActivityMode>.Instance.UpdateLevelGiftInfo(msg);
                }

                //领取等级礼包
                void Fun_29_8(INetData data)
                {
                        GiftGetLevelGiftMsg_29_8 msg = new GiftGetLevelGiftMsg_29_8();
                        msg.read(data.GetMemoryStream());
                        Singleton<WaitingView>.Instance.CloseView();
                        if (msg.code == 0)
                        {
                                // As with the other claims, success forwards the message, and any
                                // non-zero code only shows the error.
                                Singleton<ActivityMode>.Instance.UpdateGetLevelGift(msg);
                        }
                        else
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                }

                //测试模式状态
                void Fun_29_20(INetData data)
                {
                        GiftIsTestModeMsg_29_20 msg = new GiftIsTestModeMsg_29_20();
                        msg.read(data.GetMemoryStream());
                        // The status is written straight into ActivityMode with no notification
                        // call, so anything reading isTestMode sees the new value on its next
                        // read.
                        Singleton<ActivityMode>.Instance.isTestMode = msg.status;
                }

                //公告
                void Fun_29_40(INetData data)
                {
                        GiftActivityNoticeMsg_29_40 msg = new GiftActivityNoticeMsg_29_40();
                        msg.read(data.GetMemoryStream());

                        // Type 1 notices are always stored, and DataUpdate(7) is raised even when
                        // the info list is empty. isGongGao is only ever set to true here, never
                        // back to false. Types other than 1 and 2 are ignored.
                        if (msg.type == 1)
                        {
                                Singleton<ActivityMode>.Instance.gongGaoMsg = msg;
                                if (msg.info.Count >= 1)
                                {
                                        Singleton<ActivityMode>.Instance.isGongGao = true;
                                }
                                Singleton<ActivityMode>.Instance.DataUpdate(7);
                                return;
                        }

                        // Type 2 is accepted once. The first such message is kept as
                        // activityNoticeMode, and ShowGongGaoTips is raised if it has at least one
                        // entry. Later type 2 messages are skipped because isLoadIng stays true.
                        if (!isLoadIng && msg.type == 2)
                        {
                                Singleton<ActivityMode>.Instance.activityNoticeMode = msg;
                                if (msg.info.Count >= 1)
                                {
                                        Singleton<ActivityMode>.Instance.ShowGongGaoTips = true;
                                }
                                isLoadIng = true;
                        }
                }

                //战力礼包
                void Fun_29_41(INetData data)
                {
                        GiftFightpointGiftMsg_29_41 msg = new GiftFightpointGiftMsg_29_41();
                        msg.read(data.GetMemoryStream());
                        // Fight-point gift info is forwarded whole. Claims are handled by
                        // Fun_29_42.
                        Singleton<ActivityMode>.Instance.UpdateZhanliGiftInfo(msg);
                }

                //领取战力礼包
                void Fun_29_42(INetData data)
                {
                        GiftGetFightpointGiftMsg_29_42 msg = new GiftGetFightpointGiftMsg_29_42();
                        msg.read(data.GetMemoryStream());
                        // Closed ahead of the result check, like the other claim responses, so a
                        // refused claim does not leave the waiting indicator up.
                        Singleton<WaitingView>.Instance.CloseView();
                        if (msg.code == 0)
                        {
                                Singleton<ActivityMode>.Instance.UpdateGetZhanliGift(msg);
                        }
                        else
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                }

                //登陆活动
                void Fun_29_43(INetData data)
                {
                        GiftLoginActivityMsg_29_43 msg = new GiftLoginActivityMsg_29_43();
                        msg.read(data.GetMemoryStream());
                        // The dictionary is created lazily, so the first message builds it and
                        // later messages merge into it. Entries are overwritten by id and never
                        // removed here.
                        if (Singleton<ActivityMode>.Instance.loginActivityList == null)
                        {
                                Singleton<ActivityMode>.Instance.loginActivityList = new Dictionary<uint, PLoginActivity>();
                        }

                        foreach (var item in msg.info)
                        {
                                // For type 2 entries the server's remaining time is turned into a
                                // deadline on the local game clock. Convert.ToUInt32 rounds
                                // Time.time to the nearest whole second: with Time.time 100.7 and
                                // restTime 3600 the stored value becomes 101 + 3600 = 3701. Other
                                // types keep restTime as received.
                                if (item.type == 2)
                                {
                                        item.restTime = Convert.ToUInt32(UnityEngine.Time.time) + item.restTime;
                                }
                                Singleton<ActivityMode>.Instance.loginActivityList[item.id] = item;
                        }

                        // Called once after the whole list has been merged, not once per entry.
                        Singleton<ActivityMode>.Instance.UpdateActivity();
                }

                //领取登录限时活动奖励
                void Fun_29_44(INetData data)
                {
                        GiftGetLoginActivityMsg_29_44 msg = new GiftGetLoginActivityMsg_29_44();
                        msg.read(data.GetMemoryStream());
                        Singleton<WaitingView>.Instance.CloseView();
                        // A failed claim shows the error and changes nothing. A successful claim
                        // for an id missing from loginActivityList also changes nothing, apart
                        // from the waiting view already being closed.
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                                return;
                        }

                        if (Singleton<ActivityMode>.Instance.loginActivityList.ContainsKey(msg.id))
                        {
                                PLoginActivity reward = Singleton<ActivityMode>.Instance.loginActivityList[msg.id];
                                // Picks the first day state whose day equals the claimed day in
                                // the response.
                                PLoginActivityState reward_day = reward.status.Find(delegate (PLoginActivityState e)
                                {
                                        if (e.day == msg.day)
                                        {
                                                return true;
                                        }
                                        else
                                        {
                                                return false;
                                        }
                                });

                                // The day's reward items are queued in the new-items alert, and
                                // addComplete(3) then finishes that batch.
                                Singleton<CommonNewItemsAlertView>.Instance.addPKeyValueList(reward_day.reward);
                                Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);

                                // State 2 marks the day as claimed in the cached activity object.
                                // The same object is also kept as loginLimitTimeReward.
                                reward_day.state = 2;
                                Singleton<ActivityMode>.Instance.loginLimitTimeReward = reward_day;

                                // The deadline is rebuilt from the response's restTime in the same
                                // way as in Fun_29_43. For example, Time.time 250 and restTime 600
                                // give 850. UpdateReward then receives the updated activity.
                                reward.restTime = Convert.ToUInt32(UnityEngine.Time.time) + msg.restTime;
                                Singleton<ActivityMode>.Instance.UpdateReward(reward);
                        }
                }

                //FB邀请好友
                void Fun_29_48(INetData data)
                {
                        GiftFbInviteFriendMsg_29_48 msg = new GiftFbInviteFriendMsg_29_48();
                        msg.read(data.GetMemoryStream());

                        // The three outcomes are: code 0 removes the users listed in fbUidList,
                        // code 2940 clears the whole invite list, and any other non-zero code is
                        // ignored without showing a message.
                        if (msg.code != 0)
                        {
                                if (msg.code == 2940)
                                {
                                        Singleton<ActivityMode>.Instance.ClearInviteUsers();
                                        return;
                                }
                        }
                        else
                        {
                                Singleton<ActivityMode>.Instance.RemoveInviteUsers(msg.fbUidList);
                        }
                }

                //FB邀请好友数据
                void Fun_29_49(INetData data)
                {
                        GiftFbInviteGoodsInfoMsg_29_49 msg = new GiftFbInviteGoodsInfoMsg_29_49();
                        msg.read(data.GetMemoryStream());
                        // The invite goods info is passed whole to ActivityMode.
                        Singleton<ActivityMode>.Instance.UpdateFbInviteInfo(msg);
                }

                //领取FB邀请好友奖励
                void Fun_29_50(INetData data)
                {
                        GiftGetFbInviteRewardMsg_29_50 msg = new GiftGetFbInviteRewardMsg_29_50();
                        msg.read(data.GetMemoryStream());
                        Singleton<WaitingView>.Instance.CloseView();
                        // On success a localized notice is shown first, and then the claimed id is
                        // marked in ActivityMode. On failure only the error is shown.
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                        else
                        {
                                MessageManager.Show(LanguageManager.GetWord("ActivityControl_100"), MessageManager.ShowType.NORMAL);
                                Singleton<ActivityMode>.Instance.UpdateGetFbInviteReward(msg.id);
                        }
                }

                //5星评论奖励
                void Fun_29_52(INetData data)
                {
                        GiftFiveStarInfoMsg_29_52 msg = new GiftFiveStarInfoMsg_29_52();
                        msg.read(data.GetMemoryStream());
                        Singleton<WaitingView>.Instance.CloseView();
                        // State, link and reward list are replaced together from this message, and
                        // DataUpdate(17) then signals the change. The click response below raises
                        // the same event number after changing only the state.
                        Singleton<ActivityMode>.Instance.hpflState = msg.state;
                        Singleton<ActivityMode>.Instance.hpflUrl = msg.url;
                        Singleton<ActivityMode>.Instance.list_hpflReward = msg.reward;
                        Singleton<ActivityMode>.Instance.DataUpdate(17);
                }

                //5星点评后领取奖励
                void Fun_29_53(INetData data)
                {
                        GiftFiveStarClickMsg_29_53 msg = new GiftFiveStarClickMsg_29_53();
                        msg.read(data.GetMemoryStream());
                        Singleton<WaitingView>.Instance.CloseView();
                        // Only hpflState changes after the rating click. The stored url and reward
                        // list are kept from the earlier info message.
                        Singleton<ActivityMode>.Instance.hpflState = msg.state;
                        Singleton<ActivityMode>.Instance.DataUpdate(17);
                }

                //累计登录信息
                void Fun_29_54(INetData data)
                {
                        GiftLoginSumDaysInfoMsg_29_54 msg = new GiftLoginSumDaysInfoMsg_29_54();
                        msg.read(data.GetMemoryStream());
                        // The day total is applied before the last claimed reward id.
                        Singleton<ActivityMode>.Instance.UpdateLoginDay(msg.sum);
                        Singleton<ActivityMode>.Instance.UpdateLoginRewardId(msg.lastRewardId);
                }

                //累计登录奖励领取
                void Fun_29_55(INetData data)
                {
                        GiftGetSumDaysRewardMsg_29_55 msg = new GiftGetSumDaysRewardMsg_29_55();
                        msg.read(data.GetMemoryStream());
                        // A successful claim only moves lastRewardId forward. The day total stays
                        // as Fun_29_54 last set it.
                        if (msg.code == 0)
                        {
                                Singleton<ActivityMode>.Instance.UpdateLoginRewardId(msg.lastRewardId);
                        }
                        else
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                }

                /** 消费返利活动 */
                void Fun_29_56(INetData receiveData)
                {
                        GiftCostReturnGiftMsg_29_56 msg = new GiftCostReturnGiftMsg_29_56();
                        msg.read(receiveData.GetMemoryStream());

                        // The full list from the server goes to UpdateGiftReturn. Incremental
                        // changes come separately through Fun_29_58 and UpdateGiftReturnData.
                        Singleton<ActivityMode>.Instance.UpdateGiftReturn(msg.list);
                }

                /** 领取消费返利奖励 */
                void Fun_29_57(INetData receiveData)
                {
                        GiftGetCostReturnGiftMsg_29_57 msg = new GiftGetCostReturnGiftMsg_29_57();
                        msg.read(receiveData.GetMemoryStream());

                        // Success is silent here. Changes to the rebate data arrive through the
                        // update message Fun_29_58.
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                }

                /** 消费返利变化 */
                void Fun_29_58(INetData receiveData)
                {
                        GiftCostReturnGiftUpdateMsg_29_58 msg = new GiftCostReturnGiftUpdateMsg_29_58();
                        msg.read(receiveData.GetMemoryStream());

                        // Only the changed entries carried in this message are passed on.
                        Singleton<ActivityMode>.Instance.UpdateGiftReturnData(msg.list);
                }

                /** 回归着陆活动 */
                void Fun_29_59(INetData receiveData)
                {
                        GiftReturnLandingActivityMsg_29_59 msg = new GiftReturnLandingActivityMsg_29_59();
                        msg.read(receiveData.GetMemoryStream());

                        // The full landing activity message is stored through
                        // UpdateReturnLangingInfo. Fun_29_61 sends later changes.
                        Singleton<ActivityMode>.Instance.UpdateReturnLangingInfo(msg);
                }

                /** 领取回归着陆奖励 */
                void Fun_29_60(INetData receiveData)
                {
                        GiftGetReturnLandingActivityRewardMsg_29_60 msg = new GiftGetReturnLandingActivityRewardMsg_29_60();
                        msg.read(receiveData.GetMemoryStream());

                        Singleton<WaitingView>.Instance.CloseView();

                        // On failure the error is shown and the cached reward states are left
                        // alone.
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                                return;
                        }

                        //更新领取状态
                        PReturnLandingActivity list = Singleton<ActivityMode>.Instance.ReturnLandingList[0];
                        // Only the first entry of ReturnLandingList is searched, for the reward
                        // whose day matches the response.
                        PReturnLandingActivityReward reward = list.list.Find(delegate (PReturnLandingActivityReward e)
                        {
                                if (e.day == msg.day)
                                {
                                        return true;
                                }
                                return false;
                        });
                        // Type 1 marks the landing part of that day as claimed (2). Every other
                        // type marks the pay part.
                        if (msg.type == 1)
                        {
                                reward.landStatus = 2;
                        }
                        else
                        {
                                reward.payStatus = 2;
                        }

                        Singleton<ActivityMode>.Instance.UpdateGetZhanliGift(msg);
                }

                /** 回归着陆变化 */
                void Fun_29_61(INetData receiveData)
                {
                        GiftReturnLandingActivityUpdateMsg_29_61 msg = new GiftReturnLandingActivityUpdateMsg_29_61();
                        msg.read(receiveData.GetMemoryStream());

                        // Change messages are forwarded whole to UpdateReturnLangingUpdate.
                        Singleton<ActivityMode>.Instance.UpdateReturnLangingUpdate(msg);
                }

                /// <summary>
                /// Forwards the info message whole to UpdateHundredGiftInfo.
                /// </summary>
                void Fun_29_72(INetData receiveData)
                {
                        GiftHundredInfoMsg_29_72 msg = new GiftHundredInfoMsg_29_72();
                        msg.read(receiveData.GetMemoryStream());

                        Singleton<ActivityMode>.Instance.UpdateHundredGiftInfo(msg);
                }

                /// <summary>
                /// Purchase response: a non-zero code shows the error and stops.
                /// </summary>
                void Fun_29_73(INetData receiveData)
                {
                        GiftBuyHundredMsg_29_73 msg = new GiftBuyHundredMsg_29_73();
                        msg.read(receiveData.GetMemoryStream());
                        if (msg.code != 0)
                        {

                                ErrorCodeManager.ShowError(msg.code);
                                return;
                        }

                        // On success ActivityMode is refreshed through UpdateActivityId. Nothing
                        // from the message body is used beyond its code.
                        Singleton<ActivityMode>.Instance.UpdateActivityId();

                }
        }
}
