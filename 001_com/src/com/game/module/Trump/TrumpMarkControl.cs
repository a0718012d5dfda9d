using com.game.module.test;
using com.net.interfaces;

namespace Com.Game.Module.Trump
{
    internal class TrumpMarkControl : BaseControl<TrumpMarkControl>
    {
        protected override void NetListener()
        {
            com.game.AppNet.main.addCMD(9755, Fun_38_27);
            com.game.AppNet.main.addCMD(9756, Fun_38_28);
            com.game.AppNet.main.addCMD(9760, Fun_38_32);
        }

        /// <summary>
        /// The free summon's time left and price; a price of 0 is what the free-summon red dot
        /// reads (TrumpMarkMode.isMarkFree), so its views are told with UPDATE_RED.
        /// </summary>
        private void Fun_38_27(INetData data)
        {
            Proto.TrumpMarksInfoMsg_38_27 msg_ = new Proto.TrumpMarksInfoMsg_38_27();
            msg_.read(data.GetMemoryStream());
            TrumpMarkMode mode = Singleton<TrumpMarkMode>.Instance;
            mode.remainTime = msg_.remainTime;
            mode.price = msg_.price;
            mode.DataUpdate(mode.UPDATE_RED);
        }

        /// <summary>A summoned mark of the trump msg_.id, or the refusal's error text.</summary>
        private void Fun_38_28(INetData data)
        {
            Proto.TrumpCallMarkMsg_38_28 msg_ = new Proto.TrumpCallMarkMsg_38_28();
            msg_.read(data.GetMemoryStream());
            if (msg_.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg_.code);
                return;
            }
            Singleton<TrumpMarkMode>.Instance.summomMarkSucced(msg_.id, msg_.markId);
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
