/*
 * Shows a tooltip for the wing talent item together with its current talent progress. OpenView
 * takes the item id and the talent cap from nums[0] and nums[1], reads the bag count and the item
 * config, then opens the view. HandleAfterOpenView draws from WingNewMode.winginfo.talent when
 * WingNewMode.zizhi is null; otherwise it calls Update, which draws from zizhi. OnUseClick sends
 * WingControl.request3. It opens the where-to-get view instead when the bag is empty, and shows a
 * message instead when talent is at the cap.
 */
using System;
using UnityEngine;
using com.game.module.effect;
using com.game.vo;
using Proto;
using UnityEngine.Assertions;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.manager;
using com.game.utils;
using Com.Game.Module.Role;
using com.game.module.test;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    /// <summary>
    /// Singleton view that must be opened through OpenView(int[]), so that goodsId, goodscanuse and
    /// goodsitem are set before HandleAfterOpenView reads them.
    /// </summary>
    [XLua.HotfixAttribute(XLua.HotfixFlag.Stateless)]
    public class ZizhitipsView : BaseView<ZizhitipsView>
    {
        private Button btn_close;
        private Button btn_use;
        /// <summary>
        /// Bag count of the item, refreshed only in OpenView and Update.
        /// </summary>
        private int goodsnum;
        private SysItemVo goodsitem;
        private UILabel name;
        private UILabel slidernum;
        private UISprite touxiang;
        private uint goodsId;
        /// <summary>
        /// Talent cap taken from nums[1]. It divides talent for the slider and is compared with
        /// talent to block use.
        /// </summary>
        private uint goodscanuse;
        private UISlider slider;
        private UIGrid grid;
        /// <summary>
        /// Latest talent message from WingNewMode; when null, the view draws from winginfo.talent
        /// instead.
        /// </summary>
        private WingTalentUpMsg_51_3 zizhi;
         
        public override bool isDestroy
        {
            get { return true; }
        }

        public override string url
        {
            get { return "UI/Tips/WingTips/zizhitip.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        /// <summary>
        /// nums needs at least two entries. For example, {id, 50} sets the cap to 50.
        /// </summary>
        public void OpenView(int[] nums)
        {
            this.goodsId = ((uint)nums[0]);
            this.goodscanuse = ((uint)nums[1]);
            this.goodsnum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.goodsId);
            this.goodsitem = BaseDataMgr.instance.GetDataById<SysItemVo>(this.goodsId);
            base.OpenView();
        }

        protected override void Init()
        {
            // A click on the mask also closes the view.
            this.FindInChild<UIWidgetContainer>("mask").onClick = ((e) => { this.CloseView(); });
            this.btn_close = FindInChild<Button>("close");
            this.btn_close.onClick = this.OnCloseClick;
            this.name = FindInChild<UILabel>("touxiang/name");
            this.touxiang = this.FindInChild<UISprite>("touxiang");
            this.btn_use = FindInChild<Button>("use");
            this.btn_use.onClick = this.OnUseClick;
            this.slider = this.FindInChild<UISlider>("touxiang/zhi");
            this.grid = this.FindInChild<UIGrid>("attr/Grid");
            this.slidernum = this.FindInChild<UILabel>("touxiang/zhi/txt");

        }
        protected override void HandleAfterOpenView()
        {
            zizhi = new WingTalentUpMsg_51_3();
            // A null value here selects the first-open drawing path below.
            zizhi = Singleton<WingNewMode>.Instance.zizhi;
            if (zizhi == null)
            {
                string Value = GoodsConst.ConvertColorFormat(this.goodsitem.color);
                this.name.text = String.Format(Value, this.goodsitem.name) + string.Format(LanguageManager.GetWord("ZizhitipsView_100"), this.goodsnum.ToString());
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(this.touxiang.gameObject).initContainer();
                ic.setGoods((uint)this.goodsitem.icon, 0, true);
                ic.SetBind(0);
                ic.updateGoodsSprite(true);
                // Fill is talent divided by the cap. For example, talent 12 with cap 50 gives 0.24
                // and the label "12/50".
                slider.value = (float)Singleton<WingNewMode>.Instance.winginfo.talent / (float)goodscanuse;
                slidernum.text = Singleton<WingNewMode>.Instance.winginfo.talent + "/" + goodscanuse;
                // Parses goodsitem.attr into rows of [property id, per-talent value]. Row i labels
                // grid child i, so the grid needs at least as many children as rows.
                int[][] attributes = StringUtils.GetArrayStringToInt2(goodsitem.attr);
                for (int i = 0; i < attributes.Length; i++)
                {
                    grid.transform.GetChild(i).GetComponent<UILabel>().text = PlayerConst.getPropertyNameById((PropertyConst)attributes[i][0]) + "：";
                }
                for (int i = 0; i < attributes.Length; i++)
                {
                    GameObject basenum = grid.transform.GetChild(i).gameObject;
                    if (basenum == null)
                    {
                        continue;
                    }
                    // The base value is talent times the per-point value; for example, talent 12
                    // times 5 gives 60. The per-point 5 is shown in green as the gain.
                    NGUITools.FindInChild<UILabel>(basenum, "basenum").text = Singleton<WingNewMode>.Instance.winginfo.talent * attributes[i][1] + string.Empty;
                    NGUITools.FindInChild<UILabel>(basenum, "addnum").text = "[09c600]" + attributes[i][1] + "[-]";
                }

            }
            else
            {
                Update();
            }
        }
        private void OnCloseClick(GameObject obj)
        {
            base.CloseView();
        }

        private void OnUseClick(GameObject obj)
        {
            // With none of the item in the bag, the get-guide view opens instead of sending a
            // request.
            if (this.goodsnum <= 0)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
            }
            else
            {
                if (zizhi == null)
                {
                    // The cap is checked against winginfo.talent or zizhi.talent, matching the
                    // source the view is drawing from, and each case shows its own message.
                    if (Singleton<WingNewMode>.Instance.winginfo.talent == this.goodscanuse)
                    {
                        MessageManager.Show(LanguageManager.GetWord("ZizhitipsView_200"));
                    }
                    else
                    {
                        Singleton<WingControl>.Instance.request3();
                    }
                }
                else
                {
                    if (zizhi.talent == this.goodscanuse)
                    {
                        MessageManager.Show(LanguageManager.GetWord("ZizhitipsView_300"));
                    }
                    else
                    {
                        Singleton<WingControl>.Instance.request3();
                    }
                }


            }
        }
        /// <summary>
        /// Redraws everything from the current bag count and WingNewMode.zizhi. It differs from the
        /// first-open path only in the text key and the talent source. zizhi must be non-null,
        /// since zizhi.talent is read without a check.
        /// </summary>
        public void Update()
        {
            goodsnum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.goodsId);
            zizhi = Singleton<WingNewMode>.Instance.zizhi;
            string Value = GoodsConst.ConvertColorFormat(this.goodsitem.color);
            this.name.text = String.Format(Value, this.goodsitem.name) + string.Format(LanguageManager.GetWord("ZizhitipsView_400"), this.goodsnum.ToString());
            ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(this.touxiang.gameObject).initContainer();
            ic.setGoods((uint)this.goodsitem.icon, 0, true);
            ic.SetBind(0);
            ic.updateGoodsSprite(true);
            slider.value = (float)zizhi.talent / (float)goodscanuse;
            slidernum.text = zizhi.talent + "/" + goodscanuse;
            int[][] attributes = StringUtils.GetArrayStringToInt2(goodsitem.attr);
            for (int i = 0; i < attributes.Length; i++)
            {
                grid.transform.GetChild(i).GetComponent<UILabel>().text = PlayerConst.getPropertyNameById((PropertyConst)attributes[i][0]) + "：";
            }
            for (int i = 0; i < attributes.Length; i++)
            {
                GameObject basenum = grid.transform.GetChild(i).gameObject;
                if (basenum == null)
                {
                    continue;
                }
                NGUITools.FindInChild<UILabel>(basenum, "basenum").text = zizhi.talent * attributes[i][1] + string.Empty;
                NGUITools.FindInChild<UILabel>(basenum, "addnum").text = "[09c600]" + attributes[i][1] + "[-]";
            }
        }
    }
}
