/*
 * Displays the guild battle promotion standings: a left list of individual role ranks, a right
 * list of guild totem ranks, the player's own position and score, an entry counter and a round or
 * countdown line. Init hides the view and requests all three data sets, and Update requests them
 * again every five seconds. Replies come back through GuildBattleMode's dataUpdatedWithParam
 * event, where codes 6, 7 and 8 go to the role ranking, the totem ranking and the entry count.
 * Code 7 also makes the view visible. Opening the view and status codes 11, 12 and 14 refresh the
 * turn line, which re-runs itself on a vp_Timer during the promotion phase; closing the view
 * cancels that timer by name.
 */
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Rules;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.GuildBattle
{
    internal class GuildBattlePromotionView : BaseView<GuildBattlePromotionView>
    {
        private UIGrid leftGrid;
        private UIGrid rightGrid;
        private Button matchButton;
        private UILabel labCount;
        private UILabel myNum;
        private UILabel myJifen;
        private GameObject leftMode;
        /// <summary>
        /// Upper bound shown in the entry counter: a count of 12 is rendered as "12/30".
        /// </summary>
        private const byte MAXNUM = 30;
        private UILabel labelTurnInfo;
        /// <summary>
        /// Time.time of the last data request, which Update uses to pace the polling.
        /// </summary>
        private float nextTime;

        public override string url
        {
            get
            {
                return "UI/GuildBattle/GuildBattlePromotion.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = new UIWidgetContainer.VoidDelegate(go => { this.CloseView(); });
            leftGrid = this.FindInChild<UIGrid>("left/container/oncenter");
            rightGrid = this.FindInChild<UIGrid>("right/container/oncenter");
            leftMode = this.FindChild("left/container/oncenter/0");
            labCount = this.FindInChild<UILabel>("count");
            myNum = this.FindInChild<UILabel>("my/num");
            myJifen = this.FindInChild<UILabel>("my/jifen");
            matchButton = this.FindInChild<Button>("btn_match");
            labelTurnInfo = this.FindInChild<UILabel>("turnInfo");
            this.FindInChild<Button>("rule").onClick = new UIWidgetContainer.VoidDelegate(delegate(GameObject o)
            {
                RulesView.instance.ShowWindow(192);
            });
            matchButton.onClick = OnMatch;
            // The counter and match button stay hidden until DataUpdatedWarTotemRank finds the
            // player's own guild in the totem ranking.
            this.labCount.SetActive(false);
            this.matchButton.SetActive(false);

            // The view stays invisible until the totem ranking arrives (code 7), so it never shows
            // half-filled lists.
            gameObject.SetActive(false);
            GetData();
        }

        private void GetData()
        {
            // Resetting the timestamp before sending the requests restarts the five-second
            // interval from this call.
            nextTime = Time.time;
            Singleton<GuildBattleControl>.Instance.GetGuildWarRoleRank();
            Singleton<GuildBattleControl>.Instance.GetGuildWarTotemRank();
            Singleton<GuildBattleControl>.Instance.GetGuildEnterNum();
        }

        public override void Update()
        {
            // Example: with nextTime at 10, the first frame past 15 seconds sends new requests,
            // and GetData moves nextTime to that frame's time.
            if (Time.time - nextTime > 5f)
            {
                GetData();
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            guildBattleUpdateTurnInfo();
        }
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();

            // The repeating countdown timer calls back into this view, so it is cancelled before
            // the view closes.
            if(vp_Timer.Contains("guildBattleUpdateTurnInfo"))
            {
                vp_Timer.CancelAll("guildBattleUpdateTurnInfo");
            }
        }

        private void OnMatch(GameObject obj)
        {
            // Asks for a fresh entry count and then switches the map to scene 40015.
            Singleton<GuildBattleControl>.Instance.GetGuildEnterNum();            

            Singleton<MapMode>.Instance.changeScene(40015, false, 0, 0, 0, null);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildBattleMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<GuildBattleMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildBattleMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GuildBattleMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<GuildBattleMode>.Instance)
            {
                switch (code)
                {
                    case 11:
                    case 12:
                    case 14:
                        {
                            guildBattleUpdateTurnInfo();
                        }
                        break;
                }
            }               
        }

        private void guildBattleUpdateTurnInfo()
        {
            // The ready state wins over the promotion state. It stops the countdown and shows the
            // current round with its turn time, or an empty label for round 0. If neither state
            // holds, the label keeps its previous text.
            if (GuildBattleMode.IsReady)
            {
                if (vp_Timer.Contains("guildBattleUpdateTurnInfo"))
                {
                    vp_Timer.CancelAll("guildBattleUpdateTurnInfo");
                }
                byte turn = Singleton<GuildBattleMode>.Instance.Round;
                if (turn == 0)
                {
                    labelTurnInfo.text=string.Empty;
                }
                else
                {
                    labelTurnInfo.text = string.Format(LanguageManager.GetWord("GuildBattlePromotionView_100"), turn, Singleton<GuildBattleMode>.Instance.GetTurnTime(turn));
                }
            }
            else if (GuildBattleMode.IsPromotionStart)
            {
                // The timer is only created if none exists, so repeated status events do not stack
                // timers. It first fires after one second with an iteration count of 100000000, so
                // the countdown keeps refreshing until the ready state or closing cancels it.
                if (!vp_Timer.Contains("guildBattleUpdateTurnInfo"))
                {
                    vp_Timer.In(1, guildBattleUpdateTurnInfo, 100000000, null);
                }
                // Remaining time is BattlePromotionEndTime minus the server timestamp, formatted
                // as minutes and seconds.
                labelTurnInfo.text = LanguageManager.GetWord("GuildBattlePromotionView_200") + TimeUtil.GetTimeMmss(Singleton<GuildBattleMode>.Instance.BattlePromotionEndTime - ServerTime.Instance.Timestamp);
            }


            // Matching is only possible once promotion has started and before the ready state
            // begins.
            this.matchButton.isEnabled = !GuildBattleMode.IsReady && GuildBattleMode.IsPromotionStart;
        }

        /// <summary>
        /// Unlike DataUpdated, this does not check the sender. The param is cast to the type that
        /// each code carries.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case 6:
                    DataUpdatedWarRoleRank((List<PGuildWarRoleRank>)param);
                    break;
                case 7:
                    DataUpdatedWarTotemRank((List<PGuildWarTotemRank>)param);
                    gameObject.SetActive(true);
                    break;                
                case 8:
                    labCount.text = param.ToString() + "/" + MAXNUM;
                    break;                    
            }
        }

        private void DataUpdatedWarRoleRank(List<PGuildWarRoleRank> list)
        {
            // Defaults to 0 so that a player missing from the ranking sees zeros rather than stale
            // values.
            myNum.text = "0";
            myJifen.text = "0";
            // Runs to the larger of the existing row count and the list length, so missing rows
            // are created and surplus rows are hidden. Example: with 5 rows and 8 entries, rows 5
            // to 7 are added; with 10 rows and 8 entries, rows 8 and 9 are hidden.
            for (int i = 0; i < leftGrid.transform.childCount || i < list.Count; i++)
            {
                // Rows are found by their index name, so each cloned row must be renamed to its
                // index.
                GameObject go = leftGrid.gameObject.FindChild(i.ToString());
                if (go == null)
                {
                    // New rows are cloned from row "0", and their stripe colour and rank badge are
                    // set only once, at creation.
                    go = leftGrid.gameObject.AddChild(leftMode);
                    go.name = i.ToString();
                    go.FindInChild<UISprite>("bg").spriteName = i % 2 == 0 ? "liebiaodi2" : "liebiaodi1";
                    UILabel labNum = go.FindInChild<UILabel>("num");
                    UISprite spr = go.FindInChild<UISprite>("background");

                    // Ranks 1 to 3 show a rank sprite. Later ranks show their 1-based number as
                    // text.
                    switch (i)
                    {
                        case 0:
                        case 1:
                        case 2:
                            spr.spriteName = UIUtils.GetRankSpriteName((byte)(i + 1));
                            spr.SetActive(true);
                            labNum.SetActive(false);

                            break;
                        default:
                            labNum.text = (i + 1).ToString();
                            labNum.SetActive(true);
                            spr.SetActive(false);
                            break;
                    }
                }
                                
                if (i < list.Count)
                {
                    PGuildWarRoleRank guildWarRank = list[i];
                    go.FindInChild<UILabel>("name").text = guildWarRank.name;
                    go.FindInChild<UILabel>("zhanli").text = guildWarRank.score.ToString();
                    go.SetActive(true);
                    // The player's own row supplies the position and score shown in the "my"
                    // labels.
                    if (guildWarRank.id == MeVo.instance.Id)
                    {
                        myNum.text = guildWarRank.pos.ToString();
                        myJifen.text = guildWarRank.score.ToString();
                    }
                }
                else
                {
                    go.SetActive(false);
                }
            }
            // Re-lays out the grid after rows were added or toggled.
            leftGrid.Reposition();
        }

        private void DataUpdatedWarTotemRank(List<PGuildWarTotemRank> list)
        {
            
            // Only pre-existing rows are used here, so entries beyond the right grid's child count
            // are not shown.
            for (int i = 0; i < rightGrid.transform.childCount; i++)
            {
                GameObject go = rightGrid.gameObject.FindChild(i.ToString());
                if (i < list.Count)
                {
                    PGuildWarTotemRank guildWarRank = list[i];
                    go.FindInChild<UILabel>("name").text = guildWarRank.guildName;
                    go.FindInChild<UILabel>("zhanli").text = guildWarRank.hp.ToString();
                    go.SetActive(true);
                    // Finding the player's guild in the list reveals the match button and counter.
                    // Nothing in this method hides them again.
                    if (MeVo.instance.guildId == guildWarRank.guildId)
                    {
                        matchButton.SetActive(true);
                        labCount.SetActive(true);
                    }
                }
                else
                {
                    go.SetActive(false);
                }
            }
        }
    }
}
