/*
 * Drives a panel that shows restore-bottle pools for HP and MP, and lets the player spend bag
 * items to refill them. Init binds the widgets and click handlers for two matching halves.
 * HandleAfterOpenView fills the bars from HpMpFlowMode.GetRecoverInfo (1 for HP, 2 for MP) and
 * names each item slot after its goods id. The toggle handlers parse that name back into goodsidhp
 * or goodsidmp. The plus, minus and use handlers read those ids together with the per-side counts
 * hpnum and mpnum, and Update redraws the bars and count labels from the same state.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.data;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.Role;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.test;
using PCustomDataType;
using Com.Game.Module.Role;
using Com.Game.Module.SystemSetting;
using UnityEngine;
using com.game.consts;
using com.game.start;

namespace com.game.module.HpMpFlow
{
    public class HpMpFlowView : BaseView<HpMpFlowView>
    {
        #region HP
        private UISprite hpprogress;
        private UILabel hplnum;
        private UILabel hprnum;
        private UILabel hpusecount;
        private GameObject hpitems;
        private Button hpbtndecrease;
        private Button hpbtnincrease;
        private Button hpbtnuse;
        /// <summary>
        /// Number of HP items one press of use will spend. The minus handler keeps it at 1 or more,
        /// the plus handler caps it at the bag count, and a use or a toggle change resets it to 1.
        /// </summary>
        private uint hpnum = 1;
        #endregion
        #region MP
        private UISprite mpprogress;
        private UILabel mplnum;
        private UILabel mprnum;
        private UILabel mpusecount;
        private GameObject mpitems;
        private Button mpbtndecrease;
        private Button mpbtnincrease;
        private Button mpbtnuse;
        private uint mpnum = 1;
        #endregion
        //物品生成ID
        public static uint hpgoods1 = 100137;
        public static uint hpgoods2 = 100138;
        public static uint mpgoods1 = 100139;
        public static uint mpgoods2 = 100140;

        /// <summary>
        /// Goods id of the HP item now selected. It starts as the first HP item, and OnToggleHP
        /// replaces it with the checked slot's name parsed as uint. goodsidmp works the same way
        /// for MP.
        /// </summary>
        private uint goodsidhp = 100137;
        private uint goodsidmp = 100139;
        private Button btn_close;
        private Button btn_set ;
        /// <summary>
        /// Read only by OpenShowBuyItemView, where it picks hpgoods2 when true and mpgoods2 when
        /// false.
        /// </summary>
        private bool ishp = true;
        /// <summary>
        /// Set by OpenView(bool) before the view opens. When true, HandleAfterOpenView opens the
        /// get-item guide if a pool is empty and the player holds neither of its items.
        /// </summary>
        private bool isQiPao = false;

        public override string url
        {
            get
            {
                return "UI/HpMpFlow/HpMpFlowView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.NormalView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsShowMoney
        {
            get { return false; }
        }

        public override bool IsFullUI { get { return false; } }

        protected override void Init()
        {
            hpprogress = FindInChild<UISprite>("HP/hpprogress");
            hplnum = FindInChild<UILabel>("HP/hpprogress/lnum");
            hprnum = FindInChild<UILabel>("HP/restoring/rnum");
            hpusecount = FindInChild<UILabel>("HP/numSelect/use_count/Label");
            hpitems = FindChild("HP/items");
            hpbtndecrease = FindInChild<Button>("HP/numSelect/btn_decrease");
            hpbtndecrease.onClick = OnhpdecreaseClick;
            hpbtnincrease = FindInChild<Button>("HP/numSelect/btn_increase");
            hpbtnincrease.onClick = OnhpincreaseClick;
            hpbtnuse = FindInChild<Button>("HP/numSelect/btn_use");
            hpbtnuse.onClick = OnhpUseClick;

            mpprogress = FindInChild<UISprite>("MP/hpprogress");
            mplnum = FindInChild<UILabel>("MP/hpprogress/lnum");
            mprnum = FindInChild<UILabel>("MP/restoring/rnum");
            mpusecount = FindInChild<UILabel>("MP/numSelect/use_count/Label");
            mpitems = FindChild("MP/items");
            mpbtndecrease = FindInChild<Button>("MP/numSelect/btn_decrease");
            mpbtndecrease.onClick = OnmpdecreaseClick;
            mpbtnincrease = FindInChild<Button>("MP/numSelect/btn_increase");
            mpbtnincrease.onClick = OnmpincreaseClick;
            mpbtnuse = FindInChild<Button>("MP/numSelect/btn_use");
            mpbtnuse.onClick = OnmpUseClick;

            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = (GameObject o) => { this.CloseView(); };
            btn_set = FindInChild<Button>("btn_set");
            btn_set.onClick = (GameObject o) => { CloseView(); Singleton<SystemSettingNewView>.Instance.OpenView(); };
        }

        protected override void HandleAfterOpenView()
        {
            var temphp = Singleton<HpMpFlowMode>.Instance.GetRecoverInfo(1);
            if (temphp != null)
            {
                // The cast to double keeps the fraction instead of dividing integers, so n 30 and
                // sum 100 fill the bar to 0.3.
                hpprogress.fillAmount = (float)(temphp.n/(double)temphp.sum);
                // Both values are shown as percents, for example "30% / 100%".
                hplnum.text = temphp.n + "% / " + temphp.sum + "%";
            }
            // The two rates are multiplied by 100 before being placed into the language format
            // strings, so a rate of 0.05 shows as 5.
            hprnum.text = string.Format(LanguageManager.GetWord("HpMpFlowView_400"), HpMpFlowMode.hpnosafe * 100) + string.Format(LanguageManager.GetWord("HpMpFlowView_500"), HpMpFlowMode.hpsafe * 100);
            // The label starts as 1 over the bag count of the first HP item, which matches the
            // starting values of hpnum and goodsidhp.
            hpusecount.text = 1 +"/"+ (Singleton<GoodsMode>.Instance.getGoodsCountInBag(hpgoods1,-1));

            // Child 0 gets hpgoods1 and every later child gets hpgoods2. Each slot's GameObject is
            // named after its goods id, because OnToggleHP reads the selected id back from
            // UIToggle.current.name.
            for (var i = 0; i < hpitems.transform.childCount; i++)
            {
                if (i == 0)
                {
                    ItemContainer temp = NGUITools.AddMissingComponent<ItemContainer>(hpitems.transform.GetChild(i).gameObject).initContainer();
                    temp.gameObject.name = hpgoods1.ToString();
                    temp.setGoods(hpgoods1, 0, true);
                    temp.isShowTipsForLongPress = true;
                    temp.updateGoodsSprite();
                    temp.gameObject.GetComponent<UIToggle>().onStateChange = OnToggleHP;
                    SysItemVo go = BaseDataMgr.instance.GetDataById<SysItemVo>(hpgoods1);
                    // The color format string built from the item's color wraps the item name in
                    // the slot's name label.
                    string ss = GoodsConst.ConvertColorFormat(go.color, true);
                    NGUITools.FindInChild<UILabel>(temp.gameObject, "name").text = string.Format(ss,go.name);
                }
                else
                {
                    ItemContainer temp = NGUITools.AddMissingComponent<ItemContainer>(hpitems.transform.GetChild(i).gameObject).initContainer();
                    temp.gameObject.name = hpgoods2.ToString();
                    temp.setGoods(hpgoods2, 0, true);
                    temp.isShowTipsForLongPress = true;
                    temp.updateGoodsSprite();
                    temp.gameObject.GetComponent<UIToggle>().onStateChange = OnToggleHP;
                    SysItemVo go = BaseDataMgr.instance.GetDataById<SysItemVo>(hpgoods2);
                    string ss = GoodsConst.ConvertColorFormat(go.color, true);
                    NGUITools.FindInChild<UILabel>(temp.gameObject, "name").text = string.Format(ss, go.name);
                }
            }

            var tempmp = Singleton<HpMpFlowMode>.Instance.GetRecoverInfo(2);
            if (tempmp != null)
            {
                mpprogress.fillAmount = (float)(tempmp.n / (double)tempmp.sum);
                mplnum.text = tempmp.n + "% / " + tempmp.sum + "%";
            }
            mprnum.text = string.Format(LanguageManager.GetWord("HpMpFlowView_400"), HpMpFlowMode.mpnosafe * 100) + string.Format(LanguageManager.GetWord("HpMpFlowView_500"), HpMpFlowMode.mpsafe * 100);
            mpusecount.text = 1 + "/" + (Singleton<GoodsMode>.Instance.getGoodsCountInBag(mpgoods1,-1));

            // Same slot setup for MP, with mpgoods1 in child 0 and mpgoods2 in the rest, wired to
            // OnToggleMP.
            for (var i = 0; i < mpitems.transform.childCount; i++)
            {
                if (i == 0)
                {
                    ItemContainer temp = NGUITools.AddMissingComponent<ItemContainer>(mpitems.transform.GetChild(i).gameObject).initContainer();
                    temp.gameObject.name = mpgoods1.ToString();
                    temp.setGoods(mpgoods1, 0, true);
                    temp.isShowTipsForLongPress = true;
                    temp.updateGoodsSprite();
                    temp.gameObject.GetComponent<UIToggle>().onStateChange = OnToggleMP;
                    SysItemVo go = BaseDataMgr.instance.GetDataById<SysItemVo>(mpgoods1);
                    string ss = GoodsConst.ConvertColorFormat(go.color, true);
                    NGUITools.FindInChild<UILabel>(temp.gameObject, "name").text = string.Format(ss, go.name);
                }
                else
                {
                    ItemContainer temp = NGUITools.AddMissingComponent<ItemContainer>(mpitems.transform.GetChild(i).gameObject).initContainer();
                    temp.gameObject.name = mpgoods2.ToString();
                    temp.isShowTipsForLongPress = true;
                    temp.setGoods(mpgoods2, 0, true);
                    temp.updateGoodsSprite();
                    temp.gameObject.GetComponent<UIToggle>().onStateChange = OnToggleMP;
                    SysItemVo go = BaseDataMgr.instance.GetDataById<SysItemVo>(mpgoods2);
                    string ss = GoodsConst.ConvertColorFormat(go.color, true);
                    NGUITools.FindInChild<UILabel>(temp.gameObject, "name").text = string.Format(ss, go.name);
                }
            }
            // HP is checked first. The MP guide opens only when the HP pool is missing or not
            // empty, so at most one guide opens.
            if (isQiPao)
            {
                if (temphp != null && temphp.n == 0)
                {
                    // The guide opens only when both HP items are absent from the bag, and it
                    // always points at the first HP item.
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(hpgoods1, -1) == 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(hpgoods2, -1) == 0)
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(hpgoods1);
                }
                else if (tempmp != null && tempmp.n == 0)
                {
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(mpgoods1, -1) == 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(mpgoods2, -1) == 0)
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(mpgoods1);
                }
            }
        }

        /// <summary>
        /// Runs every frame and redraws both bars, plus each count label as chosen count over the
        /// bag count of the selected item. Here the division uses float, not double as in
        /// HandleAfterOpenView.
        /// </summary>
        public override void Update()
        {
            var temphp = Singleton<HpMpFlowMode>.Instance.GetRecoverInfo(1);
            if (temphp != null)
            {
                hpprogress.fillAmount = (float) temphp.n/(float)temphp.sum;
                hplnum.text = temphp.n + "% / " + temphp.sum + "%";
                hpusecount.text = hpnum + "/" + Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidhp,-1);
            }
            var tempmp = Singleton<HpMpFlowMode>.Instance.GetRecoverInfo(2);
            if (tempmp != null)
            {
                mpprogress.fillAmount = (float)tempmp.n / (float)tempmp.sum;
                mplnum.text = tempmp.n + "% / " + tempmp.sum + "%";
                mpusecount.text = mpnum + "/" + Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidmp,-1);
            }
        }

        public override void RegisterUpdateHandler()
        {
            // This subscription is paired with CancelUpdateHandler, which removes the same
            // handler.
            Singleton<HpMpFlowMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<HpMpFlowMode>.Instance.dataUpdated-=DataUpdated;
        }

        /// <summary>
        /// Has an empty body, so the panel stays current only through Update polling.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
        }

        private void OnhpdecreaseClick(GameObject obj)
        {
            // From 1 the count drops to 0 and the check sets it back to 1, so the lowest count is
            // 1.
            hpnum--;
            if (hpnum < 1)
                hpnum = 1;
            hpusecount.text = hpnum + "/" + Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidhp,-1);
        }

        private void OnhpincreaseClick(GameObject obj)
        {
            // With none of the selected item in the bag, this opens the get-item guide instead of
            // changing the count.
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidhp, -1) == 0)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsidhp);
                return;
            }
            hpnum++;
            // Caps the count at the bag count: with 3 in the bag, a count of 3 goes to 4 and is
            // set back to 3.
            if (hpnum > Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidhp,-1))
                hpnum = (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidhp,-1);
            hpusecount.text = hpnum + "/" + Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidhp,-1);
        }

        private void OnhpUseClick(GameObject obj)
        {
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidhp, -1) == 0)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsidhp);
                return;
            }
            SysItemVo go = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsidhp);
            PBottle temphp = Singleton<HpMpFlowMode>.Instance.GetRecoverInfo(1);
            // go.value is parsed as the amount one item restores, in the same units as sum minus
            // n. If the chosen items would overshoot the gap, the count is cut to the gap divided
            // by that amount, rounded up. Example: sum 100, n 30, value 20, hpnum 5 gives a gap of
            // 70, which is less than 100, so 70/20 is 3 with remainder 10, and the count becomes
            // 4.
            if (temphp.sum - temphp.n < hpnum * ulong.Parse(go.value))
            {
                hpnum = (uint)((temphp.sum - temphp.n)/ulong.Parse(go.value));
                if ((temphp.sum - temphp.n) % ulong.Parse(go.value) != 0)
                    hpnum++;
            }
            // Walks every bag entry and keeps the instance id of the last entry whose goods id
            // matches the selection. The id stays 0 if nothing matches.
            uint id = 0;
            foreach(PGoods pgoodstemp in Singleton<GoodsMode>.Instance.GoodsDic.Values)
            {
                if(pgoodstemp.goodsId == goodsidhp)
                {
                    id = pgoodstemp.id;
                }

            }
            // A full pool (gap 0) shows a message instead of sending the use. The count is cast to
            // ushort for UseGoodsMany.
            if(temphp.sum - temphp.n != 0)
            {
               Singleton<GoodsControl>.Instance.UseGoodsMany(id,(ushort)hpnum); 
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("HpMpFlowView_200"));
            }
            // The count resets to 1 whether or not a use was sent. Update then redraws the label
            // on the next frame.
            hpnum = 1;
        }

        private void OnmpdecreaseClick(GameObject obj)
        {
            // Mirrors the HP minus handler, so the lowest MP count is also 1.
            mpnum--;
            if (mpnum < 1)
                mpnum = 1;
            mpusecount.text = mpnum + "/" + Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidmp,-1);
        }

        private void OnmpincreaseClick(GameObject obj)
        {
            // Mirrors the HP plus handler for the selected MP item, capping the count at its bag
            // count.
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidmp, -1) == 0)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsidmp);
                return;
            }
            mpnum++;
            if (mpnum > Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidmp,-1))
                mpnum = (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidmp,-1);
            mpusecount.text = mpnum + "/" + Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidmp,-1);
        }

        private void OnmpUseClick(GameObject obj)
        {
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidmp, -1) == 0)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsidmp);
                return;
            }
            SysItemVo go = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsidmp);
            PBottle temphp = Singleton<HpMpFlowMode>.Instance.GetRecoverInfo(2);
            // Same gap cap as the HP use, read from pool 2 and using the selected MP item's
            // per-item value.
            if (temphp.sum - temphp.n < mpnum * ulong.Parse(go.value))
            {
                mpnum = (uint)((temphp.sum - temphp.n) / ulong.Parse(go.value));
                if ((temphp.sum - temphp.n) % ulong.Parse(go.value) != 0)
                    mpnum++;
            }
            uint id = 0;
            // Keeps the instance id of the last matching MP entry in the bag, or 0 if there is
            // none.
            foreach (PGoods pgoodstemp in Singleton<GoodsMode>.Instance.GoodsDic.Values)
            {
                if (pgoodstemp.goodsId == goodsidmp)
                {
                    id = pgoodstemp.id;
                }

            }
            // A full MP pool shows its own message instead of sending a use.
            if (temphp.sum - temphp.n != 0)
            {
                Singleton<GoodsControl>.Instance.UseGoodsMany(id, (ushort)mpnum);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("HpMpFlowView_300"));
            }
            mpnum = 1;
        }
        /// <summary>
        /// The selected id changes only when a slot becomes checked. The count resets to 1 on both
        /// checking and unchecking.
        /// </summary>
        private void OnToggleHP(bool state)
        {
            
            if(state)
            goodsidhp = uint.Parse(UIToggle.current.name);
            hpnum = 1;
        }
        /// <summary>
        /// Same as OnToggleHP, writing goodsidmp from the checked MP slot's name.
        /// </summary>
        private void OnToggleMP(bool state)
        {
            if(state)
            goodsidmp = uint.Parse(UIToggle.current.name);
            mpnum = 1;
        }
        private void OpenShowBuyItemView()
        {
            // Looks up the item shop's limited-goods entry for the second item of the side chosen
            // by ishp. The buy view opens only if that entry is found.
            uint itemId = ishp ? hpgoods2 : mpgoods2;
            var tempitem = Singleton<MallMode>.Instance.GetPLimitgoods((byte) ShopType.ST_ITEM, itemId);
            if (tempitem != null)
            {
                Singleton<MallView>.Instance.buyView.OpenView(tempitem,(int)ShopType.ST_ITEM);
            }
        }
        /// <summary>
        /// Stores the flag before calling base.OpenView, so HandleAfterOpenView can read it. The
        /// default false skips the empty-pool guide.
        /// </summary>
        public void OpenView(bool isQiPao = false)
        {
            this.isQiPao = isQiPao;
            base.OpenView();
        }
    }
}
