using System;
using com.game.module.Hotfix;
using com.net.interfaces;

namespace com.game.module.test
{
    /// <summary>
    /// The commands the Lua scripts handle: each one the scripts describe is registered, read into
    /// a Lua table and handed to MyXLua.HandleProptoMsg; SendMessage writes a Lua message. With no
    /// Lua environment started (no script ships) it registers nothing.
    /// </summary>
    public class BaseLuaControl : BaseControl<BaseLuaControl>
    {
        protected override void NetListener()
        {
            if (MyXLua.luaenv == null)
            {
                return;
            }
            DataUtil.InitProtoDescride();
            foreach (string cmd in DataUtil.receiveDesc.Keys)
            {
                string[] ids = cmd.Split(DataUtil.split2, StringSplitOptions.RemoveEmptyEntries);
                string name = cmd;
                AppNet.main.addCMD((uint) (byte.Parse(ids[0]) << 8 | byte.Parse(ids[1])), data => this.OnLuaMessage(name, data));
            }
        }

        private void OnLuaMessage(string cmd, INetData data)
        {
            XLua.LuaTable msg = MyXLua.luaenv.NewTable();
            DataUtil.ReadReceiveMsg(cmd, msg, data.GetMemoryStream());
            MyXLua.HandleProptoMsg(cmd, msg);
        }

        public void SendMessage(string cmd, object obj)
        {
            AppNet.gameNet.send(DataUtil.WriteSendMsg(cmd, obj));
        }
    }
}
