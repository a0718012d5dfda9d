/*
 * Receives the muse protocol replies from the network layer. NetListener registers one handler per
 * command id, and each handler first decodes its message from the data's memory stream.
 * Request-result handlers check msg.code, show ErrorCodeManager's error and return on any nonzero
 * value, and on success show a localized notice or ask MuseMode to refresh. Data handlers skip the
 * code check and hand the decoded message, or its list, to the MuseMode singleton, which keeps the
 * state the views read.
 */
using com.game.module.test;
using Proto;
using com.net.interfaces;
using com.game.vo;
using com.game.Public.Message;

namespace com.game.module.muse
{
    /// <summary>
    /// 缪斯培养系
    /// </summary>
    public class MuseControl : BaseControl<MuseControl>
    {
        /// <summary>
        /// 添加协议监听
        /// </summary>
        protected override void NetListener()
        {
            // Command ids rise in step with the handler suffixes; a handler not registered here
            // never receives its reply.
            AppNet.main.addCMD(29952, Fun_117_0);
            AppNet.main.addCMD(29953, Fun_117_1);
            AppNet.main.addCMD(29954, Fun_117_2);
            AppNet.main.addCMD(29955, Fun_117_3);
            AppNet.main.addCMD(29956, Fun_117_4);
            AppNet.main.addCMD(29957, Fun_117_5);
            AppNet.main.addCMD(29958, Fun_117_6);
            AppNet.main.addCMD(29959, Fun_117_7);
            AppNet.main.addCMD(29960, Fun_117_8);
            AppNet.main.addCMD(29961, Fun_117_9);
            AppNet.main.addCMD(29962, Fun_117_10);
            AppNet.main.addCMD(29963, Fun_117_11);
            AppNet.main.addCMD(29964, Fun_117_12);
            AppNet.main.addCMD(29965, Fun_117_13);
            AppNet.main.addCMD(29966, Fun_117_14);
            AppNet.main.addCMD(29967, Fun_117_15);
            AppNet.main.addCMD(29968, Fun_117_16);
            AppNet.main.addCMD(29969, Fun_117_17);
            AppNet.main.addCMD(29970, Fun_117_18);
            AppNet.main.addCMD(29971, Fun_117_19);
            AppNet.main.addCMD(29972, Fun_117_20);
            AppNet.main.addCMD(29973, Fun_117_21);
            AppNet.main.addCMD(29975, Fun_117_23);
            AppNet.main.addCMD(29976, Fun_117_24);
            AppNet.main.addCMD(29977, Fun_117_25);
            AppNet.main.addCMD(29978, Fun_117_26);
        }

        void Fun_117_26(INetData data)
        {
            MuseInviteMsg_117_26 msg = new MuseInviteMsg_117_26();
            msg.read(data.GetMemoryStream());
            // A nonzero code is an error: it is shown and the success notice below is skipped, the
            // same pattern the other result handlers follow.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("MuseControl_300"), MessageManager.ShowType.NORMAL);
        }

        void Fun_117_25(INetData data)
        {
            MuseGiftBackMsg_117_25 msg = new MuseGiftBackMsg_117_25();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Success only shows a localized notice; no MuseMode state is touched.
            MessageManager.Show(LanguageManager.GetWord("MuseControl_200"), MessageManager.ShowType.NORMAL);
        }

        void Fun_117_24(INetData data)
        {
            MuseBugGiftCountMsg_117_24 msg = new MuseBugGiftCountMsg_117_24();
            msg.read(data.GetMemoryStream());
            if(msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("MuseControl_100"), MessageManager.ShowType.NORMAL);
        }

        void Fun_117_23(INetData data)
        {
            MuseGiftCountMsg_117_23 msg = new MuseGiftCountMsg_117_23();
            msg.read(data.GetMemoryStream());
            // Gift count data has no error check; the whole message goes to MuseMode.
            Singleton<MuseMode>.Instance.UpdateReturnGift(msg);
        }

        void Fun_117_0(INetData data)
        {
            MuseStateMsg_117_0 msg = new MuseStateMsg_117_0();
            msg.read(data.GetMemoryStream());
            // State data goes straight to MuseMode without a code check.
            Singleton<MuseMode>.Instance.UpdateMuseState(msg);
        }

        void Fun_117_1(INetData data)
        {
            MuseListMsg_117_1 msg = new MuseListMsg_117_1();
            msg.read(data.GetMemoryStream());
            // This list reply and the search reply in Fun_117_19 both feed UpdateMuseList, so each
            // replaces the same list.
            Singleton<MuseMode>.Instance.UpdateMuseList(msg.list);
        }

        void Fun_117_2(INetData data)
        {
            MuseInfoMsg_117_2 msg = new MuseInfoMsg_117_2();
            msg.read(data.GetMemoryStream());
            Singleton<MuseMode>.Instance.UpdateMuseInfo(msg);
        }

        void Fun_117_3(INetData data)
        {
            MuseApplyMsg_117_3 msg = new MuseApplyMsg_117_3();
            msg.read(data.GetMemoryStream());
            // Success needs no notice here; only failures are reported.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        void Fun_117_4(INetData data)
        {
            MuseKnightApplyMsg_117_4 msg = new MuseKnightApplyMsg_117_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The success notice is shown only while MuseMode's museList holds at least one entry.
            if (Singleton<MuseMode>.Instance.museList.Count > 0)
            {
                MessageManager.Show(LanguageManager.GetWord("MuseControl_400"), MessageManager.ShowType.NORMAL);
            }
        }

        void Fun_117_5(INetData data)
        {
            MuseKnightApplyListMsg_117_5 msg = new MuseKnightApplyListMsg_117_5();
            msg.read(data.GetMemoryStream());
            Singleton<MuseMode>.Instance.UpdateKnightApplyList(msg);
        }

        void Fun_117_6(INetData data)
        {
            MuseKnightApplyHandleMsg_117_6 msg = new MuseKnightApplyHandleMsg_117_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Once an application is handled, MuseMode is asked to fetch the knight list again.
            Singleton<MuseMode>.Instance.RefreshKnightList();
        }

        void Fun_117_7(INetData data)
        {
            MuseKnightDelMsg_117_7 msg = new MuseKnightDelMsg_117_7();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Success is reported with a notice only; any list change is left to other replies.
            MessageManager.Show(LanguageManager.GetWord("MuseControl_500"), MessageManager.ShowType.NORMAL);
        }

        void Fun_117_8(INetData data)
        {
            MuseKnightUpMsg_117_8 msg = new MuseKnightUpMsg_117_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("MuseControl_600"), MessageManager.ShowType.NORMAL);
        }

        void Fun_117_9(INetData data)
        {
            MuseKnightInviteMsg_117_9 msg = new MuseKnightInviteMsg_117_9();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("MuseControl_700"), MessageManager.ShowType.NORMAL);
        }

        void Fun_117_10(INetData data)
        {
            MuseKnightInviteTipsMsg_117_10 msg = new MuseKnightInviteTipsMsg_117_10();
            msg.read(data.GetMemoryStream());
            // Invite tips carry no code; the message is passed whole to MuseMode.
            Singleton<MuseMode>.Instance.UpdateKnightInvite(msg);
        }

        void Fun_117_11(INetData data)
        {
            MuseKnightInviteReplyMsg_117_11 msg = new MuseKnightInviteReplyMsg_117_11();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                // As with Fun_117_3, success is silent and only an error is shown.
                return;
            }
        }

        void Fun_117_12(INetData data)
        {
            MuseKnightQuitMsg_117_12 msg = new MuseKnightQuitMsg_117_12();
            msg.read(data.GetMemoryStream());
        }

        void Fun_117_13(INetData data)
        {
            MuseGiftMsg_117_13 msg = new MuseGiftMsg_117_13();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("MuseControl_800"), MessageManager.ShowType.NORMAL);
            // After the notice, DataUpdate is called with 1; Fun_117_14 calls it with 4 after a
            // gift log arrives.
            Singleton<MuseMode>.Instance.DataUpdate(1);
        }

        void Fun_117_14(INetData data)
        {
            MuseGiftLogMsg_117_14 msg = new MuseGiftLogMsg_117_14();
            msg.read(data.GetMemoryStream());
            // The log is stored first, then refreshed for the local player's id from MeVo, then
            // DataUpdate with 4 and the gift log tip check follow in that order.
            Singleton<MuseMode>.Instance.UpdateGiftLog(msg);
            Singleton<MuseMode>.Instance.RefreshGiftLog(MeVo.instance.Id);
            Singleton<MuseMode>.Instance.DataUpdate(4);
            Singleton<MuseMode>.Instance.CheckGiftLogTips();
        }

        void Fun_117_15(INetData data)
        {
            MuseFansMsg_117_15 msg = new MuseFansMsg_117_15();
            msg.read(data.GetMemoryStream());
            // Fan list data goes to MuseMode unchecked.
            Singleton<MuseMode>.Instance.UpdateFansList(msg);
        }

        void Fun_117_16(INetData data)
        {
            MusePassRewardMsg_117_16 msg = new MusePassRewardMsg_117_16();
            msg.read(data.GetMemoryStream());
            Singleton<MuseMode>.Instance.UpdatePassReward(msg);
        }

        void Fun_117_17(INetData data)
        {
            MuseDisbandKnightMsg_117_17 msg = new MuseDisbandKnightMsg_117_17();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                // Success is silent; only an error is shown.
                return;
            }
        }

        void Fun_117_18(INetData data)
        {
            MuseDisbandKnightMsg_117_17 msg = new MuseDisbandKnightMsg_117_17();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // On success MuseMode's RefreshState is called, unlike Fun_117_17, which only reports
            // errors.
            Singleton<MuseMode>.Instance.RefreshState();
        }

        void Fun_117_19(INetData data)
        {
            MuseSearchMsg_117_19 msg = new MuseSearchMsg_117_19();
            msg.read(data.GetMemoryStream());
            // The result list is handed over even when empty, and the not-found notice is then
            // shown as well.
            Singleton<MuseMode>.Instance.UpdateMuseList(msg.list);
            if (msg.list.Count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("MuseControl_900"), MessageManager.ShowType.NORMAL);
            }
        }

        void Fun_117_20(INetData data)
        {
            MuseLastRankMsg_117_20 msg = new MuseLastRankMsg_117_20();
            msg.read(data.GetMemoryStream());
            // Previous rank data goes to MuseMode without a code check.
            Singleton<MuseMode>.Instance.UpdateLastRank(msg);
        }

        void Fun_117_21(INetData data)
        {
            MuseRankMsg_117_21 msg = new MuseRankMsg_117_21();
            msg.read(data.GetMemoryStream());
            // Current rank data is passed to MuseMode's UudataMuseRank unchecked.
            Singleton<MuseMode>.Instance.UudataMuseRank(msg);
        }
    }
}
