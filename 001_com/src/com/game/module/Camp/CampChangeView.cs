/*
 * Shows a confirmation panel for moving the player into the other camp. Each time the panel opens,
 * its text label is rebuilt from the player's current camp, the opposite camp and the name of a
 * required item. The confirm button first checks the bag for that item. If at least one is there,
 * it shows an OK/Cancel alert whose OK callback sends request 115_7 through CampControl and closes
 * the panel. Item names are read from item data and wrapped in a color format picked from the
 * item's color.
 */
using Assets.Scripts.com.game.module.Role.Goods;

namespace Com.Game.Module.Camp
{
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.vo;
    using Com.Game.Module.Role;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class CampChangeView : BaseView<CampChangeView>
    {
        private UILabel lab_text;
        private Button btn_quxiao;
        private Button btn_queding;

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 0x132;
            }
        }

        public override bool waiting
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Camp/CampChangeView.assetbundle";
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Rebuilds the label from the current campGroup before the base after-open step runs,
            // so the text matches the player's camp on every open, not just the first.
            this.UpdateInfo();
            base.HandleAfterOpenView();
        }

        protected override void Init()
        {
            base.FindInChild<Button>("btn_close").onClick = o => base.CloseView();
            this.lab_text = base.FindInChild<UILabel>("lab_text");
            this.btn_quxiao = base.FindInChild<Button>("btn_quxiao");
            this.btn_queding = base.FindInChild<Button>("btn_queding");
            this.btn_quxiao.onClick = o => base.CloseView();
            this.btn_queding.onClick = delegate (GameObject o) {
                // With fewer than one of item 100091 in the bag, the guide view for that item
                // opens instead, and no alert or request follows.
                if(Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)100091, -1) < 1)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)100091);
                    return;
                }

                string alertText = string.Empty;
                // campGroup 1 picks the _100/_200 texts and items 100087/100088; any other value
                // picks the _300/_400 texts and items 100089/100090.
                if (MeVo.instance.campGroup == 1)
                    alertText = string.Format(LanguageManager.GetWord("CampChangeView_100"),
                        com.game.consts.ColorConst.PurpleText(LanguageManager.GetWord("CampChangeView_200")),
                        getGoodsName(100087),
                        getGoodsName(100088));
                else
                    alertText = string.Format(LanguageManager.GetWord("CampChangeView_300"),
                        com.game.consts.ColorConst.PurpleText(LanguageManager.GetWord("CampChangeView_400")),
                        getGoodsName(100089),
                        getGoodsName(100090));
                // Only the OK callback sends the camp-change request and closes this panel; the
                // empty string and null are passed for the remaining alert arguments.
                ConfirmMgr.Instance.ShowCommonAlert(alertText, "OK_CANCEL", delegate {
                    Singleton<CampControl>.Instance.Send115_7();
                    base.CloseView();
                }, "", null);
            };
        }

        private string getGoodsName(uint id)
        {
            var goodsvo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(id);
            // ConvertColorFormat returns a format string for the item's color, and the item name
            // is placed into its {0} slot.
            return string.Format(com.game.consts.GoodsConst.ConvertColorFormat(goodsvo.color, true), goodsvo.name);
        }

        private void UpdateInfo()
        {
            string src = CampMode.GetCampGroupName(MeVo.instance.campGroup) + LanguageManager.GetWord("CampChangeView_500");
            // The opposite camp is 2 when campGroup is 1 and 1 for any other value, so campGroup 2
            // gives 1, and so does campGroup 0.
            string str2 = CampMode.GetCampGroupName((byte) ((MeVo.instance.campGroup == 1) ? 2 : 1)) + LanguageManager.GetWord("CampChangeView_600");
            this.lab_text.text = string.Format(LanguageManager.GetWord("CampChangeView_700"), 
                getGoodsName(100091), com.game.consts.ColorConst.PurpleText(src), 
                com.game.consts.ColorConst.PurpleText(str2));
        }
    }
}
