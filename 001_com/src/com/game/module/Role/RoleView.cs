using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Fame;
using com.game.module.GuardSprite;
using com.game.module.RebornMask;
using com.game.module.test;
using Com.Game.Module.Closet;
using Com.Game.Module.Halidom;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// The player's own role screen, the prefab that OtherInfoView shows for another player: a
    /// title, the tabs on the left and one panel each (Property, GuardSpriteView, RebornMask,
    /// Halidom, Closet, DragonSpirit, and Wing, Soul, Shenbing that no view draws). Each OpenX opens the
    /// screen on that panel; OpenView alone opens it on the properties; a tab switches to its panel.
    /// </summary>
    public class RoleView : BaseView<RoleView>
    {
        public UILabel txtTitle;

        public UILabel lab_tog_dragonHg;

        public UILabel lab_tog_dragonBg;

        private Action openPanel;

        public override string url
        {
            get { return "UI/Role/RoleView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            txtTitle = FindInChild<UILabel>("title");
            lab_tog_dragonHg = FindInChild<UILabel>("left/ckb_DragonSpirit/hg/label");
            lab_tog_dragonBg = FindInChild<UILabel>("left/ckb_DragonSpirit/bg/label");
            FindInChild<Button>("btn_close").clickDelegate += go => CloseView();
            Singleton<RolePropView>.Instance.gameObject = FindChild("Property");
            Singleton<GuardSpriteView>.Instance.gameObject = FindChild("GuardSpriteView");
            Singleton<RebornMaskView>.Instance.gameObject = FindChild("RebornMask");
            Singleton<HalidomView>.Instance.gameObject = FindChild("Halidom");
            Singleton<ClosetView>.Instance.gameObject = FindChild("Closet");
            Singleton<DragonSpiritView>.Instance.gameObject = FindChild("DragonSpirit");
            Singleton<DragonVienView>.Instance.gameObject = FindChild("DragonSpirit");
            // Every page starts hidden: the one opened shows itself, and a page no view draws is shown by its tab.
            foreach (string page in new[] { "Property", "GuardSpriteView", "RebornMask", "Halidom", "Closet", "DragonSpirit", "Wing", "Soul", "Shenbing" })
            {
                FindChild(page).SetActive(false);
            }
            // The tabs on the left (one group in the placeholder): a tab turned on shows its page alone.
            Tab("left/ckb_shuxing", () => Singleton<RolePropView>.Instance.OpenView());
            Tab("left/ckb_wing", () => FindChild("Wing").SetActive(true));
            Tab("left/ckb_sprite", () => Singleton<GuardSpriteView>.Instance.OpenView());
            Tab("left/ckb_soul", () => FindChild("Soul").SetActive(true));
            Tab("left/ckb_shenbing", () => FindChild("Shenbing").SetActive(true));
            Tab("left/ckb_Halidom", () => Singleton<HalidomView>.Instance.OpenView());
            Tab("left/ckb_RebornMask", () => Singleton<RebornMaskView>.Instance.OpenView());
        }

        private readonly List<UIToggle> tabs = new List<UIToggle>();

        private void Tab(string path, Action open)
        {
            UIToggle tab = FindInChild<UIToggle>(path);
            tabs.Add(tab);
            tab.onStateChange = on =>
            {
                if (on && IsOpened)
                {
                    HandleBeforeCloseView();
                    open();
                }
            };
        }

        // A page opened by code and not by its tab: no tab stays on, so each tab opens its page again.
        private void TabsOff()
        {
            foreach (UIToggle tab in tabs)
            {
                tab.value = false;
            }
        }

        protected override void HandleAfterOpenView()
        {
            Action open = openPanel ?? (() => Singleton<RolePropView>.Instance.OpenView());
            openPanel = null;
            TabsOff();
            open();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<RolePropView>.Instance.CloseView();
            Singleton<GuardSpriteView>.Instance.CloseView();
            Singleton<RebornMaskView>.Instance.CloseView();
            Singleton<HalidomView>.Instance.CloseView();
            Singleton<ClosetView>.Instance.CloseView();
            Singleton<DragonSpiritView>.Instance.CloseView();
            Singleton<DragonVienView>.Instance.CloseView();
            FindChild("Wing").SetActive(false);
            FindChild("Soul").SetActive(false);
            FindChild("Shenbing").SetActive(false);
        }

        // Opens the screen on one panel, or switches to it when the screen is open already.
        private void OpenOn(Action open)
        {
            if (IsOpened)
            {
                HandleBeforeCloseView();
                TabsOff();
                open();
            }
            else
            {
                openPanel = open;
                OpenView();
            }
        }

        public void OpenProView()
        {
            OpenOn(() => Singleton<RolePropView>.Instance.OpenView());
        }

        public void OpenSprite()
        {
            OpenOn(() => Singleton<GuardSpriteView>.Instance.OpenView());
        }

        public void OpenMask()
        {
            OpenOn(() => Singleton<RebornMaskView>.Instance.OpenView());
        }

        public void OpenHalidom()
        {
            OpenOn(() => Singleton<HalidomView>.Instance.OpenView());
        }

        public void OpenCloset(ClosetSubViewType type)
        {
            OpenOn(() => Singleton<ClosetView>.Instance.OpenView(type));
        }

        public void OpenFame()
        {
            OpenOn(() =>
            {
                Singleton<RolePropView>.Instance.OpenView();
                Singleton<FameView>.Instance.OpenView();
            });
        }

        // DragonSpiritMode.OpenId chooses the page: 2 the dragon veins, else the dragon spirit.
        public void OpenDragonSpirit()
        {
            OpenOn(() =>
            {
                if (DragonSpiritMode.Instance.OpenId == 2)
                {
                    Singleton<DragonVienView>.Instance.OpenView();
                }
                else
                {
                    Singleton<DragonSpiritView>.Instance.OpenView();
                }
            });
        }
    }
}
