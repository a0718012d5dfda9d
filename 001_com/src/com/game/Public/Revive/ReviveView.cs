/*
 * Shows the revive panel for the current map and prices an in-place revive from the map's
 * revive_cost table and the revive count passed to OpenView. OpenView must run first: it sets
 * reviveCost, the auto-revive start time and the countdown deadline, and Init and
 * HandleAfterOpenView then build the buttons and the cost display. Update either fires the system
 * auto-revive after five seconds or, once the map's countdown runs out, falls back to SafeRevive.
 * Button clicks go through OnReviveNowClick, which picks free revive, using goods 100055, a cost
 * confirmation, or SafeRevive.
 */
using System;
using System.Linq;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.vo;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;

namespace com.game.Public.Revive
{
    public class ReviveView : BaseView<ReviveView>
    {
        private int ui;
        
        private uint reviveCost = 0;

        private UILabel lab_cost;
        private UILabel lab_num;
        private UISprite costIcon;
        /// <summary>
        /// Count of goods 100055 held when the view opened, clamped to 0 when none are found; while
        /// it is nonzero a paid revive uses one of these instead of reviveCost.
        /// </summary>
        private ushort itemCount = 0;

        private float reviveTime;
        private bool isShowTime;
        private Button btnRevive;
        private Button btnReviveFree;
        private Button btnSafeRevive;

        private Button btnStrength;
        private Button btnSkill;
        private Button btnTrump;
        private Button btnMount;
        private GameObject title;
        /// <summary>
        /// Time.time when OpenView ran; it is set to -1 once auto-revive has fired or been
        /// abandoned, and that ends the auto-revive branch of Update.
        /// </summary>
        private float f_sysAutoReviveTime;

        public override string url
        {
            get { return "UI/WildBoss/ReviveView.assetbundle"; }
        }

        public override bool IsCloseCantrol
        {
            get { return false; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {           
            lab_cost = FindInChild<UILabel>("btn_queding/cost/lab_num");
            title = FindChild("title");
            costIcon = FindInChild<UISprite>("btn_queding/cost");
            costIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            
            btnSafeRevive = FindInChild<Button>("btn_safe");
            btnRevive = FindInChild<Button>("btn_queding");
            btnReviveFree = FindInChild<Button>("btn_queding2");
            btnRevive.onClick = OnReviveNowClick;
            btnReviveFree.onClick = OnReviveNowClick;
            btnSafeRevive.onClick = OnReviveNowClick;
      
            btnStrength = FindInChild<Button>("grid/btn_lianbaolu");
            btnSkill = FindInChild<Button>("grid/btn_jineng");
            btnMount = FindInChild<Button>("grid/btn_mount");
            btnTrump = FindInChild<Button>("grid/btn_fabao");
            btnStrength.onClick = OnPrompt;
            btnSkill.onClick = OnPrompt;
            btnMount.onClick = OnPrompt;
            btnTrump.onClick = OnPrompt;
            // Each shortcut shows only if CheckOpenState passes for the same id that OnPrompt
            // later opens, and the grid is repositioned afterwards so hidden buttons leave no gap.
            btnStrength.SetActive(OpenLevelLimitManager.CheckOpenState(124, false));
            btnSkill.SetActive(OpenLevelLimitManager.CheckOpenState(162, false));
            btnMount.SetActive(OpenLevelLimitManager.CheckOpenState(125, false));
            btnTrump.SetActive(OpenLevelLimitManager.CheckOpenState(4, false));
            FindInChild<UIGrid>("grid").Reposition();
        }
        
        /// <summary>
        /// If go matches none of the four buttons, ui keeps its earlier value (0 before any match)
        /// and that id is still opened.
        /// </summary>
        private void OnPrompt(GameObject go)
        {
            if (go == btnSkill.gameObject)
            {
                ui = 162;
            }
            else if (go == btnStrength.gameObject)
            {
                ui = 124;
            }
            else if (go == btnMount.gameObject)
            {
                ui = 125;
            }
            else if (go == btnTrump.gameObject)
            {
                ui = 4;
            }
            UIGuideConst.openByUIGuideID(ui, null);
        }

        protected override void HandleAfterOpenView()
        {
            // Exactly one of the paid and free revive buttons is shown, and both go to
            // OnReviveNowClick.
            btnRevive.SetActive(reviveCost != 0);
            btnReviveFree.SetActive(reviveCost == 0);
            title.SetActive(!MapParser.Instance.IsWildMap);
            var goods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(100055);
            itemCount = goods == null ? (ushort) 0 : (ushort)goods.count;
            // With the item held, the cost reads one item under its icon; otherwise it shows the
            // icon of item 900001 with reviveCost.
            if (itemCount > 0)
            {
                costIcon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(100055).icon.ToString();
                lab_cost.text = "1";
            }else
            {
                costIcon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(900001).icon.ToString();
                lab_cost.text = reviveCost.ToString();
            }
        }

        public override void Update()
        {
            // While auto-revive is on and still pending, this branch returns early, so the
            // countdown check below is skipped until the auto-revive fires or is dropped.
            if (Singleton<SystemSettingMode>.Instance.sysAutoRevive && f_sysAutoReviveTime >= 0)
            {
                // If reviveCost is more than the player's Diam_Bind_First money and no item is
                // held, auto-revive is dropped rather than rechecked every frame.
                if (reviveCost > MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind_First) && itemCount < 1)
                {
                    f_sysAutoReviveTime = -1;
                    return;
                }
                // Counts five seconds of scaled Time.time from OpenView; the countdown below uses
                // realtimeSinceStartup instead.
                if (Time.time - f_sysAutoReviveTime > 5)
                {
                    f_sysAutoReviveTime = -1;
                    // With reviveCost 0 the else branch runs even when items are held.
                    if (reviveCost > 0 && itemCount > 0)
                    {
                        Singleton<RoleMode>.Instance.ReLife(2); //使用道具
                    }else
                    {
                        Singleton<RoleMode>.Instance.ReLife(1); //使用原地
                    }
                }
                return;
            }

            if (!isShowTime) return;
            // With revive 10 in the map data, reviveTime is OpenView's real time plus 10, so
            // SafeRevive runs about ten real seconds later; isShowTime is cleared first so it runs
            // only once.
            var time = reviveTime - Time.realtimeSinceStartup;
            if (time <= 0)
            {
                isShowTime = false;
                SafeRevive();
            }
        }

        //安全复活
        private void SafeRevive()
        {
            // Wild boss, crystal and cross boss maps revive with ReLife(4); any other map leaves
            // the copy through ApplyQuitCopy.
            if (MapParser.Instance.IsWildBoss || MapParser.Instance.IsCrystal || MapParser.Instance.IsCrossBoss)
            {
                Singleton<RoleMode>.Instance.ReLife(4);
            }
            else
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0); 
            }
        }

        private void OnReviveNowClick(GameObject go)
        {
            // The safe button is checked first; otherwise a free map revives at once, a held item
            // is used next, and only then is the player asked to confirm paying reviveCost, which
            // is formatted into ReviveView_400.
            if (btnSafeRevive.gameObject == go)
            {
                SafeRevive();
            }
            else if (reviveCost == 0)
            {
                OnRevive();
            }else if (itemCount > 0)
            {
                Singleton<RoleMode>.Instance.ReLife(2); //使用道具
            }
            else
            {
                ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("ReviveView_400"),reviveCost), "Revive_item", () =>
                {
                    OnRevive();
                });
            }
        }

        private void OnRevive()
        {
            Singleton<RoleMode>.Instance.ReLife();
        }

        public void OpenView(int reviveNum=0)
        {
            f_sysAutoReviveTime = Time.time;
            // Index is the revive count clamped to the table: with revive_cost {10, 20, 50} and
            // reviveNum 5, max is 2 and the cost is 50; an empty table gives max -1 and a free
            // revive.
            var max = MapParser.Instance.MapVo.revive_cost.Length - 1;
            if (max < 0)
            {
                reviveCost = 0;
            }
            else
            {
                reviveCost = MapParser.Instance.MapVo.revive_cost[Math.Min(reviveNum, max)];
            }

            // A revive value of 0 turns the countdown off; reviveTime is still computed but Update
            // never reads it.
            isShowTime = MapParser.Instance.MapVo.revive != 0;
            reviveTime = Time.realtimeSinceStartup + MapParser.Instance.MapVo.revive;
            // The cost and timers are set before base.OpenView so they are in place for the view's
            // open handling.
            base.OpenView();
        }
    }
}
