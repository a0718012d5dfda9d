/*
 * Shows an activity panel with a count label, two camp scores, a configured reward list and two
 * leaderboard popups, one daily and one historical. Opening the view asks the GemRefineMode
 * singleton for camp scores and the daily ranking. The replies come back through the two event
 * handlers that RegisterUpdateHandler attaches: code 7 fills the score labels and code 1 updates
 * the rank display. Each leaderboard builds its rows through its own ItemAsynCreater. Rows past
 * those already built are created new, and existing rows are refreshed in place. ItemRankHisInfo
 * and ItemRankDayInfo fill newly created rows, and DataItemInfo carries a rank entry together with
 * its reward list into a daily row.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.GemRefine;
using com.game.Public.Rules;
using Com.Game.Module.GemRefine;
using Proto;

namespace Com.Game.Module.Camp
{
    class Camp2048View : BaseView<Camp2048View>
    {
        /// <summary>
        /// Shows m_GemRank.times formatted through the Camp2048View_300 text, and is refreshed both
        /// on open and on every rank reply.
        /// </summary>
        UILabel lab_num;
        UILabel lab_score1;
        UILabel lab_score2;
        Button btn_add;
        Button btn_go;
        Button btn_hisrank;
        Button btn_rank;
        UIGrid Goodsgrid;
        GameObject item;
        GameObject hisrankObj;
        GameObject rankObj;

        /// <summary>
        /// The history leaderboard creates its rows from the hidden "item" template under gridHis;
        /// itemCreaterHis.itemList holds the rows built so far.
        /// </summary>
        ItemAsynCreater itemCreaterHis;
        UIScrollView scrollViewHis;
        UIGrid gridHis;
        List<GameObject> HisObjs;

        /// <summary>
        /// The daily leaderboard has the same setup as the history one, but its rows also show
        /// per-position rewards.
        /// </summary>
        ItemAsynCreater itemCreaterDay;
        UIScrollView scrollViewDay;
        UIGrid gridDay;
        List<GameObject> DayObjs;

        /// <summary>
        /// Holds the reward rows with type 3, loaded once in Init. UpdateRankDay indexes this list
        /// by rank position minus one, so it must list rewards in position order.
        /// </summary>
        public List<SysGemRewardVo> listGemReward;
        /// <summary>
        /// Starts true, and UPRankInfo clears it on the first rank reply. That first reply, which
        /// answers the daily request made on open, only updates lab_num and does not pop up a
        /// leaderboard.
        /// </summary>
        public bool IsControl = true;

        public override string url
        {
            get
            {
                return "UI/Camp/Camp2048View.assetbundle";
            }
        }
        public override int panelID
        {
            get
            {
                // The same id 351 goes to RulesView in Init and is the SysSideActivityVo key read
                // in HandleAfterOpenView.
                return 351;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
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
            // The close buttons only hide the popups, so the rows already built stay and are
            // reused on the next rank reply.
            FindInChild<Button>("historyRank/btnTopListClose").onClick = delegate(GameObject o)
            {
                hisrankObj.SetActive(false);
            };
            FindInChild<Button>("dayRank/btnTopListClose").onClick = delegate(GameObject o)
            {
                rankObj.SetActive(false);
            };
            FindInChild<Button>("action/rule").onClick = delegate(GameObject o)
            {
                RulesView.instance.ShowWindow(351, null);
            };
            FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
            {
                CloseView();
            };
            lab_num = FindInChild<UILabel>("action/num");
            lab_score1 = FindInChild<UILabel>("action/lab_score/lab_score1");
            lab_score2 = FindInChild<UILabel>("action/lab_score/lab_score2");
            // The labels stay blank until HandleAfterOpenView or the server replies fill them.
            lab_num.text = lab_score1.text = lab_score2.text = string.Empty;
            btn_add = FindInChild<Button>("action/btn_add");
            btn_go = FindInChild<Button>("action/btn_go");
            btn_go.onClick = delegate(GameObject o)
            {
                Singleton<GemRefineGameView>.Instance.OpenView();
            };
            btn_hisrank = FindInChild<Button>("action/btn_hisRank");
            btn_hisrank.onClick = delegate(GameObject o)
            {
                // Argument 1 asks for the history ranking and 0 for the daily one. UPRankInfo
                // later picks the popup from m_GemRank.type.
                Singleton<GemRefineMode>.Instance.SendGameRankInfo(1);
            };
            btn_rank = FindInChild<Button>("action/btn_Rank");
            btn_rank.onClick = delegate(GameObject o)
            {
                Singleton<GemRefineMode>.Instance.SendGameRankInfo(0);
            };
            Goodsgrid = FindInChild<UIGrid>("action/ScrollView/reward");
            // Each time the reward grid repositions, the scroll view resets its position, so a
            // rebuilt list is shown from its start.
            Goodsgrid.onReposition = FindInChild<UIScrollView>("action/ScrollView").ResetPosition;
            // The template is the grid's own child named "0". It is hidden here, and
            // HandleAfterOpenView later finds it by that name and uses it as the first reward
            // slot.
            item = FindChild("action/ScrollView/reward/0");
            item.SetActive(false);

            //同期排行
            hisrankObj = FindChild("historyRank");
            hisrankObj.SetActive(false);
            rankObj = FindChild("dayRank");
            rankObj.SetActive(false);
            scrollViewHis = FindInChild<UIScrollView>("historyRank/scrollview");
            gridHis = FindInChild<UIGrid>("historyRank/scrollview/grid");
            GameObject obj = FindChild("historyRank/scrollview/grid/item");
            obj.SetActive(false);
            // AddMissingComponent reuses a creator already on the grid instead of adding a second
            // one. New rows are cloned from the hidden template under the grid.
            itemCreaterHis = gridHis.gameObject.AddMissingComponent<ItemAsynCreater>();
            itemCreaterHis.interval = 5;
            itemCreaterHis.parent = gridHis.gameObject;
            itemCreaterHis.itemTemplete = obj;
            HisObjs = new List<GameObject>();

            //当日排行
            scrollViewDay = FindInChild<UIScrollView>("dayRank/scrollview");
            gridDay = FindInChild<UIGrid>("dayRank/scrollview/grid");
            obj = FindChild("dayRank/scrollview/grid/item");
            obj.SetActive(false);
            itemCreaterDay = gridDay.gameObject.AddMissingComponent<ItemAsynCreater>();
            itemCreaterDay.interval = 5;
            itemCreaterDay.parent = gridDay.gameObject;
            itemCreaterDay.itemTemplete = obj;
            DayObjs = new List<GameObject>();

            listGemReward = BaseDataMgr.instance.GetDataListByType<SysGemRewardVo>().FindAll(o => o.type == 3);
        }

        protected override void HandleAfterOpenView()
        {
            // Both requests are answered through the event handlers. Because IsControl starts
            // true, the first rank reply only refreshes lab_num.
            Singleton<GemRefineMode>.Instance.SendCampScore();
            Singleton<GemRefineMode>.Instance.SendGameRankInfo(0);
            // m_GemRank may still hold data from an earlier request, so the count shows at once
            // instead of waiting for the reply.
            if (Singleton<GemRefineMode>.Instance.m_GemRank != null)
            {
                lab_num.text = string.Format(LanguageManager.GetWord("Camp2048View_300"), Singleton<GemRefineMode>.Instance.m_GemRank.times);
            }

            var data = BaseDataMgr.instance.GetDataById<SysSideActivityVo>(351u);
            if (data != null)
            {
                // The loop runs to the larger of the reward count and the existing slot count, so
                // slots left over from a longer list are hidden. For example, with 3 rewards and 5
                // slots, slots 0 to 2 are filled and slots 3 and 4 are deactivated.
                for (int i = 0; i < data.special_reward.Length || i < Goodsgrid.transform.childCount; ++i)
                {
                    GameObject obj = NGUITools.FindChild(Goodsgrid.gameObject, i.ToString());
                    //显示表中内容
                    if (obj == null)
                    {
                        // Missing slots are cloned from the template and named by index, so the
                        // next open finds them through FindChild.
                        obj = NGUITools.AddChild(Goodsgrid.gameObject, item);
                        obj.name = i.ToString();
                    }
                    if (i >= data.special_reward.Length)
                    {
                        obj.SetActive(false);
                    }
                    else
                    {
                        obj.SetActive(true);
                        var container = obj.AddMissingComponent<ItemContainer>().initContainer();
                        // Each special_reward entry is a pair: element 0 is passed to setGoods and
                        // element 1 to setItemCount.
                        container.setGoods(data.special_reward[i][0], 0);
                        container.setItemCount(data.special_reward[i][1], true);
                        container.updateGoodsSprite();
                    }
                }
            }
        }

        protected override void HandleBeforeCloseView()
        {

        }

        public override void RegisterUpdateHandler()
        {
            // These must stay paired with the removals in CancelUpdateHandler. An extra += with no
            // matching -= would make every event run its handler twice.
            Singleton<GemRefineMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<GemRefineMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GemRefineMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GemRefineMode>.Instance.dataUpdated -= DataUpdated;
        }

        public void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                case 1:
                    UPRankInfo();
                    break;
                default:
                    break;
            }
        }

        public void DataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case 7:
                    // The camp scores arrive as key/value pairs: key 1 fills lab_score1 and key 2
                    // fills lab_score2.
                    List<PCustomDataType.PKeyValue> ListPKeyValue = (param as GemProduceCampScoreMsg_107_7).list;
                    lab_score1.text = ListPKeyValue.Find(o => o.key == 1).val.ToString();
                    lab_score2.text = ListPKeyValue.Find(o => o.key == 2).val.ToString();
                    break;
                default:
                    break;
            }
        }

        //排行榜信息
        void UPRankInfo()
        {
            if (Singleton<GemRefineMode>.Instance.m_GemRank != null)
            {
                // Only the first reply after IsControl was set takes this branch. Later replies
                // update the label and then open a popup.
                if (IsControl)
                {
                    IsControl = false;
                    lab_num.text = string.Format(LanguageManager.GetWord("Camp2048View_300"), Singleton<GemRefineMode>.Instance.m_GemRank.times);
                    return;
                }
                else
                {
                    lab_num.text = string.Format(LanguageManager.GetWord("Camp2048View_300"), Singleton<GemRefineMode>.Instance.m_GemRank.times);
                }
                // Type 0 shows the daily board, and any other value shows the history board,
                // matching the 0 and 1 sent by the rank buttons.
                if (Singleton<GemRefineMode>.Instance.m_GemRank.type == 0)
                {
                    UpdateRankDay();
                }
                else
                {
                    UpdateRankHis();
                }
            }
        }

        void UpdateRankHis()
        {
            hisrankObj.SetActive(true);
            List<PCustomDataType.PGemRank> rankList = Singleton<GemRefineMode>.Instance.m_GemRank.list;
            for (int i = 0; i < rankList.Count;i++ )
            {
                GameObject templete = null;
                // Rows not yet built are created: the first ten immediately with Add and the rest
                // through AddAsyn. Either way OnItemCreateCompleteHis fills them.
                if (i >= itemCreaterHis.itemList.Count)
                {
                    //创建
                    if (i < 10)
                    {
                        itemCreaterHis.Add<ItemRankHisInfo>(OnItemCreateCompleteHis, rankList[i]);
                    }
                    else
                    {
                        itemCreaterHis.AddAsyn<ItemRankHisInfo>(OnItemCreateCompleteHis, rankList[i]);
                    }
                }
                else
                {
                     // Rows that already exist are refreshed here with the same fields
                     // ItemRankHisInfo.SetInfo writes, so the two places must be changed together.
                     templete = itemCreaterHis.itemList[i];
                    //刷新
                    NGUITools.FindInChild<UILabel>(templete, "num").text = rankList[i].pos.ToString();
                    NGUITools.FindInChild<UILabel>(templete, "name").text = rankList[i].name;
                    NGUITools.FindInChild<UILabel>(templete, "camp").text = rankList[i].camp == 1 ? LanguageManager.GetWord("Camp2048View_100") : LanguageManager.GetWord("Camp2048View_200");
                    NGUITools.FindInChild<UILabel>(templete, "score").text = rankList[i].score.ToString();
                    NGUITools.FindInChild<UILabel>(templete, "grade").text = rankList[i].gemLvl.ToString();
                    // Positions alternate backgrounds: an odd pos such as 3 gets liebiaodi1 and an
                    // even pos such as 4 gets liebiaodi2.
                    NGUITools.FindInChild<UISprite>(templete, "bg").spriteName = rankList[i].pos % 2 == 1 ? "liebiaodi1" : "liebiaodi2";
                }
            }
            // The grid is laid out again once the rows are set, and the scroll view then returns
            // to the start of the list.
            gridHis.Reposition();
            scrollViewHis.ResetPosition();
        }

        void UpdateRankDay()
        {
            rankObj.SetActive(true);
            List<PCustomDataType.PGemRank> rankList = Singleton<GemRefineMode>.Instance.m_GemRank.list;
            for (int i = 0; i < rankList.Count; i++)
            {
                GameObject templete = null;
                if (i >= itemCreaterDay.itemList.Count)
                {
                    //创建
                    DataItemInfo info = new DataItemInfo();
                    //获取奖励
                    info.look = listGemReward[rankList[i].pos - 1].look;
                    info.rank = rankList[i];
                    if (i < 10)
                    {
                        itemCreaterDay.Add<ItemRankDayInfo>(OnItemCreateCompleteDay, info);
                    }
                    else
                    {
                        itemCreaterDay.AddAsyn<ItemRankDayInfo>(OnItemCreateCompleteDay, info);
                    }
                }
                else
                {
                    templete = itemCreaterDay.itemList[i];
                    //刷新
                    NGUITools.FindInChild<UILabel>(templete, "num").text = rankList[i].pos.ToString();
                    NGUITools.FindInChild<UILabel>(templete, "name").text = rankList[i].name;
                    NGUITools.FindInChild<UILabel>(templete, "camp").text = rankList[i].camp == 1 ? LanguageManager.GetWord("Camp2048View_100") : LanguageManager.GetWord("Camp2048View_200");
                    NGUITools.FindInChild<UILabel>(templete, "score").text = rankList[i].score.ToString();
                    NGUITools.FindInChild<UILabel>(templete, "grade").text = rankList[i].gemLvl.ToString();
                    NGUITools.FindInChild<UISprite>(templete, "bg").spriteName = rankList[i].pos % 2 == 1 ? "liebiaodi1" : "liebiaodi2";

                    //当日新加
                    var grid = NGUITools.FindInChild<UIGrid>(templete, "reward");
                    var data = listGemReward[rankList[i].pos - 1].look;
                    // Each row has three fixed reward slots named "0" to "2". A look array with 2
                    // entries fills slots 0 and 1 and hides slot 2.
                    for (int j = 0; j < 3; ++j)
                    {
                        GameObject gem = NGUITools.FindChild(grid.gameObject, j.ToString());
                        if (j >= data.Length)
                        {
                            gem.SetActive(false);
                        }
                        else
                        {
                            gem.SetActive(true);
                            var container = gem.AddMissingComponent<ItemContainer>().initContainer();
                            container.setGoods(data[j][0], 0);
                            container.setItemCount(data[j][1], true);
                            container.updateGoodsSprite();
                        }
                    }
                }
            }
            gridDay.Reposition();
            scrollViewDay.ResetPosition();
        }


        /// <summary>
        /// Runs once per created row, possibly a few frames later for rows added with AddAsyn. The
        /// creator is repositioned each time so late rows take their place in the grid.
        /// </summary>
        void OnItemCreateCompleteHis(ItemRankHisInfo item, object data)
        {
            item.SetInfo(data as PCustomDataType.PGemRank);
            itemCreaterHis.Reposition();
        }

        /// <summary>
        /// The data object is the DataItemInfo built in UpdateRankDay, so both the rank and its
        /// rewards reach the row.
        /// </summary>
        void OnItemCreateCompleteDay(ItemRankDayInfo item, object data)
        {
            item.SetInfo(data as DataItemInfo);
            itemCreaterDay.Reposition();
        }
    }

    /// <summary>
    /// Bundles a rank entry with its reward pairs, because the creator hands only one object to the
    /// completion callback.
    /// </summary>
    class DataItemInfo
    {
        public uint[][] look;
        public PCustomDataType.PGemRank rank;
    }

    /// <summary>
    /// Attached to newly created history rows. It writes the same labels and background as the
    /// refresh branch of UpdateRankHis.
    /// </summary>
    class ItemRankHisInfo : MonoBehaviour
    {
        public void SetInfo(PCustomDataType.PGemRank info)
        {
            NGUITools.FindInChild<UILabel>(gameObject, "num").text = info.pos.ToString();
            NGUITools.FindInChild<UILabel>(gameObject, "name").text = info.name;
            NGUITools.FindInChild<UILabel>(gameObject, "camp").text = info.camp == 1 ? LanguageManager.GetWord("Camp2048View_100") : LanguageManager.GetWord("Camp2048View_200");
            NGUITools.FindInChild<UILabel>(gameObject, "score").text = info.score.ToString();
            NGUITools.FindInChild<UILabel>(gameObject, "grade").text = info.gemLvl.ToString();
            NGUITools.FindInChild<UISprite>(gameObject, "bg").spriteName = info.pos % 2 == 1 ? "liebiaodi1" : "liebiaodi2";

        }
    }

    /// <summary>
    /// Attached to newly created daily rows. It fills the rank labels like ItemRankHisInfo and also
    /// fills the three reward slots from look.
    /// </summary>
    class ItemRankDayInfo : MonoBehaviour
    {
        public void SetInfo(DataItemInfo info)
        {
            NGUITools.FindInChild<UILabel>(gameObject, "num").text = info.rank.pos.ToString();
            NGUITools.FindInChild<UILabel>(gameObject, "name").text = info.rank.name;
            NGUITools.FindInChild<UILabel>(gameObject, "camp").text = info.rank.camp == 1 ? LanguageManager.GetWord("Camp2048View_100") : LanguageManager.GetWord("Camp2048View_200");
            NGUITools.FindInChild<UILabel>(gameObject, "score").text = info.rank.score.ToString();
            NGUITools.FindInChild<UILabel>(gameObject, "grade").text = info.rank.gemLvl.ToString();
            NGUITools.FindInChild<UISprite>(gameObject, "bg").spriteName = info.rank.pos % 2 == 1 ? "liebiaodi1" : "liebiaodi2";
           
            //当日新加
            var grid = NGUITools.FindInChild<UIGrid>(gameObject, "reward");
            for (int j = 0; j < 3; j++)
            {
                GameObject gem = NGUITools.FindChild(grid.gameObject, j.ToString());
                // Slots past the end of look are hidden, and each shown slot gets its goods from
                // element 0 and its count from element 1 of its pair.
                if (j >= info.look.Length)
                {
                    gem.SetActive(false);
                }
                else
                {
                    gem.SetActive(true);
                    var container = gem.AddMissingComponent<ItemContainer>().initContainer();
                    container.setGoods(info.look[j][0], 0);
                    container.setItemCount(info.look[j][1], true);
                    container.updateGoodsSprite();
                }
            }
        }
    }
}
