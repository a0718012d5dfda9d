/*
 * Holds the client-side state of a timed activity: its level table, the player's progress, and
 * absolute end and free-count timestamps. UpdateGodTreeData stores the activity data, marks the
 * activity active and then asks GodTreeControl for player info, which arrives in
 * UpdateGodTreeInfo. The watering and level-reward handlers change pGodTreeInfo in place, so that
 * info must already be stored. Each handler sets NeedReCheckTips so that ShowTips rescans lazily,
 * then notifies listeners with its own update code.
 */
using System.Collections.Generic;
using Proto;
using com.game.module.SystemData;

namespace com.game.module.GodTree
{
    class GodTreeMode : com.game.module.test.BaseMode<GodTreeMode>
    {
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        private bool isShowTips = false;//本地小红点逻辑

        public PCustomDataType.PGodtreeData pGodTreeData;

        public int activityOverTime;//活动结束时间
        public List<PCustomDataType.PGodtreeLvl> pGodTreeDatalist = new List<PCustomDataType.PGodtreeLvl>();
        private bool isactivity = false;//初始化赋值false,该活动是否开启
        public PCustomDataType.PGodtreeInfo pGodTreeInfo;//玩家相关的信息
        public int FreeCountTime;//免费次数倒计时
        public bool IsFree;//是否有免费次数
        public bool up = false;//升级后的红点
        public bool ShowGodTree
        {
            // Shown only when the panel's open level is met, the activity is active and its end is
            // still ahead, e.g. end 4600 with now 4599 gives true.
            get { return OpenLevelLimitManager.CheckOpenState(com.game.module.test.Singleton<GodTreeView>.Instance.panelID, false) && isactivity && activityOverTime > ServerTime.Instance.Timestamp; }
        }
        public override bool ShowTips
        {
            get
            {
                if (!isactivity || pGodTreeInfo == null)
                    return false;
                // The free-count check runs before the cache, so a due free count returns true
                // without a rescan.
                if ((com.game.module.test.Singleton<GodTreeMode>.Instance.pGodTreeInfo.isFreeEmpty == 1) && (com.game.module.test.Singleton<GodTreeMode>.Instance.FreeCountTime <= ServerTime.Instance.Timestamp))
                {
                    return true;
                }

                // Otherwise the cached isShowTips is reused until some update flags a recheck.
                if (NeedReCheckTips)
                {
                    isShowTips = false;
                    for (int i = 0; i < pGodTreeDatalist.Count; i++)
                    {
                        // A level counts when it has rewards, the player has reached it and it is
                        // not yet claimed, e.g. player level 3, claimed [1], entry level 2 with
                        // rewards shows the tip.
                        if (pGodTreeDatalist[i].lvlReward.Count > 0 && pGodTreeDatalist[i].lvl <= pGodTreeInfo.lvl && !pGodTreeInfo.lvlReward.Contains(pGodTreeDatalist[i].lvl))
                        {
                            isShowTips = true;
                            break;
                        }
                    }
                    NeedReCheckTips = false;
                }
                return isShowTips;
            }
        }
        private bool _needReCheckTips;
        public bool NeedReCheckTips
        {
            get { return _needReCheckTips; }
            set { this._needReCheckTips = value; }
        }

        public void UpdateGodTreeData(Proto.GodtreeDataMsg_122_1 msg)
        {
            if (msg.list.Count > 0)
            {
                pGodTreeData = msg.list[0];
                pGodTreeDatalist = pGodTreeData.list;
                // The server's remaining seconds become an absolute time, e.g. 3600 left at
                // timestamp 1000 gives 4600.
                activityOverTime = (int)msg.list[0].time + ServerTime.Instance.Timestamp;  //活动结束时间/*通过返回值得到的结束离开的秒数再加上客户端当前时间*/ 

                isactivity = true;
                com.game.module.test.Singleton<GodTreeControl>.Instance.requestPGodtreeInfo();
            }
            else
            {
                // With no data the activity is inactive, so both ShowTips and ShowGodTree return
                // false.
                isactivity = false;
            }
            DataUpdate(UPDATE_CODE_1);
        }

        public void UpdateGodTreeInfo(Proto.GodtreeInfoMsg_122_2 msg)
        {
            if (msg.list.Count <= 0)
            {
                // An empty reply keeps the earlier pGodTreeInfo but still forces a rescan.
                NeedReCheckTips = true;
                return;
            }
            pGodTreeInfo = msg.list[0];
            // Same conversion as activityOverTime, from seconds left to an absolute timestamp.
            FreeCountTime = pGodTreeInfo.freeTime + ServerTime.Instance.Timestamp;   //免费次数回复时间倒计时
            if (pGodTreeInfo.isFreeEmpty == 1 && pGodTreeInfo.freeTime == 0)
            {
                IsFree = true;
            }
            else
            {
                IsFree = false;
            }
            IsFree = false;
            NeedReCheckTips = true;
            DataUpdateWithParam(UPDATE_CODE_2);
        }
        //浇水后的更新
        public void UpdateGodTreeWater(Proto.GodtreeWaterMsg_122_3 msg)
        {
            // up records whether watering changed the level, for the post-upgrade dot.
            if (msg.list[0].lvl != pGodTreeInfo.lvl)
            {
                up = true;
            }
            else{
                up = false;
            }
            pGodTreeInfo.lvl = msg.list[0].lvl;
            pGodTreeInfo.exp = msg.list[0].exp;
            NeedReCheckTips = true;
            DataUpdateWithParam(UPDATE_CODE_3);
        }
        //领取阶段奖励后的回调
        public void UpdateGodTreeLvlReWard(Proto.GodtreeLvlRewardMsg_122_4 msg)
        {
            // The claimed level drops out of the ShowTips scan at the next recheck.
            pGodTreeInfo.lvlReward.Add(msg.lvl);
            NeedReCheckTips = true;
            DataUpdateWithParam(UPDATE_CODE_4);
        }
    }
}
