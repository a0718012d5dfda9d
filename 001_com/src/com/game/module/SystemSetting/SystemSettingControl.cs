using Assets.Scripts.com.game.module.Map;
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.SystemSetting
{
    /// <summary>The settings kept on the server (module 11): their values go to SystemSettingMode; so do the
    /// lines (instances) of the map that SystemSettingMode asks for (4_32) and switches to (4_33).</summary>
    public class SystemSettingControl : BaseControl<SystemSettingControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x0b01, Fun_11_1);
            AppNet.main.addCMD(0x0420, Fun_4_32);
            AppNet.main.addCMD(0x0421, Fun_4_33);
        }

        private void Fun_11_1(INetData data)
        {
            SettingGetAllMsg_11_1 msg = new SettingGetAllMsg_11_1();
            msg.read(data.GetMemoryStream());
            Singleton<SystemSettingMode>.Instance.OnSettingAll(msg.key, msg.val);
        }

        private void Fun_4_32(INetData data)
        {
            MapInstanceInfoMsg_4_32 msg = new MapInstanceInfoMsg_4_32();
            msg.read(data.GetMemoryStream());
            Singleton<SystemSettingMode>.Instance.MyMap_instance = msg.instanceList;
            Singleton<SystemSettingMode>.Instance.My_instance = msg.myInstance;
            if (Singleton<MapView>.Instance.IsOpened)
            {
                Singleton<MapView>.Instance.UpdateMyInstance();
            }
        }

        /// <summary>A switch to another line: a code other than 0 is shown and the line stays.</summary>
        private void Fun_4_33(INetData data)
        {
            MapSwitchInstanceMsg_4_33 msg = new MapSwitchInstanceMsg_4_33();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<SystemSettingMode>.Instance.My_instance = msg.instance;
        }
    }
}
