/*
 * Shows the infuse panel for one wardrobe item: its fight point, each enchant attribute with how
 * much of it is infused, and a row of cost toggles for paying for the next infuse. OpenView stores
 * the item id before the base view opens, so HandleAfterOpenView can request cost info, load the
 * owned wardrobe entry and fill every section from it. Later cost, goods and infuse-result events
 * from ClosetMode and GoodsMode redraw the cost toggles and the rate column. The type of the
 * toggle that is on is kept in selectType and sent with the infuse request when the button is
 * pressed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using com.game.data;
using com.game.Public.core;
using com.game.Public.Message;
using com.game.vo;
using com.game.manager;
using com.game.module.test;
using com.game.utils;

using Com.Game.Module.Role;
using Com.Game.Module.Closet;

using PCustomDataType;

using Com.Game.Module;

namespace com.game.module.Closet
{
    /// <summary>
    /// One row of the attribute list, built from a child of the "property" node; rows are matched
    /// to enchant attributes by their order under that node.
    /// </summary>
    class Property
    {
        public UILabel Name;
        public UILabel Value;
        public UILabel Rate;
        public GameObject Go;
    }

    class ClosetInfuseView : BaseView<ClosetInfuseView>
    {
        private UILabel labelFightPoint;
        private UILabel labelRate;
        private UILabel labelItemName;
        private UILabel labelMoney;
        private UILabel labelDiamBind;
        private UILabel labelDiam;
        private UILabel labelItemCount;
        private UISprite itemIcon;

        private uint fashionId;

        private List<Property> listProperty;

        /// <summary>
        /// Owned wardrobe entry for fashionId, loaded when the view opens; setFashionProperty and
        /// onInfuse read its enchant and pour lists.
        /// </summary>
        PWardrobe data;

        /// <summary>
        /// Last cost list given to setInfuseCostInfo, kept so onSelect can find the min and max
        /// rate of the chosen type.
        /// </summary>
        List<PWardrobePourCost> listCostCur;

        /// <summary>
        /// Cost type sent with the infuse request; it stays 1 until a toggle turns on and onSelect
        /// parses it from that toggle's name.
        /// </summary>
        byte selectType=(byte)1;

        GameObject togs;

        /// <summary>
        /// Set only when the last toggle's entry has type 4: whether the bag holds the needed count
        /// of NeedGoodsId, checked by onInfuse before sending.
        /// </summary>
        bool IsNeedEnough;

        uint NeedGoodsId;

        protected override void Init()
        {
            base.Init();

            togs = FindChild("toggles");

            labelFightPoint = FindInChild<UILabel>("fightPoint");
            labelRate = FindInChild<UILabel>("rate");
            labelItemName = FindInChild<UILabel>("toggles/item/name");
            labelMoney = FindInChild<UILabel>("toggles/money/value");
            labelDiamBind = FindInChild<UILabel>("toggles/diamBind/value");
            labelDiam = FindInChild<UILabel>("toggles/diam/value");
            labelItemCount = FindInChild<UILabel>("toggles/item/value");
            itemIcon = FindInChild<UISprite>("toggles/item/icon");

            FindInChild<Button>("btnInfuse").onClick = onInfuse;

            listProperty = new List<Property>();
            foreach (Transform t in FindInChild<Transform>("property"))
            {
                Property p = new Property()
                {
                    Go = t.gameObject,
                    Name = t.gameObject.FindInChild<UILabel>("name"),
                    Value = t.gameObject.FindInChild<UILabel>("value"),
                    Rate = t.gameObject.FindInChild<UILabel>("rate"),
                };
                listProperty.Add(p);
            }

        }
        #region 订阅数据更新
        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<ClosetMode>.Instance.dataUpdated += DataUpdated;
            Singleton<ClosetMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<ClosetMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<ClosetMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        void DataUpdatedWithParam(object sender, int code, object param)
        {
            // The result carries the item id and one rate per enchant attribute; the rate column
            // is redrawn only when it is for the item on screen, while costs are redrawn either
            // way.
            if (sender == Singleton<ClosetMode>.Instance && code == Singleton<ClosetMode>.Instance.UPDATE_INFUSE)
            {
               com.game.Public.core.Tuple<uint, List<ushort>> t = param as com.game.Public.core.Tuple<uint, List<ushort>>;
                if (t.item1 == fashionId)
                    setFashionProperty(t.item2);
                setInfuseCostInfo(Singleton<ClosetMode>.Instance.ListInfuseCostInfo);
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<ClosetMode>.Instance)
            {
                if (code == Singleton<ClosetMode>.Instance.UPDATE_INFUSE_COST_INFO)
                {
                    setInfuseCostInfo(Singleton<ClosetMode>.Instance.ListInfuseCostInfo);
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                // Bag changes can change whether the item cost is met, so the toggles are redrawn
                // from the cached cost list.
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    setInfuseCostInfo(Singleton<ClosetMode>.Instance.ListInfuseCostInfo);
                }
            }
        }
        #endregion
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Asks ClosetControl for cost info; the cached list is drawn below, and DataUpdated
            // redraws it when UPDATE_INFUSE_COST_INFO is raised.
            Singleton<ClosetControl>.Instance.GetCostInfo();
            data = Singleton<ClosetMode>.Instance.getMyWardrobe(fashionId);
            setFashionInfo();
            setFashionProperty();
            setInfuseCostInfo(Singleton<ClosetMode>.Instance.ListInfuseCostInfo);
        }

        /// <summary>
        /// Redraws from the entry already loaded, without reloading it or requesting costs.
        /// </summary>
        public void UpdateInfo()
        {
            setFashionInfo();
            setFashionProperty();
            setInfuseCostInfo(Singleton<ClosetMode>.Instance.ListInfuseCostInfo);
        }

        void setInfuseCostInfo(List<PWardrobePourCost> list)
        {
            listCostCur = list;
            if (list == null || list.Count==0 || togs == null)
            {
                return;
            }
            // Toggle i takes cost entry i, so the list needs at least as many entries as there are
            // toggles. Each toggle is renamed to its cost type so onSelect can read the type back
            // from the name.
            for (int i = 0; i < togs.transform.childCount;i++)
            {
                GameObject go = togs.transform.GetChild(i).gameObject;
                go.name = list[i].type.ToString();
                // Every toggle but the last shows a plain amount; the last is the item cost and
                // shows an icon and a bag count over the needed count.
                if (i<togs.transform.childCount-1)
                {
                    go.FindInChild<UILabel>("value").text = list[i].num.ToString();
                }
                else
                {
                    uint id = list[i].goodsId;
                    SysItemVo item=BaseDataMgr.instance.GetDataById<SysItemVo>(id);
                    UISprite sprite = go.FindInChild<UISprite>("icon");
                    sprite.SetItemIcon(id);

                    int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(id);

                    if (list[i].type==(byte)4)
                    {
                        IsNeedEnough = count >= list[i].num;
                        NeedGoodsId = id;
                    }
                    // The owned count is green when enough and red otherwise: 3 owned of 5 needed
                    // shows a red 3 followed by /5.
                    string str = ColorUtils.GetColorText(count >= list[i].num ? "[09C600]" : "[FF0001]", count.ToString()) + ColorUtils.GetColorText("[5b3818]", "/"+list[i].num);
                    go.FindInChild<UILabel>("value").text = str;
                }
                go.GetComponent<UIToggle>().onStateChange = onSelect;
            }
        }

        void onSelect(bool state)
        {
            if (state)
            {
                selectType = byte.Parse(UIToggle.current.gameObject.name);

                var temp= listCostCur.Find(o => o.type == selectType);
                // min and max are in hundredths of a percent: min 150 and max 300 show as 1.5%~3%.
                labelRate.text = temp.min * (float)0.01 + "%~" + temp.max * (float)0.01 + "%";
            }
        }

        void setFashionInfo()
        {
            SysWardrobeVo config = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(fashionId);
            int strLv = (int)config.att[0];
            uint baseAttrId = Singleton<ClosetMode>.Instance.GetClosetBaseAttr(fashionId);
        }

        void setFashionProperty(List<ushort> list=null)
        {
            labelFightPoint.text = LanguageManager.GetWord("ClosetInfuseView_100") + Singleton<ClosetMode>.Instance.GetFightPoint(data);

            for (int i = 0; i < listProperty.Count;i++)
            {
                Property t = listProperty[i];
                // Rows past the enchant attribute count, or all rows when no entry is loaded, are
                // blanked.
                if (data!=null && i < data.enchantAttr.Count)
                {
                    t.Name.text = Singleton<ClosetMode>.Instance.GetFumoAttrDesc(data.enchantAttr[i]);
                    // pourList holds the infused share in ten-thousandths, a missing entry
                    // counting as 0: value 200 with 2500 gives f 0.25, shown as +50 and 25.00%.
                    float f = i >= data.pourList.Count ? 0 : (float)data.pourList[i] / 10000;
                    t.Value.text = ColorUtils.GetColorText("[009CED]", "+" + (int)Math.Ceiling((float)data.enchantAttr[i].val * f)) + ColorUtils.GetColorText("[09C600]","（"+ (f * 100).ToString("f2") + "%）");
                    // Without an infuse result the rate is a red 0; with one, list[i] is in
                    // hundredths of a percent, so 125 shows as 1.25%, and the list must cover
                    // every enchant attribute.
                    string str = list==null?ColorUtils.GetColorText("[FF0001]","0"):(ColorUtils.GetColorText("[09C600]",(list[i]*(float)0.01).ToString("f2")+"%"));
                    t.Rate.text = str;
                }
                else
                {
                    t.Name.text = string.Empty;
                    t.Value.text = string.Empty;
                    t.Rate.text = string.Empty;
                }
            }
        }

        void onInfuse(GameObject go)
        {
            // Paying with the type 4 item without enough in the bag opens the guide for getting it
            // instead of sending the request.
            if (selectType == (byte)4 && !IsNeedEnough)
            {
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(NeedGoodsId);
                return;
            }

            // An item with no enchant attribute gets a message and no request.
            if (data.enchantAttr.Count<=0)
            {
               MessageManager.Show(LanguageManager.GetWord("ClosetInfuseView_200"),MessageManager.ShowType.NORMAL);
               return;
            }
            Singleton<ClosetControl>.Instance.Infuse(fashionId, selectType);
        }

        /// <summary>
        /// fashionId must be set before base.OpenView, since HandleAfterOpenView loads and draws
        /// from it.
        /// </summary>
        public void OpenView(uint fashionId)
        {
            this.fashionId = fashionId;
            base.OpenView();
        }

        public override int panelID
        {
            get { return 218; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
    }
}
