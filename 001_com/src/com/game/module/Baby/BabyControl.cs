/*
 * Connects the baby feature to the server: it registers response handlers for four command ids and
 * sends requests for baby info, feeding and reward claiming. Every request opens the WaitingView
 * before sending. Handlers for info, feeding and reward responses close it, while the level-update
 * handler does not. Each handler parses its message from the payload stream and passes the result
 * to BabyMode.
 */
using Proto;
using com.game.module.test;
using System.IO;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using com.net.interfaces;

namespace com.game.module.Baby
{
    class BabyControl : BaseControl<BabyControl>
    {
        #region 网络监听

        protected override void NetListener()
        {
            AppNet.main.addCMD(19718u, Fun_77_6);
            AppNet.main.addCMD(19719u, Fun_77_7);
            AppNet.main.addCMD(19720u, Fun_77_8);
            AppNet.main.addCMD(19721u, Fun_77_9);
        }

        void Fun_77_6(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();

            // The message is read straight from the payload stream, so its field order must match
            // what the server sends for this command.
            LoveBabyInfoMsg_77_6 msg = new LoveBabyInfoMsg_77_6();
            msg.read(data.GetMemoryStream());

            Singleton<BabyMode>.Instance.UpdataBabyInfo(msg);
        }

        void Fun_77_7(INetData data)
        {
            LoveUpdateBabyLevelMsg_77_7 msg = new LoveUpdateBabyLevelMsg_77_7();
            msg.read(data.GetMemoryStream());

            Singleton<BabyMode>.Instance.UpdataBabyLevel(msg);
        }

        void Fun_77_8(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();

            LoveFeedBabyMsg_77_8 msg = new LoveFeedBabyMsg_77_8();
            msg.read(data.GetMemoryStream());

            // A nonzero code shows the error and skips all mode updates; the waiting view was
            // already closed above, so the player is not left blocked.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            else
            {
                // After BabyMode is updated, the feed type is also used as the config row id, and
                // that row's exp value fills the success message.
                Singleton<BabyMode>.Instance.OnFeedOK(msg.type);

                SysLoveBabyRrainVo vo = BaseDataMgr.instance.GetDataById<SysLoveBabyRrainVo>(msg.type);

                MessageManager.Show(string.Format(LanguageManager.GetWord("BabyControl_100"),
                    vo.exp), MessageManager.ShowType.NORMAL);
            }

        }

        void Fun_77_9(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();

            LoveBabyLevelRewardMsg_77_9 msg = new LoveBabyLevelRewardMsg_77_9();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            else
            {
                // On success only the claimed level is passed on, and BabyMode records that reward
                // as taken.
                Singleton<BabyMode>.Instance.UpdataReward(msg.level);
            }
        }
        #endregion

        #region 网络请求

        /// <summary>
        /// 请求娃娃信息
        /// </summary>
        public void GetBabyInfo()
        {
            // Opening the waiting view first blocks input until Fun_77_6 closes it when the reply
            // arrives.
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = Module_77.write_77_6();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 喂养
        /// </summary>
        /// <param name="type">饲料id</param>
        public void Feed(byte type)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = Module_77.write_77_8(type);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        /// <param name="level">奖励等级</param>
        public void GetReward(byte level)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = Module_77.write_77_9(level);
            AppNet.gameNet.send(stream);
        }
        #endregion
    }
}
