/*
 * Receives the server's off-hook messages and sends off-hook requests. NetListener registers three
 * command handlers, each of which decodes the payload and passes the result to OffHookMode. The
 * public methods build module-3 messages and send them on the game connection.
 */
namespace Com.Game.Module.OffHook
{
    using com.game;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.net;
    using com.net.interfaces;
    using Proto;
    using System.IO;
    using System.Runtime.CompilerServices;

    public class OffHookControl : BaseControl<OffHookControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x338, new NetMsgCallback(this.Fun_3_56));
            AppNet.main.addCMD(0x339, new NetMsgCallback(this.Fun_3_57));
            AppNet.main.addCMD(0x33c, new NetMsgCallback(this.Fun_3_60));
        }

        private void Fun_3_56(INetData data)
        {
            RoleOffHookUpdateMsg_3_56 _offhook = new RoleOffHookUpdateMsg_3_56();
            _offhook.read(data.GetMemoryStream());
            // Only the time field is passed on to OffHookMode.
            Singleton<OffHookMode>.Instance.UpdateHook(_offhook.time);
        }

        private void Fun_3_57(INetData data)
        {
            RoleOffHookInfoMsg_3_57 _msg = new RoleOffHookInfoMsg_3_57();
            _msg.read(data.GetMemoryStream());
            Singleton<OffHookMode>.Instance.UpdateInfo(_msg);
        }

        /// <summary>
        /// Reply to RequestGetGoods: a nonzero code shows that error, and only code 0 clears the
        /// stored goods in OffHookMode.
        /// </summary>
        private void Fun_3_60(INetData data)
        {
            RoleGetOffHookRewardMsg_3_60 _msg = new RoleGetOffHookRewardMsg_3_60();
            _msg.read(data.GetMemoryStream());
            if (_msg.code != 0)
            {
                ErrorCodeManager.ShowError(_msg.code);
            }
            else
            {
                Singleton<OffHookMode>.Instance.DeleteGoods();
            }
        }

        public void RequestGetGoods()
        {
            MemoryStream stream = Module_3.write_3_60();
            AppNet.gameNet.send(stream);
        }

        public void RequsetOffHookInfo()
        {
            // The info that comes back is decoded by Fun_3_57 and stored through
            // OffHookMode.UpdateInfo.
            MemoryStream stream = Module_3.write_3_57();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Sends the player's remind choice as module-3 message 61.
        /// </summary>
        public void OffTimeIsRemind(bool isRemind)
        {
            MemoryStream stream = Module_3.write_3_61(isRemind);
            AppNet.gameNet.send(stream);
        }
    }
}
