using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.SystemSetting
{
    /// <summary>The settings kept on the server (module 11): their values go to SystemSettingMode.</summary>
    public class SystemSettingControl : BaseControl<SystemSettingControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x0b01, Fun_11_1);
        }

        private void Fun_11_1(INetData data)
        {
            SettingGetAllMsg_11_1 msg = new SettingGetAllMsg_11_1();
            msg.read(data.GetMemoryStream());
            Singleton<SystemSettingMode>.Instance.OnSettingAll(msg.key, msg.val);
        }
    }
}
