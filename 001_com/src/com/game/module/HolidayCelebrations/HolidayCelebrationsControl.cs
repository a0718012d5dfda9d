/*
 * Sends the holiday task requests and handles their replies. NetListener binds the two message
 * types to their decoders, and the request methods write and send the matching module 29 messages.
 * Each reply is read and passed on to HolidayCelebrationsMode.
 */
using com.net;
using Proto;
using System.IO;
using com.net.interfaces;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.HolidayCelebrations;
using com.game.module.test;
namespace com.game.module.HolidayCelebrations
{
	public class HolidayCelebrationsControl:BaseControl<HolidayCelebrationsControl>
	{
		protected override void NetListener()
		{
			AppNet.main.addCMD((ushort)EnumMsgType.GiftHolidayTaskMsg, Fun_29_100);
			AppNet.main.addCMD((ushort)EnumMsgType.GiftHolidayTaskRewardMsg, Fun_29_101);
		}
		public void requestGiftHolidayTaskMsg()
		{
			MemoryStream msg=Module_29.write_29_100();
			AppNet.gameNet.send(msg);
		}

		private void Fun_29_100(INetData data)
		{
			GiftHolidayTaskMsg_29_100 msg=new GiftHolidayTaskMsg_29_100();
			msg.read(data.GetMemoryStream());
			Singleton<HolidayCelebrationsMode>.Instance.UpdateGiftHolidayTaskMsg(msg);
		}
		public void requestGiftHolidayTaskRewardMsg(uint id ,byte index)
		{
			MemoryStream msg=Module_29.write_29_101(id,index);
			AppNet.gameNet.send(msg);
		}

		private void Fun_29_101(INetData data)
		{
			GiftHolidayTaskRewardMsg_29_101 msg=new GiftHolidayTaskRewardMsg_29_101();
			msg.read(data.GetMemoryStream());
			// A nonzero code shows the error and leaves the mode untouched; only code 0 updates
			// it.
			if (msg.code!=0)
			{
                Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
			else
			{
				Singleton<HolidayCelebrationsMode>.Instance.UpdateGiftHolidayTaskRewardMsg(msg);
			}
		}
	}
}
