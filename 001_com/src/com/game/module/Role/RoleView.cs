using System;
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
    /// Halidom, Closet, DragonSpirit). Each OpenX opens the screen on that panel; OpenView alone
    /// opens it on the properties.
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
        }

        protected override void HandleAfterOpenView()
        {
            Action open = openPanel ?? (() => Singleton<RolePropView>.Instance.OpenView());
            openPanel = null;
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
        }

        // Opens the screen on one panel, or switches to it when the screen is open already.
        private void OpenOn(Action open)
        {
            if (IsOpened)
            {
                HandleBeforeCloseView();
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
