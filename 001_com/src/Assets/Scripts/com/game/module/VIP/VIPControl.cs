/*
 * Keeps the VIP state in step with the server: the public senders write requests through
 * Module_32, and the handlers registered in NetListener decode each reply and update VIPModel,
 * MallMode, MeVo or VIPView. The enjoy reply handler itself calls getVipInfo, so every enjoy reply
 * is followed by a fresh info request and its reply.
 */
namespace Assets.Scripts.com.game.module.VIP
{
    using System;

    using global::com.game;
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.main;
    using global::com.game.module.Mall;
    using global::com.game.module.test;
    using global::com.game.Public.Confirm;
    using global::com.game.Public.Message;
    using global::com.game.vo;
    using global::com.net.interfaces;

    using Proto;

    public class VIPControl : BaseControl<VIPControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x2001, Fun_32_1);
            AppNet.main.addCMD(0x2002, Fun_32_2);
            AppNet.main.addCMD(0x2003, Fun_32_3);
        }

        public void getVipInfo()
        {
            var stream = Module_32.write_32_1();
            AppNet.gameNet.send(stream);
        }

        public void enjoyVIP()
        {
            var stream = Module_32.write_32_3();
            AppNet.gameNet.send(stream);
        }

        public void getReward(byte vipLevel)
        {
            var stream = Module_32.write_32_2(vipLevel);
            AppNet.gameNet.send(stream);
        }

        private void Fun_32_1(INetData data)
        {
            VipInfoMsg_32_1 msg = new VipInfoMsg_32_1();
            msg.read(data.GetMemoryStream());
			// A stored exp of zero counts as not yet loaded, so the first info reply updates state
			// without showing a gain message.
			if (Singleton<VIPModel>.Instance.exp > 0)
			{
				if (msg.exp > Singleton<VIPModel>.Instance.exp)
				{
                    // In this mode the method returns here, before the new level and exp are
                    // stored below.
                    if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
                    {
                       return;
                    }
					string text = LanguageManager.GetWord("VIPControl_100");
					// Both values are unsigned and this runs only when msg.exp is larger, so the
					// difference is positive: stored 100 and reply 150 show the text followed by
					// 50.
					uint num = msg.exp - Singleton<VIPModel>.Instance.exp;
					MessageManager.Show(text + num, MessageManager.ShowType.FAST);

                }
            }
			// Compared with the old level before it is overwritten, so the mall limit refresh
			// happens only on a level change.
			if (Singleton<VIPModel>.Instance.vipLevel != msg.vip)
			{
				Singleton<MallMode>.Instance.ApplyLimitInfo(2, true);
			}
			Singleton<Com.Game.Module.Boss.HellBossControl>.Instance.Send_8_65();
			Singleton<VIPModel>.Instance.vipLevel = msg.vip;
			Singleton<VIPModel>.Instance.exp = msg.exp;
			MeVo.instance.vip = msg.vip;
			Singleton<VIPModel>.Instance.UpdateVipInfo();
			Singleton<MallMode>.Instance.VipUp();
		}

        private void Fun_32_2(INetData data)
        {
            VipGetRewardMsg_32_2 msg = new VipGetRewardMsg_32_2();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // The duplicate check keeps each claimed level in awardState once, even if the
                // same reply arrives twice.
                if (!Singleton<VIPModel>.Instance.awardState.Contains(msg.vip))
                {
                    Singleton<VIPModel>.Instance.awardState.Add(msg.vip);
                }
                Singleton<VIPView>.Instance.updateAwardState(msg.vip);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_32_3(INetData data)
        {
            VipGetEnjoyMsg_32_3 msg = new VipGetEnjoyMsg_32_3();
            msg.read(data.GetMemoryStream());
            getVipInfo();
            // A remaining time above zero is kept; only an expired or unset time takes the server
            // value.
            if (Singleton<VIPModel>.Instance.enjoyVipRemainTime <= 0)
            {
                Singleton<VIPModel>.Instance.enjoyVipRemainTime = msg.remianTime;
            }
			SysVipInfoVo VIPInfoVo = BaseDataMgr.instance.GetVIPInfoVo(4u);
			// Hides the supplement only when the request succeeded, no time remains, exp is below
			// the threshold of the 4u entry, and the top-left tip is visible.
			if (msg.code == 0 && msg.remianTime == 0 && Singleton<VIPModel>.Instance.exp < VIPInfoVo.exp && Singleton<VIPModel>.Instance.enjoyVipRemainTime <= 0U && Singleton<MainTopLeftView>.Instance.VipTips.activeSelf)
			{
				Singleton<VIPModel>.Instance.isShowSup = false;
			}
			if (msg.remianTime > 0 && Singleton<VIPModel>.Instance.exp < VIPInfoVo.exp)
			{
				Singleton<VIPModel>.Instance.isShowSup = true;
				Singleton<VIPModel>.Instance.UpdateVipSupInfo();
			}
		}

        public void OpenVipConfirm(int needVip)
        {
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("VIPControl_200") + needVip + LanguageManager.GetWord("VIPControl_300"), "BUY_VIGOUR", new ClickCallback(this.vipConfirmCallBack), LanguageManager.GetWord("VIPControl_400"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void vipConfirmCallBack()
        {
            // Closes every open view first so VIPView opens alone, on page 0.
            ViewManager.CloseAllView(false, null);
            Singleton<VIPView>.Instance.OpenView(0);
        }
    }
}
