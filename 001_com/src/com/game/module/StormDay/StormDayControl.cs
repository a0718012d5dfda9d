/*
 * Requests storm day data from the server and passes the reply to the mode. GetInfo sends the
 * 29_103 request. The handler registered for command 7527 parses the reply and hands it to
 * StormDayMode, which stores it and notifies listeners.
 */
using System.IO;
using com.game.module.test;
using Proto;
using com.net;
using com.net.interfaces;

namespace com.game.module.StormDay
{
	public class StormDayControl : BaseControl<StormDayControl>
	{
		protected override void NetListener()
		{
			AppNet.main.addCMD(7527, Fun_29_103);
		}

        private void Fun_29_103(INetData data)
        {
            GiftStormDayMsg_29_103 cmd = new GiftStormDayMsg_29_103();
            // The message must be read from the stream before it is passed on, so that its list is
            // filled.
            cmd.read(data.GetMemoryStream());
            StormDayMode.Instance.UpdateStormDayInfo(cmd);
        }

		public void GetInfo()
		{
			MemoryStream stream = Module_29.write_29_103();
			AppNet.gameNet.send(stream);
		}
	}
}
