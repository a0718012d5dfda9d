/*
 * Sends Module_43 requests over the game connection and decodes three kinds of reply into the
 * StateLevelModel singleton. NetListener must run before any reply is handled. Each handler builds
 * its message object, reads it from the packet stream and passes its fields to the model. Reward
 * replies with a non-zero code go to ErrorCodeManager instead of the model.
 */
using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using System.IO;
using Proto;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.StateLevel
{
    public class StateLevelControl:BaseControl<StateLevelControl>
    {
        /// <summary>
        /// Commands 11009 to 11011 reply to Module_43 messages 1 to 3.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(11009,Fun_43_1);
            AppNet.main.addCMD(11010, Fun_43_2);
            AppNet.main.addCMD(11011, Fun_43_3);
        }

        /// <summary>
        /// Takes no arguments; the reply is decoded by Fun_43_1.
        /// </summary>
        public void requestLevelInfo()
        {
            MemoryStream buff = Module_43.write_43_1();
            AppNet.gameNet.send(buff);
        }

        /// <summary>
        /// The byte type is sent as is, and the Fun_43_3 reply carries a type back to the model
        /// with the new state.
        /// </summary>
        public void requestGetReward(byte type)
        {
            MemoryStream buff = Module_43.write_43_3(type);
            AppNet.gameNet.send(buff);
        }

        private void Fun_43_1(INetData data)
        {
            LevelInfoMsg_43_1 msg = new LevelInfoMsg_43_1();
            msg.read(data.GetMemoryStream());
            // The full reply carries an id together with typeInfo and uses the two-argument model
            // overload. The update reply in Fun_43_2 passes typeInfo alone.
            Singleton<StateLevelModel>.Instance.updateLevelInfo(msg.id, msg.typeInfo);
        }

        private void Fun_43_2(INetData data)
        {
            LevelInfoUpdateMsg_43_2 msg = new LevelInfoUpdateMsg_43_2();
            msg.read(data.GetMemoryStream());
            Singleton<StateLevelModel>.Instance.updateLevelInfo(msg.typeInfo);
        }

        private void Fun_43_3(INetData data) 
        {
            LevelGetRewardMsg_43_3 msg = new LevelGetRewardMsg_43_3();
            msg.read(data.GetMemoryStream());
            // Code 0 means success and updates the model with state and type. Any other code only
            // shows the error, and the model keeps its previous reward state.
            if (msg.code == 0)
            {
                Singleton<StateLevelModel>.Instance.updateLevelReward(msg.state, msg.type);
            }
            else {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// 过关成功后请求领奖励
        /// </summary>
        public void requestDujieSucced(uint mapId)
        {
            // The cleared map's id is the only payload of message 4.
            MemoryStream buff = Module_43.write_43_4(mapId);
            AppNet.gameNet.send(buff);
        }
    }
}
