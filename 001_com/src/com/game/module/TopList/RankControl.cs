/*
 * Sends the ranking requests of module 20 and routes the replies into RankMode. A page request
 * goes out through SendRequestForRankInfo and returns through Fun_20_1; the activity list goes out
 * through Send20_2 and returns through Fun_20_2; a goal reward claim goes out through Send20_4 and
 * returns through Fun_20_4. Goal states from 20_3 and claim results from 20_4 feed the same
 * RankMode method, the latter only on a zero code.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.TopList
{
    /// <summary>The rankings (module 20): a page of a ranking, the ranking activities and their goals, into RankMode.</summary>
    public class RankControl : BaseControl<RankControl>
    {
        protected override void NetListener()
        {
            // Command ids are 20 × 256 plus the sub-number: 0x1401 = 0x1400 + 1 for 20_1.
            AppNet.main.addCMD(0x1401, Fun_20_1);
            AppNet.main.addCMD(0x1402, Fun_20_2);
            AppNet.main.addCMD(0x1403, Fun_20_3);
            AppNet.main.addCMD(0x1404, Fun_20_4);
        }

        public void SendRequestForRankInfo(ushort type, byte page, bool isNormal)
        {
            // type picks the ranking and page the page wanted; isNormal is passed on to 20_1 as it
            // is.
            AppNet.gameNet.send(Module_20.write_20_1(type, page, isNormal));
        }

        public void Send20_2()
        {
            AppNet.gameNet.send(Module_20.write_20_2());
        }

        public void Send20_4(uint rankType)
        {
            AppNet.gameNet.send(Module_20.write_20_4(rankType));
        }

        /// <summary>An activity's ranking (20032) is kept under its ranking's own type (32).</summary>
        private void Fun_20_1(INetData data)
        {
            RankInfoMsg_20_1 msg = new RankInfoMsg_20_1();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Types below 10000 pass unchanged, so a plain 32 and 20032 both land under 32.
            Singleton<RankMode>.Instance.SetRankInfo(msg.type % 10000, msg);
        }

        private void Fun_20_2(INetData data)
        {
            RankOpenActivityMsg_20_2 msg = new RankOpenActivityMsg_20_2();
            msg.read(data.GetMemoryStream());
            Singleton<RankMode>.Instance.OpenServerActivity(msg);
        }

        private void Fun_20_3(INetData data)
        {
            RankUpdateGoalStateMsg_20_3 msg = new RankUpdateGoalStateMsg_20_3();
            msg.read(data.GetMemoryStream());
            Singleton<RankMode>.Instance.TopListActivitiesRewardState(msg);
        }

        private void Fun_20_4(INetData data)
        {
            RankGetGoalRewardMsg_20_4 msg = new RankGetGoalRewardMsg_20_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<RankMode>.Instance.TopListActivitiesRewardState(msg);
        }
    }
}
