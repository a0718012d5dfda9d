/*
 * Connects the wardrobe screen's actions to the server over message module 72. Each public request
 * method serializes its arguments with Module_72 and sends them on AppNet.gameNet. NetListener
 * registers one reply handler per command id, each id being 72 × 256 plus the handler's suffix
 * (18433 = 72×256+1 for Fun_72_1). Most handlers parse their message, show the error and stop on a
 * nonzero code, and otherwise push the result into the shared ClosetMode singleton. NetListener
 * also makes ClosetMode load its config and register its handlers.
 */
using System.Collections.Generic;
using System.IO;
using Com.Game.Module.Waiting;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Closet
{
	/// <summary>
	/// 衣橱的command控制器
	/// </summary>
	class ClosetControl : BaseControl<ClosetControl>
	{

		private static Effect.EffectCreateCallback cpu;
		protected override void NetListener()
		{
			AppNet.main.addCMD(18433u, Fun_72_1);
			AppNet.main.addCMD(18434u, Fun_72_2);
			AppNet.main.addCMD(18435u, Fun_72_3);
			AppNet.main.addCMD(18436u, Fun_72_4);
			AppNet.main.addCMD(18437u, Fun_72_5);
			AppNet.main.addCMD(18438u, Fun_72_6);
			AppNet.main.addCMD(18439u, Fun_72_7);
			AppNet.main.addCMD(18440u, Fun_72_8);
			Singleton<ClosetMode>.Instance.InitConfig();
			Singleton<ClosetMode>.Instance.RegistHandler();
		}

		/// <summary>
		/// Reply to GetCostInfo: closes the waiting view that GetCostInfo opened, then passes the
		/// cost list to ClosetMode without checking any result code.
		/// </summary>
		void Fun_72_8(INetData receiveData)
		{
			Singleton<WaitingView>.Instance.CloseView();
			var info = new WardrobePourCostMsg_72_8();
			info.read(receiveData.GetMemoryStream());
			Singleton<ClosetMode>.Instance.UpdateInfuseCostInfo(info.list);
		}

		void Fun_72_7(INetData receiveData)
		{
			var info = new WardrobePourMsg_72_7();
			info.read(receiveData.GetMemoryStream());
			if (info.code != 0)
			{
				ErrorCodeManager.ShowError(info.code);
				return;
			}
			Singleton<ClosetMode>.Instance.UpdateInfuse(info.id, info.pourList);
		}

		/// <summary>
		/// Asks the server to infuse wardrobe item id with the given type; the outcome arrives in
		/// Fun_72_7.
		/// </summary>
		public void Infuse(uint id, byte type)
		{
			MemoryStream stream = Module_72.write_72_7(id, type);
			AppNet.gameNet.send(stream);
		}

		/// <summary>
		/// The enum is cast to byte, so its values must fit 0–255; the reply is handled by
		/// Fun_72_1.
		/// </summary>
		public void request1(ClosetDataType type)
		{
			MemoryStream stream = Module_72.write_72_1((byte) type);
			AppNet.gameNet.send(stream);
		}

		/// <summary>
		/// The reply carries no code check here: the whole message goes to ClosetMode.UpdateInfo.
		/// </summary>
		private void Fun_72_1(INetData data)
		{
			var info = new WardrobeInfoMsg_72_1();
			info.read(data.GetMemoryStream());
			Singleton<ClosetMode>.Instance.UpdateInfo(info);
		}

		public void request2(uint id)
		{
			MemoryStream stream = Module_72.write_72_2(id);
			AppNet.gameNet.send(stream);
		}

		private void Fun_72_2(INetData data)
		{
			var info = new WardrobePutonMsg_72_2();
			info.read(data.GetMemoryStream());
			if (info.code != 0)
			{
				ErrorCodeManager.ShowError(info.code);
				return;
			}
			// Wardrobe items of type 4 also set the player's photo frame; the cast to ushort keeps
			// only the low 16 bits of the id.
			SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(info.id);
			if (null != vo && vo.type == 4u)
			{
				MeVo.instance.photoFrameID = (ushort)info.id;
			}
			Singleton<ClosetMode>.Instance.UpdateEquiped(info.id, true);
			MessageManager.Show(LanguageManager.GetWord("ClosetControl_400"), MessageManager.ShowType.NORMAL);
		}

		public void request3(uint id)
		{
			MemoryStream stream = Module_72.write_72_3(id);
			AppNet.gameNet.send(stream);
		}

		/// <summary>
		/// Reply to request3, which takes an item off.
		/// </summary>
		private void Fun_72_3(INetData data)
		{
			var info = new WardrobeTakeoffMsg_72_3();
			info.read(data.GetMemoryStream());
			if (info.code != 0)
			{
				ErrorCodeManager.ShowError(info.code);
				return;
			}
			SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(info.id);
			if (null != vo && vo.type == 4u)
			{
				// Taking off a type-4 item clears the photo frame back to 0.
				MeVo.instance.photoFrameID = 0;
			}
			Singleton<ClosetMode>.Instance.UpdateEquiped(info.id, false);
			// Unlike putting on, the confirmation text only appears while the closet view is open.
			if (Singleton<ClosetView>.Instance.IsOpened)
				MessageManager.Show(LanguageManager.GetWord("ClosetControl_500"), MessageManager.ShowType.NORMAL);
		}

		public void request4(uint id)
		{
			MemoryStream stream = Module_72.write_72_4(id);
			AppNet.gameNet.send(stream);
		}

		private void Fun_72_4(INetData data)
		{
			var info = new WardrobeRenewMsg_72_4();
			info.read(data.GetMemoryStream());
			if (info.code != 0)
			{
				ErrorCodeManager.ShowError(info.code);
				return;
			}
			Singleton<ClosetMode>.Instance.UpdateExpire(info.id, info.expire);
		}

		/// <summary>
		/// Strengthens item id; times and isAutoBuy are passed through unchanged, and the reply is
		/// handled by Fun_72_5.
		/// </summary>
		public void request5(uint id, byte times, bool isAutoBuy)
		{
			MemoryStream stream = Module_72.write_72_5(id, times, isAutoBuy);
			AppNet.gameNet.send(stream);
		}

		private void Fun_72_5(INetData data)
		{
			var info = new WardrobeStrenMsg_72_5();
			info.read(data.GetMemoryStream());
			if (info.code != 0)
			{
				ErrorCodeManager.ShowError(info.code);
				return;
			}
			// When the server reports a doubled result, UI effect "30003" is created and, once
			// loaded, moved to z 60 on the TopUI layer so it draws above the other UI.
			if (1 == info.isDouble)
			{
				//effect
				EffectMgr.Instance.CreateUIEffect(UrlUtils.GetUIEffectUrl("30003"), Vector3.zero, null, true, new Effect.EffectCreateCallback(o => {
					o.transform.localPosition = new Vector3(0, 0, 60);
					NGUITools.SetLayer(o, LayerMask.NameToLayer("TopUI"));
				}), false, true, false);
			}
			//update
			Singleton<ClosetMode>.Instance.UpdateStren(info);
		}

		/// <summary>
		/// Enchants item id, sending the locked positions and the goods spent; the reply updates
		/// the enchant attributes in Fun_72_6.
		/// </summary>
		public void request6(uint id, List<byte> lockPos, List<PKeyValue> goodsCost)
		{
			MemoryStream stream = Module_72.write_72_6(id, lockPos, goodsCost);
			AppNet.gameNet.send(stream);
		}

		private void Fun_72_6(INetData data)
		{
			var info = new WardrobeEnchantMsg_72_6();
			info.read(data.GetMemoryStream());
			if (info.code != 0)
			{
				ErrorCodeManager.ShowError(info.code);
				return;
			}
			Singleton<ClosetMode>.Instance.UpdateFumo(info.id, info.enchantAttr);
		}

		/// <summary>
		/// Opens the waiting view before sending; Fun_72_8 closes it when the cost list arrives.
		/// </summary>
		public void GetCostInfo()
		{
			Singleton<WaitingView>.Instance.OpenView(true, null);
			MemoryStream stream = Module_72.write_72_8();
			AppNet.gameNet.send(stream);
		}
	}
}
