/*
 * Sends compose requests and handles the server's reply. NetListener registers Fun_14_47 for
 * command 3631u, and RequestCompose serializes the equipment list and byte through
 * Module_14.write_14_47 and sends it on gameNet.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using com.game.module.Task;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using Proto;

namespace Assets.Scripts.com.game.module.Alchemy.Compose
{
	internal class ComposeControl : BaseControl<ComposeControl>
	{
		protected override void NetListener()
		{
			base.NetListener();
			AppNet.main.addCMD(3631u, new NetMsgCallback(this.Fun_14_47));
		}

		private void Fun_14_47(INetData receiveData)
		{
			MemoryStream memoryStream = receiveData.GetMemoryStream();
			SmeltCombineMsg_14_47 msg = new SmeltCombineMsg_14_47();
			msg.read(memoryStream);
			// On code 0 the returned id goes to ComposeMode; an id of 0 also shows a message. Any
			// other code is shown through ErrorCodeManager.
			if (msg.code == 0)
			{
				Singleton<ComposeMode>.Instance.OnCompse(msg.id);
				if (msg.id == 0u)
				{
					MessageManager.Show(LanguageManager.GetWord("ComposeView_800"), MessageManager.ShowType.NORMAL);
				}
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		public void RequestCompose(List<PKeyValue> equipList, byte no)
		{
			MemoryStream stream = Module_14.write_14_47(equipList, no);
			AppNet.gameNet.send(stream);
		}
	}
}
