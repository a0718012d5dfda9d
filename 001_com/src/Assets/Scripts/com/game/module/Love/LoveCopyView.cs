/*
 * Drives the couple-dungeon lobby panel: it shows the current monster wave, both partners, the
 * score and the reward tier, and offers rank, reward-preview and enter buttons. Its data comes
 * from LoveMode's copyInfo and rankList. When LoveMode raises dataUpdated with code 33, Handler
 * calls UpdateInfo, which refreshes the labels and resets the local countdown copyDownTime from
 * copyInfo.time. Update then decrements that copy about once a second while state is 1, and
 * GoOnClick reads it to decide whether entering is still allowed. The rank and preview panels
 * build their rows on demand, reusing grid children named by index.
 */
using Com.Game;
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using Com.Game.Module.Friend;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Friend;
using Com.Game.Module.Manager;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Love
{
    /// <summary>
    /// Init must run before any other member, because every other method uses the widgets and
    /// tables it caches.
    /// </summary>
    public class LoveCopyView : BaseView<LoveCopyView>
    {
        /// <summary>
        /// Partner's friend record, looked up by MeVo.instance.loveId in UpdateInfo. UpdateInfo
        /// reads it only when the player is not single; the wait panel in GoOnClick also reads it.
        /// </summary>
        PRelationInfo loveVo;

        SysMonsterVo monsterVo;
        SysLoveFightRankVo rankVo;
        SysLoveFightRewardVo rewardVo;

        /// <summary>
        /// Fight row for the wave being shown; its monster field selects monsterVo.
        /// </summary>
        SysLoveFightVo fightVo;

        /// <summary>
        /// Score-tier reward table, loaded once in Init. UpdateInfo picks one tier from it and
        /// PreOnClick lists all of it.
        /// </summary>
        List<SysLoveFightRewardVo> rewardList = new List<SysLoveFightRewardVo>();
        /// <summary>
        /// Rank reward table. RankOnClick builds one row per entry, however many ranked pairs
        /// rankList holds.
        /// </summary>
        List<SysLoveFightRankVo> rankRewardList = new List<SysLoveFightRankVo>();

        UILabel lab_downTime;
        UILabel lab_dogTime;

        public override bool isDestroy { get { return false;} }

        UILabel lab_total;
        UILabel lab_times;
        UILabel lab_maxTimes;

        UILabel lab_myName;
        UILabel lab_myFight;

        UILabel lab_loveName;
        UILabel lab_loveFight;

        UILabel lab_dogName, lab_dogLvl;
        Button btn_rank, btn_pre, btn_go;
        UISprite spr_dogHead;
        GameObject go_myHead, go_loveHead;
        UIGrid gri_reward;
        GameObject go_reward;

        Button btn_rankClose;
        GameObject go_rankItem;
        GameObject go_rankView;
        UIGrid gri_rankGrid;

        GameObject go_waitView;
        GameObject go_waitMyHead;
        GameObject go_waitLoveHead;
        GameObject go_waitIsOnLine;

        UILabel lab_waitMyName;
        UILabel lab_waitLoveName;
        UILabel lab_waitDownTime;
        Button btn_waitGo, btn_waitClose, btn_call;


        Button btn_preClose;
        GameObject go_preItem;
        GameObject go_preView;
        UIGrid gri_preGrid;

        Proto.LoveLoveDungeonInfoMsg_77_33 copyInfo
        { get { return LoveMode.Instance.copyInfo; } }

        List<PLoveDungeonRank> rankList
        { get { return LoveMode.Instance.rankList; } }
        /// <summary>
        /// Time.time of the last countdown tick. Starting at -1 makes the first Update tick at
        /// once.
        /// </summary>
        float lastTime = -1;

        /// <summary>
        /// Seconds left. It is copied from copyInfo.time on each refresh, then counted down locally
        /// by Update until the next refresh overwrites it.
        /// </summary>
        int copyDownTime;

        /// <summary>
        /// Caches widgets by child path, wires the buttons and loads both reward tables. The
        /// children named "0" found here serve as templates that later code clones with
        /// NGUITools.AddChild.
        /// </summary>
        protected override void Init()
        {
            lab_dogLvl = FindInChild<UILabel>("dogItem/lvl");
            lab_dogName = FindInChild<UILabel>("dogItem/name");

            lab_loveFight = FindInChild<UILabel>("loveItem/fight/fight");
            lab_loveName = FindInChild<UILabel>("loveItem/name");

            lab_myName = FindInChild<UILabel>("meItem/name");
            lab_myFight = FindInChild<UILabel>("meItem/fight/fight");

            lab_downTime = FindInChild<UILabel>("downtime/label");
            lab_dogTime = FindInChild<UILabel>("dogTime/label");

            lab_total = FindInChild<UILabel>("infoGrid/total/label");
            lab_times = FindInChild<UILabel>("infoGrid/times/label");
            lab_maxTimes = FindInChild<UILabel>("infoGrid/max/label");


            spr_dogHead = FindInChild<UISprite>("dogItem/head");
            go_myHead = FindChild("meItem/head");
            go_loveHead = FindChild("loveItem/head/head");

            btn_rank = FindInChild<Button>("btn_rank");
            btn_rank.onClick = RankOnClick;

            btn_pre = FindInChild<Button>("btn_pre");
            btn_pre.onClick = PreOnClick;

            btn_go = FindInChild<Button>("btn_go");
            btn_go.onClick = GoOnClick;


            gri_reward = FindInChild<UIGrid>("rewardGrid");
            go_reward = gri_reward.FindChild("0");

            go_rankView = FindChild("rank");
            gri_rankGrid = FindInChild<UIGrid>("rank/scrollView/grid");
            go_rankItem = FindChild("rank/scrollView/grid/0");
            NGUITools.FindInChild<Button>(go_rankView, "btn_close").onClick = delegate { go_rankView.SetActive(false); };

            rankRewardList = BaseDataMgr.instance.GetDataListByType<SysLoveFightRankVo>();


            go_waitView = FindChild("wait");
            go_waitMyHead = NGUITools.FindChild(go_waitView, "myHead");
            go_waitLoveHead = NGUITools.FindChild(go_waitView, "loveHead");
            lab_waitMyName = NGUITools.FindInChild<UILabel>(go_waitView, "myName");
            lab_waitLoveName = NGUITools.FindInChild<UILabel>(go_waitView, "loveName");
            lab_waitDownTime = NGUITools.FindInChild<UILabel>(go_waitView, "downTime/downTime");
            btn_waitGo = NGUITools.FindInChild<Button>(go_waitView, "btn_go");
            go_waitIsOnLine = NGUITools.FindChild(go_waitView, "isOnline");
            NGUITools.FindInChild<Button>(go_waitView, "btn_close").onClick = delegate { go_waitView.SetActive(false); };
            // If CheckShowQuitTips returns true, it has already been handed the entry call and
            // this handler stops; otherwise the dungeon is entered at once.
            NGUITools.FindInChild<Button>(go_waitView, "btn_go").onClick = delegate {
                if (ExperienceMode.CheckShowQuitTips(() => LoveControl.Instance.EnterLoveEnterLoveDungeon())) 
                    return;
                LoveControl.Instance.EnterLoveEnterLoveDungeon(); 
            };

            btn_call = NGUITools.FindInChild<Button>(go_waitView, "btn_call");
            btn_call.onClick = delegate { LoveControl.Instance.CallLove(); };

            go_preView = FindChild("preview");
            gri_preGrid = FindInChild<UIGrid>("preview/scrollView/grid");
            go_preItem = FindChild("preview/scrollView/grid/0");
            NGUITools.FindInChild<Button>(go_preView, "btn_close").onClick = delegate { go_preView.SetActive(false); };

            rewardList = BaseDataMgr.instance.GetDataListByType<SysLoveFightRewardVo>();
        }


        /// <summary>
        /// Rebuilds the main panel from copyInfo and the player's own data. Handler calls it on
        /// code 33 before setting the countdown label.
        /// </summary>
        void UpdateInfo()
        {
            copyDownTime = copyInfo.time;
            loveVo = FriendMode.Instance.findFriend(MeVo.instance.loveId);

            // Shows the next wave's fight row (wave + 1). If that row does not exist the current
            // wave's row is used: with wave 10 and no row 11, row 10 is shown.
            fightVo = BaseDataMgr.instance.GetDataById<SysLoveFightVo>(copyInfo.wave +1);
            if (fightVo == null)
                fightVo = BaseDataMgr.instance.GetDataById<SysLoveFightVo>((uint)copyInfo.wave);
            monsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(fightVo.monster);

            lab_dogLvl.text = "LV." + monsterVo.lvl;        //怪物等级
            lab_dogName.text = monsterVo.name;       //怪物名字
            if(!MeVo.instance.IsSingleDog) //如果不是单身狗
            {
                lab_loveFight.text = loveVo.fightpoint.ToString();  //另一半战力
                lab_loveName.text = MeVo.instance.loveName;    //另一半名字
            }
            
            lab_myName.text = MeVo.instance.Name;   //我的名字
            lab_myFight.text = MeVo.instance.FightPoint.ToString();    //我的战力

            lab_total.text = copyInfo.score.ToString();         //总计
            lab_times.text = copyInfo.wave.ToString();      //波数
            lab_maxTimes.text = copyInfo.waveMax.ToString();    //最大波数

            spr_dogHead.atlas = AtlasManager.Instance.GetAtlas("MonsterHeadAtlas");     //狗头像
            spr_dogHead.spriteName = monsterVo.icon.ToString();

            HeadSpriteIcon hsi;
            hsi = NGUITools.AddMissingComponent<HeadSpriteIcon>(go_myHead);//我的头像
            hsi.SetInfo(MeVo.instance.Id, MeVo.instance.job, MeVo.instance.custom_icon);

            if (!MeVo.instance.IsSingleDog)//如果不是单身狗
            {
                go_loveHead.SetActive(true);
                hsi = NGUITools.AddMissingComponent<HeadSpriteIcon>(go_loveHead);//另一半头像
                hsi.SetInfo(loveVo.roleId, loveVo.job, loveVo.customIcon);
            }
            

            // Takes the first tier in table order whose point is at or below the score. With tiers
            // ordered 500, 300, 100 and a score of 350, it picks 300. If no tier qualifies, the
            // last table row is used, so the table must not be empty.
            rewardVo = rewardList.Find((i) => { return i.point <= copyInfo.score; });     //奖励
            if (rewardVo == null)
                rewardVo = rewardList[rewardList.Count - 1];
            // Grid children named "0", "1", ... are reused, and missing ones are cloned from the
            // "0" template. Each reward entry is a pair: goods id at [0] and count at [1].
            for (int i = 0; i < rewardVo.reward.Length; i++)
            {
                GameObject temp;
                temp = gri_reward.FindChild(i.ToString());
                if (temp == null)
                {
                    temp = NGUITools.AddChild(gri_reward.gameObject, go_reward);
                    temp.name = i.ToString();
                }
                temp.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                temp.SetActive(true);
                var ic = NGUITools.AddMissingComponent<ItemContainer>(temp).initContainer();
                ic.setGoods(rewardVo.reward[i][0], 0, true);
                ic.setItemCount(rewardVo.reward[i][1], true);
                ic.updateGoodsSprite();
            }
            // Lays out the grid after the loop has activated and filled its slots.
            gri_reward.Reposition();
        }

        /// <summary>
        /// Fills the rank panel with one row per rank-reward entry. Row i shows the i-th ranked
        /// pair from rankList when there is one, and blank names and score otherwise, so the reward
        /// rows appear even before anyone is ranked.
        /// </summary>
        void RankOnClick(GameObject go)
        {
            go_rankView.SetActive(true);
            for (int i = 0; i < rankRewardList.Count; i++)
            {
                GameObject item;
                item = gri_rankGrid.FindChild(i.ToString());
                if (item == null)
                {
                    item = NGUITools.AddChild(gri_rankGrid.gameObject, go_rankItem);
                    item.name = i.ToString();
                }
                item.SetActive(true);
                NGUITools.FindInChild<UILabel>(item, "rank").text = (i + 1).ToString();
                if (rankList.Count > i)
                {
                    NGUITools.FindInChild<UILabel>(item, "nameDown").text = rankList[i].nameA;
                    NGUITools.FindInChild<UILabel>(item, "nameUp").text = rankList[i].nameB;
                    NGUITools.FindInChild<UILabel>(item, "total").text = rankList[i].score.ToString();
                }
                else
                {
                    NGUITools.FindInChild<UILabel>(item, "nameDown").text = string.Empty;
                    NGUITools.FindInChild<UILabel>(item, "nameUp").text = string.Empty;
                    NGUITools.FindInChild<UILabel>(item, "total").text = string.Empty;
                }

                UIGrid itemGrid = NGUITools.FindInChild<UIGrid>(item, "items");
                GameObject childItem = NGUITools.FindChild(item, "items/0");
                // Runs up to the larger of the reward count and 3. With 2 rewards, slots 0-2 are
                // built and slot 2 is hidden; with 5 rewards, slots 0-4 are all shown.
                for (int j = 0; j < rankRewardList[i].reward.Length||j<3; j++)
                {
                    GameObject temp;
                    temp = itemGrid.FindChild(j.ToString());
                    if (temp == null)
                    {
                        temp = NGUITools.AddChild(itemGrid.gameObject, childItem);
                        temp.name = j.ToString();
                    }
                    if (j> rankRewardList[i].reward.Length - 1)
                    {
                        temp.SetActive(false);           
                    }
                    else
                    {
                        temp.SetActive(true);
                        ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(temp).initContainer();
                        ic.setGoods(rankRewardList[i].reward[j][0], 0, true);
                        ic.setItemCount(rankRewardList[i].reward[j][1], true);
                        ic.updateGoodsSprite();
                    }
                }
                itemGrid.Reposition();
            }
            gri_rankGrid.Reposition();
        }

        /// <summary>
        /// Lists every score tier with its threshold and rewards. Item slots here are only looked
        /// up by their index name, never cloned, so each preview row's "items" grid needs named
        /// children up to the larger of 3 and the reward count.
        /// </summary>
        void PreOnClick(GameObject go)
        {
            go_preView.SetActive(true);
            for (int i = 0; i < rewardList.Count; i++)
            {
                GameObject item;
                item = gri_preGrid.FindChild(i.ToString());
                if (item == null)
                {
                    item = NGUITools.AddChild(gri_preGrid.gameObject, go_preItem);
                    item.name = i.ToString();
                }
                item.SetActive(true);
                NGUITools.FindInChild<UILabel>(item, "total").text = rewardList[i].point.ToString();

                UIGrid itemGrid = NGUITools.FindInChild<UIGrid>(item, "items");
                // Uses the same bound as the rank rows: max(3, reward count) slots, with any slot
                // past the reward count hidden.
                for (int j = 0; j < 3||j< rewardList[i].reward.Length; j++)
                {
                    GameObject temp;
                    temp = itemGrid.FindChild(j.ToString());
                    if (j >= rewardList[i].reward.Length)
                    {
                        temp.SetActive(false);
                        continue;
                    }
                    temp.SetActive(true);
                    var ic = NGUITools.AddMissingComponent<ItemContainer>(temp).initContainer();
                    ic.setGoods(rewardList[i].reward[j][0], 0, true);
                    ic.setItemCount(rewardList[i].reward[j][1], true);
                    ic.updateGoodsSprite();
                }
                itemGrid.Reposition();
            }
            gri_preGrid.Reposition();
        }

        /// <summary>
        /// The checks run in this order. A single player gets a notice. A running fight whose local
        /// countdown has reached 0 gets another notice. State 0 opens the wait panel. Any other
        /// state enters the dungeon.
        /// </summary>
        void GoOnClick(GameObject go)       //前往按钮
        {
            if(MeVo.instance.IsSingleDog)//如果是单身狗
            {
                MessageManager.Show(LanguageManager.GetWord("LoveCopyView_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            else if (copyDownTime <= 0&&copyInfo.state==1)      //如果倒计时为0,且战斗开启
            {
                MessageManager.Show(LanguageManager.GetWord("LoveCopyView_300"), MessageManager.ShowType.NORMAL);
                return;
            }
            if (copyInfo.state == 0)//战斗没开始
            {
                go_waitView.SetActive(true);

                // Calling the partner is only enabled while they are online. When they are
                // offline, the offline marker shows and both head sprites are grayed.
                btn_call.isEnabled = MeVo.instance.loveOnline;
                go_waitIsOnLine.SetActive(!MeVo.instance.loveOnline);
                go_waitLoveHead.GetComponent<UISprite>().IsGray = !MeVo.instance.loveOnline;
                NGUITools.FindInChild<UISprite>(go_waitLoveHead, "head").IsGray = !MeVo.instance.loveOnline;

                lab_waitDownTime.text = LanguageManager.GetWord("LoveCopyView_400");

                HeadSpriteIcon hsi;
                hsi = NGUITools.AddMissingComponent<HeadSpriteIcon>(go_waitMyHead);//我的头像
                hsi.SetInfo(MeVo.instance.Id, MeVo.instance.job, MeVo.instance.custom_icon);
                hsi = NGUITools.AddMissingComponent<HeadSpriteIcon>(go_waitLoveHead);//另一半头像
                hsi.SetInfo(loveVo.roleId, loveVo.job, loveVo.customIcon);
                lab_waitMyName.text = MeVo.instance.Name;
                lab_waitLoveName.text = loveVo.name;
            }
            else//战斗开始了
            {
                if (ExperienceMode.CheckShowQuitTips(() => LoveControl.Instance.EnterLoveEnterLoveDungeon()))
                    return;
                LoveControl.Instance.EnterLoveEnterLoveDungeon();

            }
        }
        /// <summary>
        /// Hides the wait and rank sub-panels as the view closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            go_waitView.SetActive(false);
            go_rankView.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        { }


        /// <summary>
        /// Ticks once more than one second of Time.time has passed since the last tick, and steps
        /// the countdown down by one while state is 1 and time remains. Above 60 seconds it shows
        /// minutes and seconds: 125 shows 2 and 5 between localized words. At 60 seconds or less it
        /// shows seconds only.
        /// </summary>
        public override void Update()
        {
            if (Time.time - lastTime > 1)
            {
                lastTime = Time.time;
                if (copyDownTime > 0 && copyInfo.state == 1)//倒计时每秒-1
                {
                    copyDownTime--;
                    if (copyDownTime > 60)
                        lab_downTime.text = (copyDownTime / 60) + LanguageManager.GetWord("LoveCopyView_500") + (copyDownTime % 60) + LanguageManager.GetWord("LoveCopyView_600");
                    else
                        lab_downTime.text = copyDownTime + LanguageManager.GetWord("LoveCopyView_700");
                }
            }
        }

        /// <summary>
        /// Subscribes Handler to LoveMode updates. CancelUpdateHandler removes the same delegate,
        /// so the two calls must stay paired.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            LoveMode.Instance.dataUpdated += this.Handler;
        }
        public override void CancelUpdateHandler()
        {
            LoveMode.Instance.dataUpdated -= this.Handler;
        }

        /// <summary>
        /// Only code 33 refreshes the panel. After UpdateInfo has reset copyDownTime, the label
        /// shows a waiting text for state 0; otherwise it uses the same minutes/seconds split as
        /// Update, with its own word keys.
        /// </summary>
        void Handler(object sender, int code)
        {
            if (code == 33)
            {
                UpdateInfo();
                if (copyInfo.state == 0)
                    lab_downTime.text = LanguageManager.GetWord("LoveCopyView_1100");
                else if (copyDownTime > 60)
                    lab_downTime.text = (copyDownTime / 60) + LanguageManager.GetWord("LoveCopyView_1200") + (copyDownTime % 60) + LanguageManager.GetWord("LoveCopyView_1300");
                else
                    lab_downTime.text = copyDownTime + LanguageManager.GetWord("LoveCopyView_1400");
            }
        }
    }
}
