/*
 * Builds the daily dungeon entry panel and acts on the player's choice of difficulty, either by
 * entering the dungeon's scene or by requesting a quick clear. Open(uint) stores the panel id and
 * opens the view. HandleAfterOpenView then closes the panel at once and shows a confirm alert
 * whose OK button starts a Normal fight. While handlers are registered, DailyDungeonMode updates
 * with code 2 redraw stars and buttons through updateInfo, and GoodsMode updates refresh the
 * item-count label. All per-difficulty lists are filled in Normal, Elite, Hard order, so one
 * difficulty index addresses the matching label, icon, button and star group.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.module.map;
using com.game.vo;
using UnityEngine;
using com.game.Public.Confirm;
using com.game.module.Experience;

namespace Assets.Scripts.com.game.module.DungeonEnter
{
    class DailyDungeonEnterGoldView : BaseView<DailyDungeonEnterGoldView>
    {
        /// <summary>
        /// X positions for the fight buttons, indexed by difficulty, used when that difficulty's
        /// entrust button is shown beside them.
        /// </summary>
        int[] pos = { -173, 52, 277 };
        /// <summary>
        /// X positions for the fight buttons, indexed by difficulty, used when the entrust button
        /// is hidden.
        /// </summary>
        int[] pos2 = { -225, 0, 225 };

        UILabel labelTimes;
        UILabel labelTitle;

        //战斗
        UILabel lvlNormal;
        UILabel lvlElite;
        UILabel lvlHard;
        List<UILabel> listLabelLv;
        UILabel lvlNormalName;
        UILabel lvlEliteName;
        UILabel lvlHardName;
        List<UILabel> listLabelNames;
        Button btnFightElite;
        Button btnFightHard;
        Button btnEntrustNormal;
        Button btnEntrustElite;
        Button btnEntrustHard;
        public Button btnFightNormal;
        /// <summary>
        /// Config id for the panel, set only by Open(uint). It is used for the config lookup, map
        /// ids, the rules window and the goods label.
        /// </summary>
        uint id = 0;
        /// <summary>
        /// Read by onFight's callback through GetMapId, so it must be set before the callback runs.
        /// </summary>
        DailyDungeonMode.Difficulty curFightType = DailyDungeonMode.Difficulty.Normal;
        DailyDungeonMode.Difficulty curEntrustType = DailyDungeonMode.Difficulty.Normal;
        List<GameObject> listBtnFight;
        List<GameObject> listBtnEntrust;
        UISprite spNormal;
        UISprite spElite;
        UISprite spHard;
        List<UISprite> listIcon;
        string[] iconUrl = { "fb_putong", "fb_jingying", "fb_kunnan" };
        string[] names = { };
        /// <summary>
        /// Nine star sprites, three per difficulty; the stars for difficulty d sit at indexes d*3
        /// to d*3+2.
        /// </summary>
        List<UISprite> listStars;

        UILabel goodsnum;
        /// <summary>
        /// Number of item 100238 that onEntrust compares against the bag count before requesting a
        /// quick clear.
        /// </summary>
        const int SD_USE_NUM = 5;

        #region ViewImplement
        public override string url
        {
            get
            {
                return "UI/DailyDungeon/DailyDungeonEnterView.assetbundle";
            }
        }

        public override int panelID
        {
            get
            {
                // Returns the dungeon config id stored by Open. It stays 0 until Open is called.
                return (int)id;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        /// <summary>
        /// Finds the child widgets and binds the button handlers. Each per-difficulty list is built
        /// in Normal, Elite, Hard order so that a difficulty index selects the matching entry.
        /// </summary>
        protected override void Init()
        {
            labelTitle = FindInChild<UILabel>("title");
            labelTimes = FindInChild<UILabel>("times");

            lvlNormal = FindInChild<UILabel>("lvlNormal");
            lvlElite = FindInChild<UILabel>("lvlElite");
            lvlHard = FindInChild<UILabel>("lvlHard");
            listLabelLv = new List<UILabel>() { lvlNormal, lvlElite, lvlHard };

            lvlNormalName = FindInChild<UILabel>("bgs/normal/Label");
            lvlEliteName = FindInChild<UILabel>("bgs/elite/Label");
            lvlHardName = FindInChild<UILabel>("bgs/hard/Label");
            listLabelNames = new List<UILabel>() { lvlNormalName, lvlEliteName, lvlHardName };

            spNormal = FindInChild<UISprite>("spNormal");
            spElite = FindInChild<UISprite>("spElite");
            spHard = FindInChild<UISprite>("spHard");
            listIcon = new List<UISprite>() { spNormal, spElite, spHard };

            btnFightNormal = FindInChild<Button>("btnFightNormal");
            btnFightNormal.onClick = (e) => { onFight(DailyDungeonMode.Difficulty.Normal); };

            btnEntrustNormal = FindInChild<Button>("btnEntrustNormal");
            btnEntrustNormal.onClick = delegate (GameObject o) { onEntrust(DailyDungeonMode.Difficulty.Normal); };
            SetBtnGoodsIcon(btnEntrustNormal);

            btnFightElite = FindInChild<Button>("btnFightElite");
            btnFightElite.onClick = delegate (GameObject o) { onFight(DailyDungeonMode.Difficulty.Elite); };

            btnEntrustElite = FindInChild<Button>("btnEntrustElite");
            btnEntrustElite.onClick = delegate (GameObject o) { onEntrust(DailyDungeonMode.Difficulty.Elite); };
            SetBtnGoodsIcon(btnEntrustElite);

            btnFightHard = FindInChild<Button>("btnFightHard");
            btnFightHard.onClick = delegate (GameObject o) { onFight(DailyDungeonMode.Difficulty.Hard); };

            btnEntrustHard = FindInChild<Button>("btnEntrustHard");
            btnEntrustHard.onClick = delegate (GameObject o) { onEntrust(DailyDungeonMode.Difficulty.Hard); };
            SetBtnGoodsIcon(btnEntrustHard);

            FindInChild<Button>("btnClose").onClick = delegate (GameObject o) { CloseView(); };

            listBtnFight = new List<GameObject>();
            listBtnFight.Add(btnFightNormal.gameObject);
            listBtnFight.Add(btnFightElite.gameObject);
            listBtnFight.Add(btnFightHard.gameObject);

            listBtnEntrust = new List<GameObject>();
            listBtnEntrust.Add(btnEntrustNormal.gameObject);
            listBtnEntrust.Add(btnEntrustElite.gameObject);
            listBtnEntrust.Add(btnEntrustHard.gameObject);

            listStars = new List<UISprite>();
            string[] lvls = { "starNormal", "starElite", "starHard" };
            for (int i = 0; i < lvls.Length; i++)
            {
                // Each star group is expected to have children named 0, 1 and 2.
                for (int j = 0; j < 3; j++)
                {
                    listStars.Add(FindInChild<UISprite>(lvls[i] + "/" + j));
                }
            }

            // The rules window is keyed by the same id as the dungeon config.
            FindInChild<UIWidgetContainer>("rule").onClick = delegate (GameObject o) { RulesView.instance.ShowWindow((int)id); };
            goodsnum = FindInChild<UILabel>("goodsnum");
            // Stays empty unless a goods update arrives while id is 136 or 137.
            goodsnum.text = string.Empty;
        }

        /// <summary>
        /// Closes the panel right away and shows only a confirm alert. Pressing OK takes the same
        /// path as the Normal fight button.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            CloseView();
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("DailyDungeonEnterView_1000"), "OK_CANCEL", () =>
             {
                 onFight(DailyDungeonMode.Difficulty.Normal);
             },
             LanguageManager.GetWord("DailyDungeonEnterGoldView_100"),
             null,
             LanguageManager.GetWord("DailyDungeonEnterGoldView_200"));
        }
        #endregion

        /// <summary>
        /// Resets the panel to its default state: all stars unlit, entrust buttons hidden, fight
        /// buttons at the pos2 positions and enabled.
        /// </summary>
        private void ChongZhi()
        {
            for (int i = 0; i < listStars.Count; i++)
            {
                listStars[i].spriteName = "star03";
            }
            for (int i = 0; i < listBtnEntrust.Count; i++)
            {
                listBtnEntrust[i].SetActive(false);
                // listBtnFight and listBtnEntrust both hold three entries, so one index serves
                // both lists.
                listBtnFight[i].transform.localPosition = new Vector3(pos2[i], -155);
                listBtnFight[i].GetComponent<Button>().isEnabled = true;
            }
        }

        #region 事件绑定
        /// <summary>
        /// Must be paired with CancelUpdateHandler so the singletons do not keep calling this view
        /// after it closes.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam += this.DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated += this.DataUpdatedGoodsNum;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam -= this.DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated -= this.DataUpdatedGoodsNum;
        }

        /// <summary>
        /// Reacts only to UPDATE_GOODS from GoodsMode. For panel 136 it shows the bag count of item
        /// 100063, for 137 that of item 100064, and for any other id it leaves the label unchanged.
        /// </summary>
        void DataUpdatedGoodsNum(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                if (id == 136u)
                {
                    goodsnum.text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_600"), Singleton<GoodsMode>.Instance.getGoodsCountInBag(100063));
                }
                else if (id == 137u)
                {
                    goodsnum.text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_700"), Singleton<GoodsMode>.Instance.getGoodsCountInBag(100064));
                }
            }
        }

        /// <summary>
        /// Only code 2 from DailyDungeonMode is handled. If the param is not a DailyDungeonInfoVo,
        /// the "as" cast passes null to updateInfo.
        /// </summary>
        void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<DailyDungeonMode>.Instance)
            {
                if (code == 2)
                {
                    updateInfo(param as DailyDungeonInfoVo);
                }
            }
        }
        #endregion

        #region 响应到界面
        /// <summary>
        /// Redraws the panel from the server info, one entry per difficulty. GetDifficulty turns
        /// each entry's mapid into an index into the three-entry lists, so it must return 0, 1 or
        /// 2.
        /// </summary>
        void updateInfo(DailyDungeonInfoVo vo)
        {
            labelTimes.text = String.Format(LanguageManager.GetWord("DailyDungeonEnterView_500"), vo.remain);
            for (int i = 0; i < vo.list.Count; i++)
            {
                PCustomDataType.PDungeonDailyInfo pinfo = vo.list[i];
                byte mapDiff = (byte)Singleton<DailyDungeonMode>.Instance.GetDifficulty(id, pinfo.mapid);
                // A grade of 3 or more shows the entrust button and shifts the fight button to
                // pos; a lower grade hides entrust and uses pos2.
                if (pinfo.grade >= 3)
                {
                    listBtnEntrust[mapDiff].SetActive(true);
                    listBtnFight[mapDiff].transform.localPosition = new Vector3(this.pos[mapDiff], -155);
                }
                else
                {
                    listBtnEntrust[mapDiff].SetActive(false);
                    listBtnFight[mapDiff].transform.localPosition = new Vector3(this.pos2[mapDiff], -155);
                }
                // An entry after the first is fightable only if the previous entry in vo.list has
                // a grade above 0. The first entry is always enabled here.
                if (i > 0)
                {
                    if (vo.list[i - 1].grade > 0)
                    {
                        listBtnFight[mapDiff].GetComponent<Button>().isEnabled = true;
                    }
                    else
                    {
                        listBtnFight[mapDiff].GetComponent<Button>().isEnabled = false;
                    }
                }
                else
                {
                    listBtnFight[mapDiff].GetComponent<Button>().isEnabled = true;
                }
                // Lights one star per grade point. For example, grade 2 at difficulty 1 lights
                // stars 3 and 4 and leaves star 5 unlit.
                for (int j = 0; j < 3; j++)
                {
                    int index = mapDiff * 3 + j;
                    if (j < pinfo.grade)
                    {
                        listStars[index].spriteName = "star07";
                    }
                    else
                    {
                        listStars[index].spriteName = "star03";
                    }
                }
            }
            // Sets isEnabled for every fight button after the loop above, so this loop decides the
            // final enabled state. For example, with a list of one entry, buttons 0 and 1 are
            // enabled and button 2 is disabled.
            for (int i = 0; i < listBtnFight.Count; i++)
            {
                if (i <= vo.list.Count)
                {
                    listBtnFight[i].GetComponent<Button>().isEnabled = true;
                }
                else
                {
                    listBtnFight[i].GetComponent<Button>().isEnabled = false;
                }
            }
        }

        /// <summary>
        /// If ExperienceMode.CheckShowQuitTips returns true, this method returns at once and leaves
        /// the level check and scene change to the callback passed in. Otherwise it runs the same
        /// steps directly below.
        /// </summary>
        private void onFight(DailyDungeonMode.Difficulty type)
        {
            curFightType = type;
            SysDailyActivityDungeonVo dungeonVo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);

            if (ExperienceMode.CheckShowQuitTips(() =>
            {
                // need_lvl is indexed by the difficulty's integer value.
                if (dungeonVo.need_lvl[(int)type] > MeVo.instance.Level)
                {
                    MessageManager.Show(LanguageManager.GetWord("DailyDungeonEnterView_200"), MessageManager.ShowType.NORMAL);
                    return;
                }
                Singleton<MapMode>.Instance.changeScene(Singleton<DailyDungeonMode>.Instance.GetMapId(id, curFightType), false, 5f, 1.8f);
                // remainGold is lowered only while it is above zero, so it never drops below 0.
                if (Singleton<DailyDungeonMode>.Instance.remainGold > 0)
                {
                    Singleton<DailyDungeonMode>.Instance.remainGold--;
                }
            }))
            {
                return;
            }

            if (dungeonVo.need_lvl[(int)type] > MeVo.instance.Level)
            {
                MessageManager.Show(LanguageManager.GetWord("DailyDungeonEnterView_200"), MessageManager.ShowType.NORMAL);
                return;
            }
            Singleton<MapMode>.Instance.changeScene(Singleton<DailyDungeonMode>.Instance.GetMapId(id, curFightType), false, 5f, 1.8f);
            if (Singleton<DailyDungeonMode>.Instance.remainGold > 0)
            {
                Singleton<DailyDungeonMode>.Instance.remainGold--;
            }
        }

        /// <summary>
        /// Counts item 100238 in the bag. With fewer than SD_USE_NUM, the alert shows the
        /// shortfall; for example, holding 2 shows 3. The quick clear is requested only if the
        /// player presses OK.
        /// </summary>
        private void onEntrust(DailyDungeonMode.Difficulty type)
        {
            curEntrustType = type;
            int num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238u);
            if (num < SD_USE_NUM)
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("DailyDungeonEnterView_300") + (SD_USE_NUM - num)
                    + LanguageManager.GetWord("DailyDungeonEnterView_400"), string.Empty, entrust, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                entrust();
            }
        }

        /// <summary>
        /// Requests a single quick clear of the map for the difficulty stored in curEntrustType by
        /// onEntrust.
        /// </summary>
        private void entrust()
        {
            Singleton<CopyPointMode>.Instance.ApplyFastFight(Singleton<DailyDungeonMode>.Instance.GetMapId(id, curEntrustType), 1, false);
        }

        /// <summary>
        /// The id must be set before base.OpenView, because opening the view reads panelID and the
        /// handlers read id.
        /// </summary>
        public void Open(uint panelId)
        {
            id = panelId;
            base.OpenView();
        }

        /// <summary>
        /// Shows item 100238, the item onEntrust counts, on the entrust button, with the sprite
        /// named by its id in the CommonIcon atlas.
        /// </summary>
        private void SetBtnGoodsIcon(Button btn)
        {
            UISprite icon = btn.FindInChild<UISprite>("icon");
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            icon.spriteName = 100238u.ToString();
        }

        /// <summary>
        /// Left empty, so the parameterless open does nothing; only Open(uint) opens the panel.
        /// </summary>
        public override void OpenView()
        {
        }
        #endregion
    }
}
