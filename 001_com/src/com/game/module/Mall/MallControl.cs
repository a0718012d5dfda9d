/*
 * Handles the server replies for mall purchases, limits, gifting, discounts, payments and
 * first-charge rewards, and sends the matching 29-series requests. NetListener binds each reply
 * command to a handler on AppNet.main, while requests go out on AppNet.gameNet. Each handler reads
 * its message from the data's memory stream. Most handlers then check a code field, where 0 means
 * success and any other value is passed to ErrorCodeManager. State changes are pushed into
 * MallMode, VIPModel and PayView, and several replies end the WaitingView.
 */
using System.IO;
using com.net;
using com.net.interfaces;
using com.game.module.test;
using com.game;
using com.game.Public.Message;
using Proto;
using com.game.cmd;
using UnityEngine;
using com.game.consts;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.Mall;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.VIP;
using com.game.vo;
using com.game.autoroad;
using com.game.data;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.game.utils;
using com.game.Public.LocalVar;
using com.game.module.TreasureBag;
using static com.game.Main;
using LitJson;

namespace com.game.module.Mall
{
public class MallControl : BaseControl<MallControl>
{

	/// <summary>
	/// Each command id gets exactly one handler here. Replies for these ids reach this class only
	/// after this registration has run.
	/// </summary>
	protected override void NetListener ()
	{
		AppNet.main.addCMD (CMD.GAMEMSGID_45_1, Fun_45_1);
		AppNet.main.addCMD (CMD.GAMEMSGID_45_3, Fun_45_3);
		AppNet.main.addCMD (CMD.GAMEMSGID_45_5, Fun_45_5);
		AppNet.main.addCMD (CMD.GAMEMSGID_45_6, Fun_45_6);
		AppNet.main.addCMD (CMD.GAMEMSGID_45_7, Fun_45_7);
		AppNet.main.addCMD (CMD.GAMEMSGID_45_30, Fun_45_30);

		AppNet.main.addCMD (CMD.GAMEMSGID_15_1, Fun_15_1);
		AppNet.main.addCMD (CMD.GAMEMSGID_15_2, Fun_15_2);
		AppNet.main.addCMD (CMD.GAMEMSGID_15_3, Fun_15_3);
		AppNet.main.addCMD (CMD.GAMEMSGID_15_4, Fun_15_4);
		AppNet.main.addCMD (CMD.GAMEMSGID_15_5, Fun_15_5);
		AppNet.main.addCMD (CMD.GAMEMSGID_29_9, this.Fun_29_9);
		AppNet.main.addCMD (CMD.GAMEMSGID_29_10, this.Fun_29_10);
		AppNet.main.addCMD (CMD.GAMEMSGID_45_31, Fun_45_31);
		AppNet.main.addCMD (CMD.GAMEMSGID_45_32, Fun_45_32);
		AppNet.main.addCMD (CMD.GAMEMSGID_29_76, this.Fun_29_76);
		AppNet.main.addCMD (CMD.GAMEMSGID_29_77, this.Fun_29_77);
	
		AppNet.main.addCMD (CMD.GAMEMSGID_15_10, this.Fun_15_10);
		AppNet.main.addCMD (CMD.GAMEMSGID_15_11, this.Fun_15_11);
	}
	//五折购信息
	private void Fun_15_11(INetData data)
	{
		MallDiscountGoodsBuyMsg_15_11 msg = new MallDiscountGoodsBuyMsg_15_11 ();
		msg.read (data.GetMemoryStream ());
		// On failure the error is shown and MallMode keeps its previous discount purchase state.
		if(msg.code!= 0){
			ErrorCodeManager.ShowError (msg.code);
			return;
		}
		Singleton<MallMode> .Instance.UpdateMallDiscountGoodsBuyMsg (msg);
	}
	//五折购信息
	private void Fun_15_10(INetData data)
	{
		MallDiscountGoodsMsg_15_10 msg = new MallDiscountGoodsMsg_15_10 ();
		msg.read (data.GetMemoryStream ());
		// No code check is made; the discount goods data goes to MallMode as received.
		Singleton<MallMode>.Instance.UpdateMallDiscountGoodsMsg (msg);
	}

	private void Fun_15_4 (INetData data)
	{
		MallNoticeGiveMsg_15_4 msg = new MallNoticeGiveMsg_15_4 ();
		msg.read (data.GetMemoryStream ());
		// The colour tag and the friend's name are format arguments 0 and 1 for the localized
		// template.
		MessageManager.Show (string.Format (LanguageManager.GetWord ("MallControl_100"), "[09C600]", msg.friendName), MessageManager.ShowType.NORMAL);
	}

	private void Fun_15_5 (INetData data)
	{
		MallPushGoodsMsg_15_5 msg = new MallPushGoodsMsg_15_5 ();
		msg.read (data.GetMemoryStream ());
		Singleton<MallMode>.Instance.PushGoodsID = msg.id;
		Singleton<MallMode>.Instance.PushGoodsPage = msg.page;
		// The relative countdown becomes an absolute deadline on the Time.time clock. For example,
		// a countdown of 30 received at Time.time 100 is stored as 130.
		Singleton<MallMode>.Instance.PushGoodsCountdown = (float)msg.countdown + Time.time;
	}

	private void Fun_15_3 (INetData data)
	{
		MallGiveGoodsMsg_15_3 msg = new MallGiveGoodsMsg_15_3 ();
		msg.read (data.GetMemoryStream ());
		if( msg.code != 0 ){
			ErrorCodeManager.ShowError (msg.code);
			return;
		}
		// The success message is shown before MallMode records the gift.
		MessageManager.Show (LanguageManager.GetWord ("MallControl_200"), MessageManager.ShowType.NORMAL);
		Singleton<MallMode>.Instance.updateGiftGoods (msg);
	}


	public void Fun_15_1(INetData data)
	{
		MallBuyGoodsMsg_15_1 msg = new MallBuyGoodsMsg_15_1();
		msg.read(data.GetMemoryStream());

		if( msg.code == 0 ){
			Singleton<MallMode>.Instance.updateBuyGoods(msg);
		}
		else{
			ErrorCodeManager.ShowError(msg.code);
		}
	}

	public void Fun_15_2(INetData data)
	{
		MallLimitInfoMsg_15_2 msg = new MallLimitInfoMsg_15_2();
		msg.read(data.GetMemoryStream());
		Singleton<MallMode>.Instance.updateLimitInfo(msg);
		// The waiting screen closes only after the limit info has been stored.
		Singleton<WaitingView>.Instance.CloseView();
	}

	public void Fun_45_3(INetData data)
	{
		PayPayGoodsInfoMsg_45_3 msg = new PayPayGoodsInfoMsg_45_3();
		msg.read(data.GetMemoryStream());
		Singleton<MallMode>.Instance.updatePayInfo(msg);
	}

	public void Fun_45_1(INetData data)
	{
		PayIosVerifyMsg_45_1 msg = new PayIosVerifyMsg_45_1();
		msg.read(data.GetMemoryStream());

		// Only on this build branch is the local pay-confirm flag set to false. The message fields
		// themselves are not used.
		if(GameConst.IsYingYongBao())
		{
			LocalVarManager.SetBool(
				"Tencent_Pay_Need_Confirm",
				false);
		}
	}

	public void Fun_45_6(INetData data)
	{
		PayGioneePayOrderMsg_45_6 msg = new PayGioneePayOrderMsg_45_6();
		msg.read(data.GetMemoryStream());
		Singleton<MallMode>.Instance.GetPayOrderInfo(msg);
	}

	public void Fun_45_7(INetData data)
	{
		PayTwPayOrderMsg_45_7 msg = new PayTwPayOrderMsg_45_7();
		msg.read(data.GetMemoryStream());
		Debug.Log("45_7:" + msg.order);
		// An empty or null order is logged but not passed to the platform.
		if (!string.IsNullOrEmpty(msg.order))
		{
			PlatformInterface.payFeedback(msg.order);
		}
	}

	public void Fun_45_30(INetData data)
	{
		PayTencentPay2Msg_45_30 msg = new PayTencentPay2Msg_45_30();
		msg.read(data.GetMemoryStream());

		if(msg.code == 0)
		{
			// On success the pending order with this id is cleared from PayView.
			Singleton<PayView>.Instance.ClearTencentOrder(msg.orderId);
		}
		else
		{
			ErrorCodeManager.ShowError(msg.code);
		}
	}

	public void Fun_45_31(INetData data)
	{
		PayGpPayMsg_45_31 msg = new PayGpPayMsg_45_31();
		msg.read(data.GetMemoryStream());
		// This handler does not return on error. The SDK always gets feedback, with the code as a
		// string, for example {"productId":…,"code":"0"} on success.
		if (msg.code != 0)
		{
			ErrorCodeManager.ShowError(msg.code);
		}
		JsonData response = new JsonData();
		response["productId"] = msg.productId;
		response["code"] = msg.code.ToString();
		MySDKManager.PayFeedback(JsonMapper.ToJson(response));
	}

	public void Fun_45_32(INetData data)
	{
		PayPayResultMsg_45_32 msg = new PayPayResultMsg_45_32();
		msg.read(data.GetMemoryStream());
		string desc = string.Format (LanguageManager.GetWord ("MallControl_300"), msg.diam);
		// Only a payment of 88 or more diamonds, while the treasure bag is open, also sends
		// request 120_1.
		if( msg.diam >= 88 && Singleton<TreasureBagMode>.Instance.IsOpen )
		{
			Singleton<TreasureBagControl>.Instance.write_120_1 ();
		}
		ConfirmMgr.Instance.ShowOkAlert(desc, "OK", null, string.Empty);
		// Set after the alert, whatever diamond amount was paid.
		Singleton<MallMode>.Instance.IsPay = true;
		if (GameConst.IsFantiVer())
		{
			JsonData response = new JsonData();
			// The diamond count is stored in the JSON as a long.
			response["diam"] = (long)msg.diam;
			MySDKManager.PayFeedback(JsonMapper.ToJson(response));
		}
	}

	public void Fun_45_5(INetData data)
	{
		PayPayCodeMsg_45_5 msg = new PayPayCodeMsg_45_5();
		msg.read(data.GetMemoryStream());
		Singleton<MallMode>.Instance.updateGoodsCode(msg.info1,msg.info2);
	}

	public void Fun_29_9(INetData data)
	{
		GiftVipPayInfoMsg_29_9 msg = new GiftVipPayInfoMsg_29_9();
		msg.read(data.GetMemoryStream());
		Singleton<VIPModel>.Instance.UpdateVipAwardl (msg.vipIds);
		// The first-pay state goes to MallMode with 0 as the second argument.
		Singleton<MallMode>.Instance.updateFirstPayInfo(msg.firstPayState, 0);
	}

	public void Fun_29_10(INetData data)
	{
		GiftGetVipPayRewardMsg_29_10 msg = new GiftGetVipPayRewardMsg_29_10();
		msg.read(data.GetMemoryStream());
		// The waiting screen closes before the code check, so it also closes when the reward
		// fails.
		Singleton<WaitingView>.Instance.CloseView();
		if (msg.code == 0)
		{
			Singleton<MallMode>.Instance.FirstPayRewardSucc();
		}
		else
		{
			ErrorCodeManager.ShowError(msg.code);
		}
	}

	public void OpenView()
	{
		Singleton<MallMainView>.Instance.OpenView();
	}

	public void RequestFirstPayInfo()
	{
		// The reply arrives as command 29_9 and is handled by Fun_29_9.
		MemoryStream data = Module_29.write_29_9();
		AppNet.gameNet.send(data);
	}

	public void GetFirstPayReward(byte type)
	{
		MemoryStream data = Module_29.write_29_10(type);
		AppNet.gameNet.send (data);
	}

	public void AutoRunOpenNpcShop()
	{
		// On map 10000 the NPC is looked up in the loaded map and walked to directly. If it is not
		// found, nothing happens.
		if (MeVo.instance.mapId == 10000)
		{
			BaseDisplay npc = AppMap.Instance.GetNpc("100006");
			if (npc != null)
			{
				AutoRoad.intance.moveTo(npc);
			}
		}
		else
		{
			// From any other map, the path is given as map 10000 plus the NPC id, so AutoRoad
			// routes across maps.
			AutoRoad.intance.moveTo(new RunPathVo(10000, 0, 0, "100006", "n", 1, false), null, false);
		}
	}

	public void Send29_76()
	{
		MemoryStream data = Module_29.write_29_76 ();
		AppNet.gameNet.send (data);
	}

	private void Fun_29_76(INetData receiveData)
	{
		// Here the waiting screen closes before the message is read.
		Singleton<WaitingView>.Instance.CloseView ();
		GiftInitalChargeMsg_29_76 msg = new GiftInitalChargeMsg_29_76();
		msg.read(receiveData.GetMemoryStream());
		Singleton<MallMode>.Instance.UpdateInitalInfo (msg);
	}

	public void Send29_77(byte id)
	{
		MemoryStream data = Module_29.write_29_77 (id);
		AppNet.gameNet.send (data);
	}

	private void Fun_29_77(INetData receiveData)
	{
		Singleton<WaitingView>.Instance.CloseView ();
		GiftInitalChargeRewardMsg_29_77 msg = new GiftInitalChargeRewardMsg_29_77();
		msg.read(receiveData.GetMemoryStream());
		// On success only the reward id is passed on, and MallMode updates its stored first-charge
		// state.
		if (msg.code == 0)
		{
			Singleton<MallMode>.Instance.UpdateInitalReward (msg.id);

		}
		else{
			ErrorCodeManager.ShowError(msg.code);
		}
	}
}
}
