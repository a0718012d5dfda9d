/*
 * Drives the guild rift screen, which shows a ranking list on the left, the player's own rift
 * stats, and a reward progress bar on the right. Init looks up widgets and keeps one hidden
 * template for rank rows and one for reward markers, and cloned copies are pooled in lists. On
 * opening, the view hides itself and sends three requests. It listens to GuildRiftMode: update
 * code 1 shows the view and fills in the player's info and rewards, and code 2 rebuilds the rank
 * list.
 */
using UnityEngine;
using com.game.vo;
using System.Collections.Generic;
using com.game.data;
using System;
using com.game.utils;
using com.game.module.test;
using com.game.manager;
using com.game.module.map;
using Com.Game.Module.Waiting;
using Com.Game.Module.Tips;

namespace Assets.Scripts.com.game.module.GuildRift
{
    public class GuildRiftView : BaseView<GuildRiftView>
    {
        public override string url
        {
            get
            {
                return "UI/GuildRift/GuildRiftView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 375;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        private GameObject myRankInfo;
        private UIGrid grid;
        private UIScrollView scrollView;
        private GameObject itemObj;
        private List<GameObject> rankItems;
        private GameObject none;

        private UILabel labActTime;
        private UILabel labRemainNum;


        private Button btnRank;
        private Button btnStart;
        private Button btnReward;


        private UIProgressBar bar;
        private GameObject goRewardTemplate;
        private GameObject goRewardPar;

        private List<RiftRewardInfo> listReward = new List<RiftRewardInfo>();

        private Button btnPoint;


        /// <summary>
        /// Builds both pools with their template already in slot 0, so later refreshes reuse the
        /// template as the first row or marker and only clone for any extra entries.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("left/help").onPress = delegate(GameObject go, bool state)
            {
                global::com.game.Public.Rules.RulesView.instance.ShowWindow(panelID);
            };
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go)
            {
                CloseView();
            };

            rankItems = new List<GameObject>();
            itemObj = FindChild("left/rank/ScrollView/Grid/001");
            itemObj.SetActive(false);
            rankItems = new List<GameObject>();
            rankItems.Add(itemObj);
            grid = FindInChild<UIGrid>("left/rank/ScrollView/Grid");
            scrollView = FindInChild<UIScrollView>("left/rank/ScrollView");
            // After each grid Reposition, the scroll view's position is reset, so a rebuilt list
            // is shown from its start.
            grid.onReposition = scrollView.ResetPosition;
            labActTime = FindInChild<UILabel>("time");
            labRemainNum = FindInChild<UILabel>("left/rank/myjf");

            btnRank = FindInChild<Button>("btn_rank");
            btnStart = FindInChild<Button>("btn_start");
            btnReward = FindInChild<Button>("btn_reward");

            btnRank.onClick = RankOnClick;
            btnStart.onClick = StartOnClick;
            btnReward.onClick = RewardOnClick;

            none = FindChild("left/rank/none");
            myRankInfo = FindChild("left/rank/myinfo");

            bar = FindInChild<UIProgressBar>("right/bar_count");
            listReward = new List<RiftRewardInfo>();
            goRewardTemplate = FindChild("right/Points/item");
            goRewardPar = FindChild("right/Points");

            RiftRewardInfo tempInfo = new RiftRewardInfo();
            tempInfo.Init(goRewardTemplate);
            listReward.Add(tempInfo);
            btnPoint = FindInChild<Button>("right/bar_count/thumb");
        }

        private void RankOnClick(GameObject go)
        {
            GuildRiftRankView.Instance.OpenView();
        }

        private void StartOnClick(GameObject go)
        {
            //进入
            MapMode.Instance.changeScene(60004);
        }

        private void RewardOnClick(GameObject go)
        {
            GuildRiftRewardView.Instance.OpenView();
        }

        /// <summary>
        /// Shows the "none" placeholder and hides every row when SelfRanks is null or empty.
        /// Otherwise it grows the pool to SelfRanks.Count and fills rows in list order. For
        /// example, with 5 rows pooled and 3 ranks, rows 0 to 2 are filled and rows 3 and 4 are
        /// hidden. The pool never shrinks.
        /// </summary>
        private void ShowRankInfo()
        {
            if (GuildRiftMode.Instance.SelfRanks == null || GuildRiftMode.Instance.SelfRanks.Count == 0)
            {
                for (int i = 0; i < rankItems.Count; i++)
                {

                    rankItems[i].SetActive(false);
                }
                none.SetActive(true);
                return;
            }
            else
            {
                none.SetActive(false);
            }

            int totalCount = GuildRiftMode.Instance.SelfRanks.Count;

            int allCount = rankItems.Count;

            // Clones only the shortfall: with 1 pooled row and 4 ranks, 3 clones are made. Each
            // clone takes the template's parent, name and NGUI layer, and is given a zero local
            // position and a unit scale so the grid can lay it out.
            for (int i = 0; i < totalCount - allCount; i++)
            {
                GameObject item = GameObject.Instantiate(itemObj) as GameObject;
                item.gameObject.name = itemObj.gameObject.name;
                item.transform.parent = itemObj.transform.parent.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localRotation = Quaternion.identity;
                item.transform.localScale = Vector3.one;
                NGUITools.SetLayer(item, LayerMask.NameToLayer("NGUI"));
                rankItems.Add(item);
            }
            for (int i = 0; i < rankItems.Count; i++)
            {
                if (i < totalCount)
                {
                    SetRankItem(rankItems[i], GuildRiftMode.Instance.SelfRanks[i]);
                }
                else
                {
                    rankItems[i].SetActive(false);
                }
            }
            // Runs after rows are shown or hidden, so that the grid lays out only the active rows.
            grid.Reposition();
        }

        /// <summary>
        /// The row name is the rank padded to four digits (rank 7 becomes "0007"). The background
        /// sprite alternates on even and odd ranks.
        /// </summary>
        private void SetRankItem(GameObject obj, PCustomDataType.PGuildRiftRank rankInfo)
        {
            obj.SetActive(true);
            obj.name = string.Format("{0:d4}", rankInfo.rank);
            UILabel top = NGUITools.FindInChild<UILabel>(obj, "top");
            top.text = rankInfo.rank.ToString();
            NGUITools.FindInChild<UISprite>(obj, "Sprite").spriteName = rankInfo.rank % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
            NGUITools.FindInChild<UILabel>(obj, "name").text = rankInfo.name;
            NGUITools.FindInChild<UILabel>(obj, "txt1").text = rankInfo.score.ToString();
        }

        /// <summary>
        /// The cached ranking is drawn first, and then the whole view is hidden until DataUpdated
        /// receives code 1. The waiting view covers the gap while the three requests are pending.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            ShowRankInfo();
            gameObject.SetActive(false);
            GuildRiftControl.Instance.RequestState();
            GuildRiftControl.Instance.RequestRiftInfo();
            GuildRiftControl.Instance.RequestRankSelf();
            WaitingView.Instance.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            
        }


        public override void RegisterUpdateHandler()
        {
            GuildRiftMode.Instance.dataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            GuildRiftMode.Instance.dataUpdated -= this.DataUpdated;
        }

        /// <summary>
        /// Only events sent by GuildRiftMode are handled. Any code other than 1 or 2 is ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == GuildRiftMode.Instance)
            {
                if (code == 1)
                {
                    gameObject.SetActive(true);
                    ShowMyInfo();
                }
                else if (code == 2)
                {
                    ShowRankInfo();
                }
            }
        }

        /// <summary>
        /// Reads the cached RiftInfo message, so it relies on the mode having stored it before
        /// raising code 1. A position of 0 or less shows a localized fallback word instead of a
        /// number. The start button is enabled only while RemainActTime is above zero.
        /// </summary>
        private void ShowMyInfo()
        {
            Proto.GuildRiftInfoMsg_103_2 data = GuildRiftMode.Instance.RiftInfo;
            labActTime.text = ColorUtils.GetColorText("[5b3818]", LanguageManager.GetWord("GuildRiftView_100")) + ColorUtils.GetColorText("[5b3818]", "17:00-17:30");
            labRemainNum.text = ColorUtils.GetColorText("[5b3818]", LanguageManager.GetWord("GuildRiftView_200")) + ColorUtils.GetColorText("[5b3818]", string.Format("{0}/{1}", data.num, data.max));
            NGUITools.FindInChild<UILabel>(myRankInfo, "top").text = data.pos > 0 ? data.pos.ToString() : LanguageManager.GetWord("GuildRiftView_300");
            NGUITools.FindInChild<UILabel>(myRankInfo, "name").text = MeVo.instance.Name;
            NGUITools.FindInChild<UILabel>(myRankInfo, "txt1").text = data.score.ToString();

            btnStart.isEnabled = GuildRiftMode.Instance.RemainActTime > 0;

            UpdateReward();
        }


        /// <summary>
        /// Loads all reward tiers from config and drops tiers whose point value is 0. It then takes
        /// the largest point value as the full length of the bar. Each remaining tier gets one
        /// marker, and markers are cloned from the template when the pool is too short.
        /// </summary>
        private void UpdateReward()
        {
            List<SysGuildRiftPointVo> rewards = BaseDataMgr.instance.GetDataListByType<SysGuildRiftPointVo>();
            rewards.RemoveAll((o) => { return o.point == 0; });

            int index = 0;

            //积分最大值
            uint maxPoint = 0u;

            for (int i = 0; i < rewards.Count; i++)
            {
                if (rewards[i].point > maxPoint)
                {
                    maxPoint = rewards[i].point;
                }
            }

            for (int i = 0; i < rewards.Count; i++)
            {
                if (i >= listReward.Count)
                {
                    GameObject obj = NGUITools.AddChild(goRewardPar.gameObject, goRewardTemplate);
                    RiftRewardInfo info = new RiftRewardInfo();
                    info.Init(obj);
                    listReward.Add(info);
                }
                listReward[i].SetInfo(i, rewards[i].multi, rewards[i].point, maxPoint);
                if (GuildRiftMode.Instance.RiftInfo.guildScore >= rewards[i].point)
                {
                    index = i + 1;
                }
            }
            // The bar fill is the guild score divided by the largest tier. For example, a score of
            // 150 with a top tier of 300 gives 0.5.
            bar.value = GuildRiftMode.Instance.RiftInfo.guildScore * 1f / maxPoint;
            
            // The tooltip on the bar thumb is registered again on every refresh and shows the
            // current guild score.
            TipsManager.Instance.registTextTips(btnPoint, string.Format(LanguageManager.GetWord("GuildRiftView_400"), GuildRiftMode.Instance.RiftInfo.guildScore), Com.Game.Module.Tips.PopupRule.A_AutoRule);
        }

        private float lastCheck;

        public override void Update()
        {
            if (Time.time - lastCheck < 10)
            {
                lastCheck = Time.time;
            }
        }
    }

    //更新积分状态信息
    class RiftRewardInfo
    {
        private GameObject go;

        private UILabel labLevel;
        private UILabel labReward;
        private UILabel labPoint;

        /// <summary>
        /// Five localized tier names, indexed by the tier's position in the filtered config list.
        /// The index passed to SetInfo must therefore be less than 5.
        /// </summary>
        private string[] levelStr = new string[] { LanguageManager.GetWord("GuildRiftView_500"), LanguageManager.GetWord("GuildRiftView_600"), LanguageManager.GetWord("GuildRiftView_700"), LanguageManager.GetWord("GuildRiftView_800"), LanguageManager.GetWord("GuildRiftView_900") };

        private float startPosY = -25f;
        private float length = 240f;

        /// <summary>
        /// Must be called before SetInfo, because SetInfo writes to the labels found here.
        /// </summary>
        public void Init(GameObject obj)
        {
            go = obj;
            labLevel = NGUITools.FindInChild<UILabel>(go, "level");
            labReward = NGUITools.FindInChild<UILabel>(go, "reward");
            labPoint = NGUITools.FindInChild<UILabel>(go, "point");
        }

        /// <summary>
        /// Places the marker vertically in proportion to point over maxPoint along a 240-unit track
        /// that starts at -25. For example, point 100 with maxPoint 400 gives 100/400 × 240 − 25 =
        /// 35. Only Y is changed, and X and Z are kept.
        /// </summary>
        public void SetInfo(int index,uint multi,uint point,uint maxPoint)
        {
            go.SetActive(true);
            labLevel.text = levelStr[index];
            labReward.text = string.Format(LanguageManager.GetWord("GuildRiftView_1000"), multi);
            labPoint.text = point.ToString();
            float posY = (float)point * 1f / (float)maxPoint * length + startPosY;
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, posY, go.transform.localPosition.z);
        }
    }

}
