/*
 * Shows the entry panel for one daily dungeon, chosen by the id that Open stores before the base
 * view opens. Init wires the buttons and finds the widgets once. HandleAfterOpenView then rebuilds
 * a scroll list of toggles, one per map of that dungeon. Choosing a toggle the player's level
 * allows sets MapId, which the single, team, match and entrust actions read. RegisterUpdateHandler
 * and CancelUpdateHandler add and remove handlers on three data modes, so the remaining-times
 * label, the item count and the matching popup stay current while the panel is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.data;
using com.game.module.Team;
using Com.Game.Module.Copy;
using com.game.module.map;
using com.game.module.Experience;
using com.game.Public.Rules;
using com.game.consts;
using com.game.Public.Message;
using UnityEngine.SceneManagement;
using Com.Game.Module.Manager;
using com.game.Public.Confirm;
using Com.Game.Module.Role;
using Com.Game.Module.TeamCopy;
using com.game.vo;

namespace Assets.Scripts.com.game.module.DungeonEnter
{
    class DailyDungeonEnterView : BaseView<DailyDungeonEnterView>
    {
        /// <summary>
        /// 打开界面的id
        /// </summary>
        override public int panelID
        {
            get
            {
                // Returns the id stored by Open, so it only holds the right value once Open has
                // run.
                return (int)id;
            }
        }

        /// <summary>
        /// 三个item位置
        /// </summary>
        private int[] pos = { -193, 59, 312 };
        /// <summary>
        /// Horizontal x offsets, one for each difficulty index 0 to 2; ChongZhi places the fight
        /// buttons at these offsets with y -155.
        /// </summary>
        private int[] pos2 = { -251, 0, 251 };

        private UILabel labelTimes;
        private UILabel labelTitle;

        /// <summary>
        /// 左上角信息
        /// </summary>
        private UILabel lvlNormal;
        private UILabel lvlElite;
        private UILabel lvlHard;

        /// <summary>
        /// 左下角难度名字
        /// </summary>
        private UILabel lvlNormalName;
        private UILabel lvlEliteName;
        private UILabel lvlHardName;

        /// <summary>
        /// 难度按钮
        /// </summary>
        private Button btnFightElite;
        private Button btnFightHard;

        /// <summary>
        /// 委托按钮
        /// </summary>
        private Button btnEntrustNormal;
        private Button btnEntrustElite;
        private Button btnEntrustHard;

        public Button btnFightNormal;

        /// <summary>
        /// 设置的id
        /// </summary>
        private uint id;

        /// <summary>
        /// 记录当前点击的是什么状态的战斗
        /// </summary>
        private DailyDungeonMode.Difficulty curFightType;

        /// <summary>
        /// 记录当前点击的是什么状态的委托
        /// </summary>
        private DailyDungeonMode.Difficulty curEntrustType;

        /// <summary>
        /// 战斗按钮列表
        /// </summary>
        private List<GameObject> listBtnFight;

        /// <summary>
        /// 委托按钮列表
        /// </summary>
        private List<GameObject> listBtnEntrust;

        /// <summary>
        /// 最下面的星级按钮
        /// </summary>
        private UISprite spNormal;
        private UISprite spElite;
        private UISprite spHard;

        /// <summary>
        /// 按钮列表（有序
        /// </summary>
        private List<UISprite> listIcon;

        /// <summary>
        /// label列表（有序
        /// </summary>
        private List<UILabel> listLabelLv;
        private List<UILabel> listLabelNames;
        private List<UISprite> listStars;

        /// <summary>
        /// 底图图标
        /// </summary>
        private string[] iconUrl = { "fb_putong", "fb_jingying", "fb_kunnan" };

        /// <summary>
        /// Filled in HandleAfterOpenView by splitting a language word on the full-width comma '，'.
        /// </summary>
        private string[] names = new string[] { };

        private UILabel goodsnum;
        private UIScrollView scrollview;
        private UIGrid scrollgrid;
        private GameObject item;
        private Button btn_single;
        private Button btn_more;
        private Button btn_auto;
        /// <summary>
        /// The last toggle whose map the player could enter; a locked choice turns this one back
        /// on.
        /// </summary>
        private UIToggle currentTog;
        /// <summary>
        /// Map entered or matched by every fight action and the team action; it only changes when a
        /// toggle is accepted.
        /// </summary>
        private uint MapId;
        private const int SD_USE_NUM = 5;

        /// <summary>
        /// Runs once, before any opening, so only widget lookups and handlers that do not depend on
        /// id belong here.
        /// </summary>
        protected override void Init()
        {
            btn_single = FindInChild<Button>("btnsingle");
            btn_single.onClick = onSingleFight;
            btn_more = FindInChild<Button>("btnmore");
            btn_more.onClick = onMoreFight;
            btn_auto = FindInChild<Button>("btnauto");
            btn_auto.onClick = onAutoFight;
            // The match handler stays wired, but the button stays hidden.
            btn_auto.SetActive(false);

            labelTitle = FindInChild<UILabel>("title");
            labelTimes = FindInChild<UILabel>("times");

            lvlNormal = FindInChild<UILabel>("lvlNormal");
            lvlElite = FindInChild<UILabel>("lvlElite");
            lvlHard = FindInChild<UILabel>("lvlHard");

            listLabelLv = new List<UILabel>();
            listLabelLv.Add(lvlNormal);
            listLabelLv.Add(lvlElite);
            listLabelLv.Add(lvlHard);

            lvlNormalName = FindInChild<UILabel>("bgs/normal/Label");
            lvlEliteName = FindInChild<UILabel>("bgs/elite/Label");
            lvlHardName = FindInChild<UILabel>("bgs/hard/Label");
            listLabelNames = new List<UILabel>();
            listLabelNames.Add(lvlNormalName);
            listLabelNames.Add(lvlEliteName);
            listLabelNames.Add(lvlHardName);

            spNormal = FindInChild<UISprite>("spNormal");
            spElite = FindInChild<UISprite>("spElite");
            spHard = FindInChild<UISprite>("spHard");
            listIcon = new List<UISprite>();
            listIcon.Add(spNormal);
            listIcon.Add(spElite);
            listIcon.Add(spHard);

            FindInChild<Button>("btnClose").onClick = (o) => CloseView();

            listBtnFight = new List<GameObject>();
            FindInChild<UIWidgetContainer>("rule").onClick = delegate (GameObject o)
            {
                RulesView.instance.ShowWindow((int)id, null);
            };
            goodsnum = FindInChild<UILabel>("goodsnum");
            goodsnum.text = string.Empty;
            scrollview = FindInChild<UIScrollView>("ScrollView");
            scrollgrid = FindInChild<UIGrid>("ScrollView/Grid");
            // Template row; it is both the source for clones and the row for index 0, because rows
            // are found by their index name.
            item = FindChild("ScrollView/Grid/0");
            // Adds an ItemContainer to the "item" child if it is missing, then shows goods 900000
            // in it.
            var ic = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item")).initContainer();
            ic.setGoods(900000u, 0u, true);
            ic.updateGoodsSprite(true);
        }

        /// <summary>
        /// Runs on every opening, so all id-dependent content is rebuilt here rather than in Init.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // Id 136 takes one word list and every other id takes the other.
            if (id == 136)
                names = LanguageManager.GetWord("DailyDungeonEnterView_800").Split('，');
            else
                names = LanguageManager.GetWord("DailyDungeonEnterView_900").Split('，');
            SysGuideLimitVo sysGuideLimitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(id);
            labelTitle.text = sysGuideLimitVo.name;

            SysDailyActivityDungeonVo sysDailyActivityDungeonVo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            SysMapVo sysMap = BaseDataMgr.instance.GetMapVo(sysDailyActivityDungeonVo.map_id[0]);
            // Asks for the remaining-times data for the first map's subtype; the reply comes back
            // through DataUpdatedWithParam into updateInfo.
            Singleton<DailyDungeonControl>.Instance.GetInfo((uint)sysMap.subtype);
            // One row per need_lvl entry; row i reads map_id[i], so map_id needs at least as many
            // entries as need_lvl.
            for (int i = 0; i < sysDailyActivityDungeonVo.need_lvl.Length; i++)
            {
                // Reuses a row left from an earlier opening when one with this index name exists,
                // and otherwise clones the template and gives it the index as its name, which the
                // toggle handler later parses back.
                GameObject child = NGUITools.FindChild(scrollgrid.gameObject, i.ToString());
                if (child == null)
                {
                    child = NGUITools.AddChild(scrollgrid.gameObject, item);
                    child.name = i.ToString();
                }
                child.SetActive(true);
                // Assigned with = rather than +=, so reopening replaces the handler instead of
                // stacking copies.
                child.GetComponent<UIToggle>().onStateChange = delegate (Boolean state)
                 {
                     if (state)
                     {
                         SysDailyActivityDungeonVo sysDailyActivityDungeonVo2 = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
                         SysMapVo sysMap2 = BaseDataMgr.instance.GetMapVo(sysDailyActivityDungeonVo2.map_id[int.Parse(UIToggle.current.name)]);
                         // Too low a level: shows a message and turns the previous valid toggle
                         // back on, leaving MapId as it was; with no previous toggle the locked
                         // one stays selected.
                         if (MeVo.instance.Level < sysMap2.lvl)
                         {
                             MessageManager.Show(LanguageManager.GetWord("DailyDungeonEnterView_200"), MessageManager.ShowType.NORMAL);
                             if (currentTog)
                                 currentTog.value = true;

                             return;
                         }
                         MapId = (uint)sysMap2.id;
                         currentTog = UIToggle.current;
                     }
                 };
                // For the first row, if it is already on, setting value to true again raises no
                // onStateChange in NGUI, so MapId and currentTog are set directly here; if it is
                // off, the assignment below fires the handler, which does the level check itself.
                if (i == 0)
                {
                    UIToggle first = child.GetComponent<UIToggle>();
                    SysMapVo firstMap = BaseDataMgr.instance.GetMapVo(sysDailyActivityDungeonVo.map_id[0]);
                    if (first.value && MeVo.instance.Level >= firstMap.lvl)
                    {
                        MapId = (uint)firstMap.id;
                        currentTog = first;
                    }
                    first.value = true;
                }
                else
                    child.GetComponent<UIToggle>().value = false;
                // Example: the row's map needs level 30 and the player is level 25, so the label
                // is red and the background becomes iconUrl[0] + "2"; at level 30 or above it is
                // colored normally and uses "1".
                int lvl = BaseDataMgr.instance.GetDataById<SysMapVo>(sysDailyActivityDungeonVo.map_id[i]).lvl;
                UILabel lable = NGUITools.FindInChild<UILabel>(child, "lvl");
                UILabel name = NGUITools.FindInChild<UILabel>(child, "normal/name");
                UISprite bg = NGUITools.FindInChild<UISprite>(child, "background");
                name.text = BaseDataMgr.instance.GetDataById<SysMapVo>(sysDailyActivityDungeonVo.map_id[i]).name;
                if (MeVo.instance.Level < lvl)
                {
                    lable.text = ColorConst.RedText(string.Format(LanguageManager.GetWord("DailyDungeonEnterView_100"), VoUtils.GetLevelString((uint)lvl, false)[0]));
                    bg.spriteName = iconUrl[i / 3] + "2";
                }
                else
                {
                    lable.text = ColorConst.Color1Text(string.Format(LanguageManager.GetWord("DailyDungeonEnterView_100"), VoUtils.GetLevelString((uint)lvl, false)[0]));
                    bg.spriteName = iconUrl[i / 3] + "1";
                }
                bg.MakePixelPerfect();
            }
            // Has no end condition: it walks the index names past the current count and hides rows
            // kept from an earlier, longer list, stopping at the first missing name. With 6 rows
            // before and 4 now, rows 4 and 5 are hidden and the loop stops at 6.
            for (int i = sysDailyActivityDungeonVo.need_lvl.Length; ; i++)
            {
                GameObject extra = NGUITools.FindChild(scrollgrid.gameObject, i.ToString());
                if (extra == null)
                    break;
                extra.SetActive(false);
            }
            // Repositions after the visibility changes so hidden rows take no space, then scrolls
            // back to the start.
            scrollgrid.Reposition();
            scrollview.ResetPosition();

            //更新物品
            if (id == 136)
                goodsnum.text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_600"), Singleton<GoodsMode>.Instance.getGoodsCountInBag(100063));
            else if (id == 137)
                goodsnum.text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_700"), Singleton<GoodsMode>.Instance.getGoodsCountInBag(100064));
        }

        private void ChongZhi()
        {
            for (int i = 0; i < listStars.Count; i++)
            {
                listStars[i].spriteName = "star03";
            }
            for (int i = 0; i < listBtnEntrust.Count; i++)
            {
                listBtnEntrust[i].SetActive(false);
                listBtnFight[i].transform.localPosition = new Vector3(pos2[i], -155);
                listBtnFight[i].GetComponent<Button>().isEnabled = true;
            }
        }

        /// <summary>
        /// Each subscription here has a matching removal in CancelUpdateHandler; the two lists must
        /// stay paired, or handlers keep running after the panel closes.
        /// </summary>
        override public void RegisterUpdateHandler()
        {
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdatedGoodsNum;
            Singleton<TeamCopyMode>.Instance.dataUpdated += UpdateTeamCopyView;
        }

        override public void CancelUpdateHandler()
        {
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdatedGoodsNum;
            Singleton<TeamCopyMode>.Instance.dataUpdated -= UpdateTeamCopyView;
        }

        /// <summary>
        /// Code 2 opens the matching popup, whose cancel callback cancels the match and closes it,
        /// and code 3 closes it; other codes are ignored. The content is set after OpenView.
        /// </summary>
        private void UpdateTeamCopyView(object sender, int code)
        {
            switch (code)
            {
                case 2:
                    Singleton<MatchingView>.Instance.OpenView(() =>
                    {
                        Singleton<TeamCopyMode>.Instance.CancelMatch();
                        Singleton<MatchingView>.Instance.CloseView();
                    });
                    Singleton<MatchingView>.Instance.content = LanguageManager.GetWord("TeamCopyView_700");
                    break;
                case 3:
                    Singleton<MatchingView>.Instance.CloseView();
                    break;
            }
        }

        /// <summary>
        /// 更新物品数量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        private void DataUpdatedGoodsNum(object sender, int code)
        {
            // Reacts only to UPDATE_GOODS from the goods mode and uses the same texts as the
            // opening; for ids other than 136 and 137 the text is not changed.
            if (sender == (object)Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                if (id == 136)
                    goodsnum.text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_600"), Singleton<GoodsMode>.Instance.getGoodsCountInBag(100063));
                else if (id == 137)
                    goodsnum.text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_700"), Singleton<GoodsMode>.Instance.getGoodsCountInBag(100064));
            }
        }

        private void DataUpdatedWithParam(System.Object sender, int code, System.Object param)
        {
            // Only UPDATE_INFO from the daily dungeon mode is handled, and its param is read as a
            // DailyDungeonInfoVo.
            if (sender == (object)Singleton<DailyDungeonMode>.Instance && code == DailyDungeonMode.UPDATE_INFO)
            {
                updateInfo(param as DailyDungeonInfoVo);
            }
        }

        /// <summary>
        /// 刷新次数信息
        /// </summary>
        /// <param name="vo"></param>
        private void updateInfo(DailyDungeonInfoVo vo)
        {
            labelTimes.text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_500"), vo.remain);
        }

        private void onSingleFight(GameObject obj)
        {
            // While in a team, entering alone first asks for confirmation; OK leaves the team and
            // then enters, and Cancel does nothing.
            if(Singleton<TeamMode>.Instance.MyTeamInfo != null)
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("DailyDungeonEnterView_1100"), "OK_CANCEL",
                    () =>
                    {
                        Singleton<TeamControl>.Instance.QuitTeam();
                        SingleFight();
                    },LanguageManager.GetWord("ConfirmView.Ok"),null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                SingleFight();
            }
        }

        /// <summary>
        /// When CheckShowQuitTips returns true, the enter steps go to it as a callback and are not
        /// run here; when it returns false they run at once. Both paths enter MapId and then ask
        /// for fresh info for that map's subtype.
        /// </summary>
        private void SingleFight()
        {
            SysMapVo map = BaseDataMgr.instance.GetMapVo(MapId);
            if (ExperienceMode.CheckShowQuitTips(() =>
            {
                Singleton<TeamControl>.Instance.IntoMap(MapId);
                Singleton<DailyDungeonControl>.Instance.GetInfo((uint)map.subtype);
            }))
            {
                return;
            }
            Singleton<TeamControl>.Instance.IntoMap(MapId);
            Singleton<DailyDungeonControl>.Instance.GetInfo((uint)map.subtype);
        }

        /// <summary>
        /// Uses the same quit-tips pattern. A leader is asked to confirm changing the team target
        /// to MapId, with a level range from the map's level to the player's level plus 750, both
        /// cast to ushort, before the team view opens on MapId. Anyone else opens the team view
        /// directly.
        /// </summary>
        private void onMoreFight(GameObject obj)
        {
            SysMapVo map = BaseDataMgr.instance.GetMapVo(MapId);
            if (ExperienceMode.CheckShowQuitTips(() =>
            {
                if (Singleton<TeamMode>.Instance.IsLeader())
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("TeamCopyView_900") + map.name, "CHANGE_TEAM_TARGET",
                    () =>
                    {
                        Singleton<TeamControl>.Instance.ChangeMap(MapId, (ushort)(map.lvl), (ushort)(MeVo.instance.Level + 750));
                        Singleton<TeamView>.Instance.OpenView(MapId);
                    });
                }
                else
                {
                    Singleton<TeamView>.Instance.OpenView(MapId);
                }
            }))
            {
                return;
            }
            if (Singleton<TeamMode>.Instance.IsLeader())
            {
                ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("TeamCopyView_900") + map.name, "CHANGE_TEAM_TARGET",
                () =>
                {
                    Singleton<TeamControl>.Instance.ChangeMap(MapId, (ushort)(map.lvl), (ushort)(MeVo.instance.Level + 750));
                    Singleton<TeamView>.Instance.OpenView(MapId);
                });
            }
            else
            {
                Singleton<TeamView>.Instance.OpenView(MapId);
            }

        }

        private void onAutoFight(GameObject obj)
        {
            if (ExperienceMode.CheckShowQuitTips(() =>
            {
                ConfirmSingleMatch();
            }))
            {
                return;
            }
            ConfirmSingleMatch();
        }

        /// <summary>
        /// When quit tips apply, it first asks to leave the current copy and stores the match in
        /// changeMapFunc to run after the map change; otherwise it starts Match(1, MapId) at once.
        /// </summary>
        private void ConfirmSingleMatch()
        {
            if (MapParser.Instance.IsShowQuitTips)
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
                Singleton<MapMode>.Instance.changeMapFunc = delegate
                {
                    Singleton<TeamCopyMode>.Instance.Match(1, MapId);
                };
            }
            else
            {
                Singleton<TeamCopyMode>.Instance.Match(1, MapId);
            }

        }

        /// <summary>
        /// 委托
        /// </summary>
        /// <param name="type"></param>
        private void onEntrust(DailyDungeonMode.Difficulty type)
        {
            // Stored here because entrust takes no arguments and may run later, from the confirm
            // dialog.
            curEntrustType = type;
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238u);
            // With fewer than 5 of goods 100238 it shows the shortfall (a count of 2 shows 3) and
            // runs entrust only if OK is pressed; with enough, it runs entrust directly.
            if (count < 5)
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("DailyDungeonEnterView_300") + (5 - count) + LanguageManager.GetWord("DailyDungeonEnterView_400"),
                    string.Empty,
                    entrust, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                entrust();
            }
        }
        static System.Action ded;
        private void entrust()
        {
            // Finds the map from id and the stored difficulty and asks for one fast fight on it.
            Singleton<CopyPointMode>.Instance.ApplyFastFight(Singleton<DailyDungeonMode>.Instance.GetMapId(id, curEntrustType), 1, false);
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public void Open(uint panelId)
        {
            // Id is set before base.OpenView so that panelID and HandleAfterOpenView read the new
            // panel's data.
            id = panelId;
            base.OpenView();
        }

        private void SetBtnGoodsIcon(Button btn)
        {
            UISprite sprite = btn.FindInChild<UISprite>("icon");
            sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // The sprite name is the goods id as text, "100238", taken from the CommonIcon atlas.
            sprite.spriteName = "" + 100238u;
        }

        /// <summary>
        /// Left empty, so the panel is opened through Open(panelId), which calls base.OpenView
        /// itself.
        /// </summary>
        override public void OpenView()
        {
        }
    }
}
