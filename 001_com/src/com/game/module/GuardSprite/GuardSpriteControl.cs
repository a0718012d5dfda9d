/*
 * Wires the client side of a request/reply exchange for the guard feature, with eleven handlers.
 * NetListener binds the consecutive command ids 16129 to 16139 to the handlers Fun_63_1 to
 * Fun_63_11, in the same order as the 63-1 to 63-11 labels. Each requestN builds a stream with
 * Module_63 and sends it through AppNet.gameNet. Replies come back asynchronously to the matching
 * handler. Most handlers read a message from the stream and show ErrorCodeManager's error for a
 * non-zero code. On success they hand the result to the GuardSpriteMode singleton, which stores it
 * and notifies listeners.
 */
using System.IO;
using com.game.Public.Message;
using Proto;
using com.net;
using com.net.interfaces;
using com.game;
using com.game.module.test;

namespace com.game.module.GuardSprite
{
	//守护精灵控制模块
	internal class GuardSpriteControl : BaseControl<GuardSpriteControl>
	{
		protected override void NetListener()
		{
			// Each id must stay paired with its handler. A wrong pairing makes a handler parse
			// another command's payload into the wrong message type.
			AppNet.main.addCMD(16129u, Fun_63_1);
			AppNet.main.addCMD(16130u, Fun_63_2);
			AppNet.main.addCMD(16131u, Fun_63_3);
			AppNet.main.addCMD(16132u, Fun_63_4);
			AppNet.main.addCMD(16133u, Fun_63_5);
			AppNet.main.addCMD(16134u, Fun_63_6);
			AppNet.main.addCMD(16135u, Fun_63_7);
			AppNet.main.addCMD(16136u, Fun_63_8);
			AppNet.main.addCMD(16137u, Fun_63_9);
			AppNet.main.addCMD(16138u, Fun_63_10);
			AppNet.main.addCMD(16139u, Fun_63_11);
		}

		public void request1()
		{
			//(63-1)守护信息
			MemoryStream stream = Module_63.write_63_1();
			AppNet.gameNet.send(stream);
		}
		private void Fun_63_1(INetData data)
		{
			// Reply 63-1 has no code check. The full info message always replaces the stored
			// state, even when it comes unrequested from UpdateJinjieMsg.
			var msg = new GuardInfoMsg_63_1();
			msg.read(data.GetMemoryStream());
			Singleton<GuardSpriteMode>.Instance.UpdateGuardinfoMsg(msg);
		}

		public void request2(bool auto)
		{
			//(63-2)守护进阶
			MemoryStream stream = Module_63.write_63_2(auto);
			AppNet.gameNet.send(stream);
		}
		private void Fun_63_2(INetData data)
		{
			var msg = new GuardAdvanceMsg_63_2();
			msg.read(data.GetMemoryStream());
			// The code is checked before any state is touched, so a failed advance leaves the
			// stored advance message as it was.
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<GuardSpriteMode>.Instance.UpdateJinjieMsg(msg);
		}

		public void request3()
		{
			//(63-3)守护资质提升
			MemoryStream stream = Module_63.write_63_3();
			AppNet.gameNet.send(stream);
		}
		private void Fun_63_3(INetData data)
		{
			var msg = new GuardTalentUpMsg_63_3();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<GuardSpriteMode>.Instance.UpdateZiZhiMsg(msg);
		}


		public void request4()
		{
			//(63-4)守护成长丹
			MemoryStream stream = Module_63.write_63_4();
			AppNet.gameNet.send(stream);
		}
		private void Fun_63_4(INetData data)
		{
			var msg = new GuardGrowUpMsg_63_4();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<GuardSpriteMode>.Instance.UpdateGrowUpMsg(msg);
		}

		public void request5(byte skill)
		{
			//(63-5)技能升级
			MemoryStream stream = Module_63.write_63_5(skill);
			AppNet.gameNet.send(stream);
		}
		private void Fun_63_5(INetData data)
		{
			var msg = new GuardSkillUpMsg_63_5();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// Only an update signal is raised here. The skill data itself comes with the separate
			// 63-6 message.
			Singleton<GuardSpriteMode>.Instance.UpdateSkillMsg();
		}
		/// <summary>
		/// No send method exists in this class for 63-6, so this handler only processes incoming
		/// data. It copies the new skill list into the stored guard info.
		/// </summary>
		private void Fun_63_6(INetData data)
		{
			var msg = new GuardSkillUpdateMsg_63_6();
			msg.read(data.GetMemoryStream());
			Singleton<GuardSpriteMode>.Instance.UpdateSkillUpMsg(msg);
		}

		private void Fun_63_7(INetData data)
		{
			// The payload is never read. Reaching this handler is enough to raise the update.
			Singleton<GuardSpriteMode>.Instance.UpdateZFvMsg();
		}

#pragma warning disable 108
		public void request8(byte lvl)
#pragma warning restore 108
		{
			//(63-8)领取进阶奖励
			MemoryStream stream = Module_63.write_63_8(lvl);
			AppNet.gameNet.send(stream);
		}
		private void Fun_63_8(INetData data)
		{
			var msg = new GuardGetAdvanceRewardMsg_63_8();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<GuardSpriteMode>.Instance.UpdatelqjlMsg();
		}


		public void request9(byte lvl)
		{
			//(63-9)更换形象 
			MemoryStream stream = Module_63.write_63_9(lvl);
			AppNet.gameNet.send(stream);
		}
		private void Fun_63_9(INetData data)
		{
			var msg = new GuardChangeFigureMsg_63_9();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<GuardSpriteMode>.Instance.UpdateImage();
		}

		public void request10(uint goodsid)
		{
			//(63-10)守护穿戴装备 
			MemoryStream stream = Module_63.write_63_10(goodsid);
			AppNet.gameNet.send(stream);
		}
		private void Fun_63_10(INetData data)
		{
			var msg = new GuardPutonEquipMsg_63_10();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				// Code 6314 gets a localized message from LanguageManager instead of the generic
				// error display. Every other non-zero code still goes to ErrorCodeManager.
				if (msg.code == 6314)
				{
					MessageManager.Show(LanguageManager.GetWord("GuardSpriteControl_100"), MessageManager.ShowType.NORMAL);
				}
				else
				{
					ErrorCodeManager.ShowError(msg.code);
				}
				return;
			}
			// Both equip and unequip replies end in the same notification. The equipment list
			// itself is not changed by either.
			Singleton<GuardSpriteMode>.Instance.UpdataGuardEquip2();
		}

		public void request11(uint goodsid)
		{
			//(63-11)守护卸下装备  
			MemoryStream stream = Module_63.write_63_11(goodsid);
			AppNet.gameNet.send(stream);
		}
		private void Fun_63_11(INetData data)
		{
			var msg = new GuardPutoffEquipMsg_63_11();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<GuardSpriteMode>.Instance.UpdataGuardEquip2();
		}

	}



}
