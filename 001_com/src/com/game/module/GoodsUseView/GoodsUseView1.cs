/*
 * Runs a popup with two panels: one sends requests to raise one of two embrave entries (ids 1 and
 * 2, each capped at 5), the other shows two fixed goods with their held counts and use buttons.
 * Which OpenView overload is called decides the panel: Init builds both panels hidden, and
 * HandleAfterOpenView reveals one. While open, goods updates redraw the held counts, and map
 * updates with code 0x9c45 replace guWuVo, redraw the embrave counts, push the summed hurtAdd into
 * MapMode and may close the view. The isCanClick flag, cleared by a click and restored in Update,
 * limits how often requests are sent.
 */
namespace com.game.module.GoodsUseView
{
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.battle;
    using com.game.module.map;
    using com.game.module.test;
    using DataUpateHandlerWithParam = com.game.module.test.DataUpateHandlerWithParam;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.vo;
    using Com.Game.Module.Buff;
    using Com.Game.Module.Role;
    using Assets.Scripts.com.game.module.Role.Goods;
    using PCustomDataType;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Both panels live in one asset, so every field below is filled in Init, whatever panel is
    /// opened.
    /// </summary>
    internal class GoodsUseView1 : BaseView<GoodsUseView1>
    {
        /// <summary>
        /// Lets the toggleAuto handler skip writing PlayerPrefs on its first state change after
        /// Init. Only clicks after that are saved.
        /// </summary>
        private bool first = true;
        /// <summary>
        /// Suffix of the PlayerPrefs key for the auto toggle. It is set only by the embrave
        /// overload of OpenView, and the key is the player Id followed by this text.
        /// </summary>
        private string str;
        /// <summary>
        /// Latest embrave state. Every lookup for ids 1 and 2 goes through its list, so it must be
        /// set before the embrave panel or its handlers run.
        /// </summary>
        private GuWuVO guWuVo;
        /// <summary>
        /// True selects the embrave panel and false selects the goods panel. Each OpenView overload
        /// sets it, and HandleAfterOpenView reads it.
        /// </summary>
        private bool isguwu;
        private GameObject guwu;
        private UIToggle toggle1;
        private UIToggle toggle2;
        private UIToggle toggleAuto;
        private Button btn_guwu;
        private Button btn_guwus;
        private UILabel lab_num1;
        private UILabel lab_num2;
        /// <summary>
        /// Cleared by every request button click and set again by Update or HandleAfterOpenView.
        /// While false, both embrave buttons ignore clicks.
        /// </summary>
        private bool isCanClick;
        private GameObject exp;
        private ItemContainer ic1;
        private ItemContainer ic2;
        /// <summary>
        /// Item ids shown and used by the goods panel: goodsId_one for item1 and goodsId_half for
        /// item2.
        /// </summary>
        private uint goodsId_half = 0x18aa7;
        private uint goodsId_one = 0x18aa6;
        private UILabel lab_exp1;
        private UILabel lab_exp2;
        /// <summary>
        /// Seconds between re-enables of isCanClick, used together with time in Update.
        /// </summary>
        private float intervalTime = 0.5f;
        /// <summary>
        /// Earliest Time.time at which Update may set isCanClick again.
        /// </summary>
        private float time;

        /// <summary>
        /// Opens the embrave panel with vo as its starting state and str as the key suffix for the
        /// auto toggle. The fields are set before base.OpenView, which leads to HandleAfterOpenView
        /// reading them.
        /// </summary>
        public void OpenView(GuWuVO vo, string str)
        {
            this.str = str;
            this.isguwu = true;
            this.guWuVo = vo;
            base.OpenView();
        }

        /// <summary>
        /// Removes the handlers that RegisterUpdateHandler added. A new delegate for the same
        /// method and target counts as equal, so the removal works.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            Singleton<MapMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataHandlerParm);
        }

        /// <summary>
        /// Runs only for GoodsMode's UPDATE_GOODS code. It recounts both goods with the same markup
        /// Init uses. A missing PGoods counts as 0, so 0 is shown in the second colour followed by
        /// "/1".
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if ((sender == Singleton<GoodsMode>.Instance) && (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS))
            {
                int count;
                PGoods pGoodsByGoodsId = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(this.goodsId_one);
                if (pGoodsByGoodsId != null)
                {
                    count = (int)pGoodsByGoodsId.count;
                }
                else
                {
                    count = 0;
                }
                if (count > 0)
                {
                    this.lab_exp1.text = $"[09C600]{count}[-][5b3818]/1[-]";
                }
                else
                {
                    this.lab_exp1.text = $"[FF001E]{count}[-][5b3818]/1[-]";
                }
                pGoodsByGoodsId = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(this.goodsId_half);
                if (pGoodsByGoodsId != null)
                {
                    count = (int)pGoodsByGoodsId.count;
                }
                else
                {
                    count = 0;
                }
                if (count > 0)
                {
                    this.lab_exp2.text = $"[09C600]{count}[-][5b3818]/1[-]";
                }
                else
                {
                    this.lab_exp2.text = $"[FF001E]{count}[-][5b3818]/1[-]";
                }
            }
        }

        /// <summary>
        /// Handles only code 0x9c45, whose param must be the new GuWuVO. It rebuilds the embrave
        /// labels and moves the selection away from a capped entry.
        /// </summary>
        private void DataHandlerParm(object sender, int code, object param)
        {
            if (code == 0x9c45)
            {
                bool maxed1 = false;
                bool maxed2 = false;
                this.guWuVo = param as GuWuVO;
                uint hurtAdd = 0;
                // Sums hurtAdd over all entries. For example, entries with 10 and 15 store 25 in
                // MapMode.hurtAdd. This replaces the old total, so it is not added to it.
                foreach (PMapEmbrave embrave in this.guWuVo.list)
                {
                    hurtAdd += embrave.hurtAdd;
                }
                Singleton<MapMode>.Instance.hurtAdd = hurtAdd;
                // A missing entry is shown as 0 in the uncapped style. An entry at exactly 5 uses
                // RedText and marks that side as maxed for the close check below.
                PMapEmbrave entry = this.guWuVo.list.Find(o => o.id == 1);
                if (entry != null)
                {
                    if (entry.num == 5)
                    {
                        this.lab_num1.text = string.Format(LanguageManager.GetWord("GoodsUseView_100"), ColorConst.RedText(entry.num.ToString()));
                        maxed1 = true;
                    }
                    else
                    {
                        this.lab_num1.text = string.Format(LanguageManager.GetWord("GoodsUseView_100"), ColorConst.GreenText(entry.num.ToString()));
                    }
                }
                else
                {
                    this.lab_num1.text = string.Format(LanguageManager.GetWord("GoodsUseView_100"), ColorConst.GreenText("0"));
                }
                entry = this.guWuVo.list.Find(o => o.id == 2);
                if (entry != null)
                {
                    if (entry.num == 5)
                    {
                        this.lab_num2.text = string.Format(LanguageManager.GetWord("GoodsUseView_100"), ColorConst.RedText(entry.num.ToString()));
                        maxed2 = true;
                    }
                    else
                    {
                        this.lab_num2.text = string.Format(LanguageManager.GetWord("GoodsUseView_100"), ColorConst.GreenText(entry.num.ToString()));
                    }
                }
                else
                {
                    this.lab_num2.text = string.Format(LanguageManager.GetWord("GoodsUseView_100"), ColorConst.GreenText("0"));
                }
                // With both sides at 5 nothing remains to buy, so the view closes. With exactly
                // one entry at 5, the other toggle is selected, so a default click hits the open
                // side. For example, if id 1 is at 5, toggle2 is selected.
                if (maxed1 && maxed2)
                {
                    base.CloseView();
                }
                else if (this.guWuVo.list.FindAll(b => b.num == 5).Count == 1)
                {
                    if (this.guWuVo.list.Find(b => b.num == 5).id == 1)
                    {
                        this.toggle2.value = true;
                    }
                    else
                    {
                        this.toggle1.value = true;
                    }
                }
            }
        }

        /// <summary>
        /// Re-enables clicks for the new session, then fills and shows only the panel chosen by
        /// isguwu. The other panel stays hidden from Init.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            this.isCanClick = true;
            if (this.isguwu)
            {
                // Selects toggle1 unless entry 1 exists and sits at 5. Otherwise it selects
                // toggle2 unless entry 2 is also at 5. If both are at 5, neither toggle is changed
                // here.
                if ((this.guWuVo.list.Count == 0) || ((this.guWuVo.list.Find(o => o.id == 1) == null) || ((this.guWuVo.list.Find(o => o.id == 1) != null) && (this.guWuVo.list.Find(o => o.id == 1).num != 5))))
                {
                    this.toggle1.value = true;
                }
                else if ((this.guWuVo.list.Find(o => o.id == 2) == null) || ((this.guWuVo.list.Find(o => o.id == 2) != null) && (this.guWuVo.list.Find(o => o.id == 2).num != 5)))
                {
                    this.toggle2.value = true;
                }
                // Same label rules as DataHandlerParm: RedText at 5, GreenText below it, and "0"
                // when the entry is absent.
                PMapEmbrave embrave = this.guWuVo.list.Find(o => o.id == 1);
                if (embrave != null)
                {
                    if (embrave.num == 5)
                    {
                        this.lab_num1.text = string.Format(LanguageManager.GetWord("GoodsUseView_100"), ColorConst.RedText(embrave.num.ToString()));
                    }
                    else
                    {
                        this.lab_num1.text = string.Format(LanguageManager.GetWord("GoodsUseView_100"), ColorConst.GreenText(embrave.num.ToString()));
                    }
                }
                else
                {
                    this.lab_num1.text = string.Format(LanguageManager.GetWord("GoodsUseView_100"), ColorConst.GreenText("0"));
                }
                embrave = this.guWuVo.list.Find(o => o.id == 2);
                if (embrave != null)
                {
                    if (embrave.num == 5)
                    {
                        this.lab_num2.text = string.Format(LanguageManager.GetWord("GoodsUseView_100"), ColorConst.RedText(embrave.num.ToString()));
                    }
                    else
                    {
                        this.lab_num2.text = string.Format(LanguageManager.GetWord("GoodsUseView_100"), ColorConst.GreenText(embrave.num.ToString()));
                    }
                }
                else
                {
                    this.lab_num2.text = string.Format(LanguageManager.GetWord("GoodsUseView_100"), ColorConst.GreenText("0"));
                }
                this.guwu.SetActive(true);
            }
            else
            {
                this.exp.SetActive(true);
            }
        }

        /// <summary>
        /// Builds both panels once: cost labels, the close button, toggles, request buttons and the
        /// two goods slots. Both panel roots start hidden.
        /// </summary>
        protected override void Init()
        {
            SysMapVo sysVo = MapParser.Instance.MapVo;
            // Each embrave row of the map config supplies the cost label's values. Index 2 is the
            // amount and index 1 is cast to StoreShopConst.MoneyType to get the currency name. Row
            // 0 goes to toggle1 and row 1 to toggle2.
            this.FindInChild<UILabel>("guwu/Grid/toggle1/Label").text = string.Format(LanguageManager.GetWord("GoodsUseView_500"), sysVo.embrave[0][2], StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType) sysVo.embrave[0][1]));
            this.FindInChild<UILabel>("guwu/Grid/toggle2/Label").text = string.Format(LanguageManager.GetWord("GoodsUseView_500"), sysVo.embrave[1][2], StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType) sysVo.embrave[1][1]));
            this.FindInChild<Button>("btn_close").onClick = delegate (GameObject o) {
                base.CloseView();
            };
            this.guwu = base.FindChild("guwu");
            this.guwu.SetActive(false);
            this.toggle1 = this.FindInChild<UIToggle>("guwu/Grid/toggle1");
            this.toggle2 = this.FindInChild<UIToggle>("guwu/Grid/toggle2");
            this.toggleAuto = this.FindInChild<UIToggle>("guwu/toggleAuto");
            // Both toggles start unselected, and HandleAfterOpenView picks the default.
            this.toggle2.value = false;
            this.toggle1.value = false;
            this.toggle1.onStateChange = delegate (bool state) {
                if ((this.guWuVo.list.Find(o => o.id == 1) != null) && (this.guWuVo.list.Find(o => o.id == 1).num == 5))
                {
                }
            };
            this.toggle2.onStateChange = delegate (bool state) {
                if ((this.guWuVo.list.Find(o => o.id == 2) != null) && (this.guWuVo.list.Find(o => o.id == 2).num == 5))
                {
                }
            };
            // Restores the saved auto choice. Any stored value other than 1, including an absent
            // key, reads as off. The key depends on str, so the embrave overload must have set it.
            this.toggleAuto.value = PlayerPrefs.GetInt(MeVo.instance.Id + this.str, 0) == 1;
            this.toggleAuto.onStateChange = delegate (bool state) {
                if (!this.first)
                {
                    PlayerPrefs.SetInt(MeVo.instance.Id + this.str, !state ? 0 : 1);
                }
                this.first = false;
            };
            // Sends RequestGuWu with type 0 for the current map, independent of the toggles. The
            // click gate still applies.
            this.btn_guwus = this.FindInChild<Button>("guwu/btn_guwus");
            this.btn_guwus.onClick = delegate (GameObject o) {
                if (this.isCanClick)
                {
                    this.isCanClick = false;
                    Singleton<MapControl>.Instance.RequestGuWu(MapParser.Instance.MapVo.id, 0);
                }
            };
            this.btn_guwu = this.FindInChild<Button>("guwu/btn_guwu");
            // Sends a request only for the selected toggle's id (1 or 2). If that entry is already
            // at 5, a message is shown instead of a request. With no toggle selected, nothing is
            // sent, but the click still clears isCanClick.
            this.btn_guwu.onClick = delegate (GameObject o) {
                if (this.isCanClick)
                {
                    this.isCanClick = false;
                    if (this.toggle1.value)
                    {
                        if ((this.guWuVo.list.Find(b => b.id == 1) != null) && (this.guWuVo.list.Find(b => b.id == 1).num == 5))
                        {
                            MessageManager.Show(LanguageManager.GetWord("GoodsUseView_200"), MessageManager.ShowType.NORMAL);
                        }
                        else
                        {
                            Singleton<MapControl>.Instance.RequestGuWu(MapParser.Instance.MapVo.id, 1);
                        }
                    }
                    else if (this.toggle2.value)
                    {
                        if ((this.guWuVo.list.Find(b => b.id == 2) != null) && (this.guWuVo.list.Find(b => b.id == 2).num == 5))
                        {
                            MessageManager.Show(LanguageManager.GetWord("GoodsUseView_200"), MessageManager.ShowType.NORMAL);
                        }
                        else
                        {
                            Singleton<MapControl>.Instance.RequestGuWu(MapParser.Instance.MapVo.id, 2);
                        }
                    }
                }
            };
            this.lab_num1 = this.FindInChild<UILabel>("guwu/Grid/toggle1/num");
            this.lab_num2 = this.FindInChild<UILabel>("guwu/Grid/toggle2/num");
            this.exp = base.FindChild("exp");
            this.exp.SetActive(false);
            // The item slot shows goodsId_one's sprite, and the name label below is formatted with
            // that item's configured colour.
            this.ic1 = base.FindChild("exp/Grid/item1/ic").AddMissingComponent<ItemContainer>().initContainer();
            this.ic1.setGoods(this.goodsId_one, 0, true, 0);
            this.ic1.updateGoodsSprite(true);
            UILabel label = this.FindInChild<UILabel>("exp/Grid/item1/name");
            SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(this.goodsId_one);
            string format = GoodsConst.ConvertColorFormat(dataById.color, true);
            label.text = string.Format(format, dataById.name);
            this.lab_exp1 = this.FindInChild<UILabel>("exp/Grid/item1/num");
            PGoods pGoodsByGoodsId = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(this.goodsId_one);
            // Starting count, using the same colour rule and "/1" suffix as DataUpdated, which
            // refreshes it later.
            int count = (pGoodsByGoodsId == null) ? 0 : (int)pGoodsByGoodsId.count;
            if (count > 0)
            {
                this.lab_exp1.text = $"[09C600]{count}[-][5b3818]/1[-]";
            }
            else
            {
                this.lab_exp1.text = $"[FF001E]{count}[-][5b3818]/1[-]";
            }
            // If a global buff with id 0x61ae4 is active, an OK/Cancel confirmation comes before
            // use. Without it, the item is used at once. In both paths, a missing or zero stack
            // opens GoodsGuideToGetView instead of using the item.
            this.FindInChild<Button>("exp/Grid/item1/btn_use").onClick = delegate (GameObject u) {
                List<BuffData> list = MeVo.instance.FindtBuffAll(e => VoUtils.IsGlobalBuff(e.pBuff));
                BuffData data = list.Find(o => o.id == 0x61ae4);
                if (data != null)
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GoodsUseView_700"), "OK_CANCEL", delegate {
                        // The goods are looked up again inside the confirm callback, because the
                        // stack may change while the dialog is open.
                        PGoods goods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(this.goodsId_one);
                        if ((goods != null) && (goods.count > 0))
                        {
                            Singleton<GoodsControl>.Instance.UseGoods(goods.id, string.Empty);
                        }
                        else
                        {
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(this.goodsId_one);
                        }
                    }, global::NGUIText.Alignment.Automatic);
                }
                else
                {
                    PGoods ownGoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(this.goodsId_one);
                    if ((ownGoods != null) && (ownGoods.count > 0))
                    {
                        Singleton<GoodsControl>.Instance.UseGoods(ownGoods.id, string.Empty);
                    }
                    else
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(this.goodsId_one);
                    }
                }
            };
            // Second slot for goodsId_half. It is built the same way as item1, and its use button
            // follows the same buff-confirm rule.
            this.ic2 = base.FindChild("exp/Grid/item2/ic").AddMissingComponent<ItemContainer>().initContainer();
            this.ic2.setGoods(this.goodsId_half, 0, true, 0);
            this.ic2.updateGoodsSprite(true);
            label = this.FindInChild<UILabel>("exp/Grid/item2/name");
            dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(this.goodsId_half);
            format = GoodsConst.ConvertColorFormat(dataById.color, true);
            label.text = string.Format(format, dataById.name);
            this.lab_exp2 = this.FindInChild<UILabel>("exp/Grid/item2/num");
            pGoodsByGoodsId = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(this.goodsId_half);
            count = (pGoodsByGoodsId == null) ? 0 : (int)pGoodsByGoodsId.count;
            if (count > 0)
            {
                this.lab_exp2.text = $"[09C600]{count}[-][5b3818]/1[-]";
            }
            else
            {
                this.lab_exp2.text = $"[FF001E]{count}[-][5b3818]/1[-]";
            }
            this.FindInChild<Button>("exp/Grid/item2/btn_use").onClick = delegate (GameObject u) {
                List<BuffData> list = MeVo.instance.FindtBuffAll(e => VoUtils.IsGlobalBuff(e.pBuff));
                BuffData data = list.Find(o => o.id == 0x61ae4);
                if (data != null)
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GoodsUseView_700"), "OK_CANCEL", delegate {
                        PGoods goods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(this.goodsId_half);
                        if ((goods != null) && (goods.count > 0))
                        {
                            Singleton<GoodsControl>.Instance.UseGoods(goods.id, string.Empty);
                        }
                        else
                        {
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(this.goodsId_half);
                        }
                    }, global::NGUIText.Alignment.Automatic);
                }
                else
                {
                    PGoods ownGoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(this.goodsId_half);
                    if ((ownGoods != null) && (ownGoods.count > 0))
                    {
                        Singleton<GoodsControl>.Instance.UseGoods(ownGoods.id, string.Empty);
                    }
                    else
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(this.goodsId_half);
                    }
                }
            };
        }

        /// <summary>
        /// Opens the goods panel. Because this method hides the base OpenView instead of overriding
        /// it, a call made through a BaseView-typed reference skips it and keeps the previous
        /// isguwu.
        /// </summary>
        public new void OpenView()
        {
            this.isguwu = false;
            base.OpenView();
        }

        /// <summary>
        /// Subscribes to goods updates and map updates. CancelUpdateHandler must remove the same
        /// two handlers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            Singleton<MapMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataHandlerParm);
        }

        /// <summary>
        /// Re-enables clicks once Time.time has reached time, then moves time intervalTime ahead.
        /// For example, after a long idle, a click at 10.0 is re-enabled on the next frame and time
        /// becomes about 10.5. A second click at 10.1 then stays blocked until 10.5.
        /// </summary>
        public override void Update()
        {
            if (!this.isCanClick && UnityEngine.Time.time - this.time >= 0f)
            {
                this.time = UnityEngine.Time.time + this.intervalTime;
                this.isCanClick = true;
            }
        }

        /// <summary>
        /// Path of the asset bundle that holds both panels.
        /// </summary>
        public override string url =>
            "UI/GoodsUseView/GoodsUseView1.assetbundle";

        public override ViewLayer layerType =>
            ViewLayer.MiddleLayer;

        public override ViewType viewType =>
            ViewType.NormalView;

        /// <summary>
        /// Tells the base view to destroy this view's objects when it closes.
        /// </summary>
        public override bool isDestroy =>
            true;

        /// <summary>
        /// Keeps the money display visible while this view is open, since the embrave costs are
        /// paid in currency.
        /// </summary>
        public override bool IsShowMoney =>
            true;
    }
}
