using com.game.module.test;
using com.net.interfaces;

namespace Com.Game.Module.Trump
{
    internal class TrumpMarkControl : BaseControl<TrumpMarkControl>
    {
        protected override void NetListener()
        {
            com.game.AppNet.main.addCMD(9760, Fun_38_32);
        }

        /// <summary>
        /// Reads the server's spirit value and stores it in the mode, which then raises a wakan
        /// refresh.
        /// </summary>
        private void Fun_38_32(INetData data)
        {
            // A fresh message object is filled from the stream for each packet.
            Proto.TrumpSoulMsg_38_32 msg_ = new Proto.TrumpSoulMsg_38_32();
            msg_.read(data.GetMemoryStream());
            Singleton<TrumpMarkMode>.Instance.setWakanValue(msg_.soul);
        }

        public void request28(uint id)
        {
        }

        public void request33(uint id)
        {
        }

        public void RecycleMark(uint id)
        {
        }

        public void ReplaceMark(uint id, byte pos)
        {
        }

        public void UpMark(uint id, byte pos)
        {
        }
    }
}
