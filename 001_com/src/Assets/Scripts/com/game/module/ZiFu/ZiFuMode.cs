/*
 * Holds the ZiFu state taken from incoming message objects: resource info and its holes, the
 * attack match list, paged defense and attack logs, attack rewards and a refine countdown. Each
 * update method stores the data and raises DataUpdate with a code that tells listeners what
 * changed: 1 the whole view, 2 the countdown, 3 the match list, 4 the defense log, 5 the attack
 * log. The countdown runs on a one-second vp_Timer. When it reaches zero it sets zifuInfo.state to
 * 2, the state that ShowTips reports.
 */
using System.Collections.Generic;
using com.game.module.test;
using Proto;
using PCustomDataType;

using com.game.vo;

namespace Assets.Scripts.com.game.module.ZiFu
{
    class ZiFuMode : BaseMode<ZiFuMode>
    {
        public byte ZiFuCommonHoleCount;
        public byte ZiFuDiamHoleCount;

        /// <summary>
        /// Update界面数据状态 - 更新整个界面
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;
        /// <summary>
        /// Update界面数据状态 - 更新倒计时
        /// </summary>
        public readonly int UPDATE_CODE_2 = 2;
        /// <summary>
        /// Update界面数据状态 - 更新资源界面的战斗匹配列表
        /// </summary>
        public readonly int UPDATE_CODE_3 = 3;
        /// <summary>
        /// Update界面数据状态 - 更新资源界面的防守日志列表
        /// </summary>
        public readonly int UPDATE_CODE_4 = 4;
        /// <summary>
        /// Update界面数据状态 - 更新资源界面的进攻日志列表
        /// </summary>
        public readonly int UPDATE_CODE_5 = 5;

        /// <summary>
        /// 资源信息
        /// </summary>
        public ZifuInfoMsg_60_1 zifuInfo = new ZifuInfoMsg_60_1();

        /// <summary>
        /// 资源进攻信息
        /// </summary>
        public ZifuAttackListMsg_60_8 zifuAttackInfo = new ZifuAttackListMsg_60_8();

        /// <summary>
        /// 防守日志信息
        /// </summary>
        public ZifuLogInfoMsg_60_12 zifuDefenseLog = new ZifuLogInfoMsg_60_12();
        /// <summary>
        /// 进攻日志信息
        /// </summary>
        public ZifuLogInfoMsg_60_12 zifuAttackLog = new ZifuLogInfoMsg_60_12();

        /// <summary>
        /// 玩家攻击资源的 奖励可以拿到的物品
        /// </summary>
        public List<PGoodsSimple> ziFuAttackAwards = new List<PGoodsSimple>();

        /// <summary>
        /// 精炼剩余时间  秒
        /// </summary>
        public uint refineLeftTime;
        /// <summary>
        /// 攻击敌人的vo
        /// </summary>
        public PlayerVo enemyPlayerVo;

        public int buyAtkNumMax = 0;

        /// <summary>
        /// 是否显示防守tips
        /// </summary>
        public bool showDefenseTips;

        /// <summary>
        /// True only while zifuInfo.state is 2, the state runLeftTime sets when the countdown ends.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (this.zifuInfo != null)
                {
                    if (this.zifuInfo.state == 2)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 返回资源信息
        /// </summary>
        /// <param name="data"></param>
        public void updateZiFuInfo(ZifuInfoMsg_60_1 data)
        {
            this.zifuInfo = data;
            this.DataUpdate(UPDATE_CODE_1);
        }

        /// <summary>
        /// Only the state is copied here; the remaining time goes through updateLeftTime, so
        /// listeners get code 2 and then code 1.
        /// </summary>
        public void updateZiFuInfo(ZifuStateMsg_60_2 data)
        {
            this.zifuInfo.state = data.state;
            //如果是精炼中，就更新倒计时时间
            updateLeftTime(data.remainTime);
            this.DataUpdate(UPDATE_CODE_1);
        }

        /// <summary>
        /// 返回精炼
        /// </summary>
        /// <param name="message"></param>
        public void startRefineBack(ZifuRefineMsg_60_3 message)
        {
            this.zifuInfo.state = message.state;
            this.zifuInfo.refineNum = message.refineNum;
            this.zifuInfo.refreshCost = message.refreshCost;
            updateLeftTime(message.remainTime);
            this.DataUpdate(UPDATE_CODE_1);

        }

        /// <summary>
        /// 返回收取资源
        /// </summary>
        /// <param name="message"></param>
        public void finishRefineBack(ZifuFinishRefineMsg_60_4 message)
        {
            this.zifuInfo.state = message.state;
            this.DataUpdate(UPDATE_CODE_1);
        }

        /// <summary>
        /// 修改孔信息
        /// </summary>
        /// <param name="posList"></param>
        public void addZifuHole(List<PZifuPos> posList)
        {
            // Appends to the existing hole list, while refreshFinish replaces the list outright.
            this.zifuInfo.posList.AddRange(posList);
            this.DataUpdate(UPDATE_CODE_1);
        }

        public void refreshFinish(ZifuRefreshPosMsg_60_6 data)
        {
            this.zifuInfo.posList = data.posList;
            this.zifuInfo.refreshCost = data.refreshCost;
            this.DataUpdate(UPDATE_CODE_1);
        }

        /// <summary>
        /// 更新剩余时间
        /// </summary>
        /// <param name="time"></param>
        public void updateLeftTime(uint time)
        {
            // A time of 0 is stored and announced with code 2 but starts no timer. For a positive
            // time, any runLeftTime timer is cancelled first so repeated calls do not run two
            // countdowns. runLeftTime is then scheduled every second, with the remaining seconds
            // passed as the repeat count.
            this.refineLeftTime = time;
            if (this.refineLeftTime > 0)
            {
                vp_Timer.CancelAll("runLeftTime");
                vp_Timer.In(1f, this.runLeftTime, (int)this.refineLeftTime, 1f);
            }
            this.DataUpdate(UPDATE_CODE_2);
        }

        /// <summary>
        /// Example: starting at 3, three ticks send code 2 with 2, 1 and 0 left; the last tick also
        /// cancels the timer, sets state 2 and sends code 1.
        /// </summary>
        private void runLeftTime()
        {
            if (this.refineLeftTime > 0)
            {
                --this.refineLeftTime;
                this.DataUpdate(UPDATE_CODE_2);

                if (this.refineLeftTime <= 0)
                {
                    vp_Timer.CancelAll("runLeftTime");
                    this.zifuInfo.state = 2;
                    this.DataUpdate(UPDATE_CODE_1);
                }
            }
        }

        internal void updateAttackListInfo(ZifuAttackListMsg_60_8 message)
        {
            this.zifuAttackInfo = message;
            this.DataUpdate(UPDATE_CODE_3);
        }

        internal void updateAttackList(ZifuRefreshAttackListMsg_60_9 message)
        {
            this.zifuAttackInfo.list = message.list;
            this.DataUpdate(UPDATE_CODE_3);
        }

        /// <summary>
        /// Type 2 is the attack log and any other type the defense log. Page 1 replaces the stored
        /// log, and a page one past the stored page is appended. Any other page is dropped, but the
        /// update code is still raised. Example: stored page 1 of 3 with 10 entries plus a page 2
        /// reply of 10 entries gives 20 entries on page 2, and the view's drag check can then ask
        /// for page 3.
        /// </summary>
        public void updateZifuLog(ZifuLogInfoMsg_60_12 message)
        {
            if (message.type == 2)
            {
                if (message.page == 1)
                {
                    this.zifuAttackLog = message;
                }
                else if (message.page == (zifuAttackLog.page + 1))
                {
                    this.zifuAttackLog.info.AddRange(message.info);
                    this.zifuAttackLog.page = message.page;
                    this.zifuAttackLog.pageSum = message.pageSum;
                }
                this.DataUpdate(UPDATE_CODE_5);
            }
            else
            {
                if (message.page == 1)
                {
                    this.zifuDefenseLog = message;
                }
                else if (message.page == (zifuDefenseLog.page + 1))
                {
                    this.zifuDefenseLog.info.AddRange(message.info);
                    this.zifuDefenseLog.page = message.page;
                    this.zifuDefenseLog.pageSum = message.pageSum;
                }
                this.DataUpdate(UPDATE_CODE_4);
            }
        }

        /// <summary>
        /// 解析玩家攻击资源的 奖励可以拿到的物品
        /// </summary>
        /// <param name="list"></param>
        internal void updateAttackAwards(List<PGoodsSimple> list)
        {
            // Stored without raising DataUpdate, so no listener is told of the change.
            this.ziFuAttackAwards = list;
        }

        public void createEnemyVo(ZifuAttackMsg_60_10 msg)
        {
            // ZiFuFightHelpClass builds the enemy PlayerVo; only the result is kept here.
            this.enemyPlayerVo = ZiFuFightHelpClass.Instance.createEnemyVo(msg);
        }
    }
}
