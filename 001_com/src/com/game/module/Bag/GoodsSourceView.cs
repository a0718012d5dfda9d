/*
 * Shows where an item can be obtained. It looks up the item's name, colour and usage tip in the
 * SysItemVo table, falling back to SysEquipVo, and lists up to nine dungeon copies that CopyMode
 * reports as sources. The caller sets goodsID through OpenView, or through OpenViewByPanleID,
 * which also picks a copy subtype from the panel id, before the base view opens.
 * HandleAfterOpenView then builds one row per copy, and each row's go button opens that copy's
 * details. If no copies are returned, the usage tip is shown instead, and the subtype is reset to
 * 0 when the view closes.
 */
using UnityEngine;
using System;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.utils;

using com.game.manager;
using com.game.consts;
using com.game.module.test;

namespace com.game.module.Bag
{
    public class GoodsSourceView : BaseView<GoodsSourceView>
    {
        //--------------------
        //--控件定义begin------
        //--------------------
		private Button btn_close;
		private UILabel lab_goodsName;
		private UILabel lab_desc;
		private ItemAsynCreater gr_list;
        //------------------
        //--控件定义end-----
        //------------------
        /// <summary>
        /// 整体时尚类似AlertView，ViewLayer.TopUILabyer 最顶层
        /// </summary>
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        /// <summary>
        /// BaseView是否要在CloseView的时候关闭
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// BaseView 的url 作用为你指定的界面担保路径
        /// </summary>
        public override string url
        {
            get
            {
                return "UI/Bag/GoodsSourceView.assetbundle";
            }
        }

        /// <summary>
        /// Filled from the item or equipment row on opening, and shown as the fallback text when no
        /// source copies exist.
        /// </summary>
        private string use_tips;
        private uint goodsID;
        /// <summary>
        /// Subtype filter passed to CopyMode. Only OpenViewByPanleID sets it to a non-zero value,
        /// and closing the view resets it to 0.
        /// </summary>
        private int showCopySubtype;
        /// <summary>
        /// 初始化所有控件 所有的控件都必须在这个方法里初始化
        /// </summary>
        protected override void Init()
        {
            btn_close = this.FindInChild<Button>("btn_close");
            lab_goodsName = this.FindInChild<UILabel>("lab_goodsName");
            lab_desc = this.FindInChild<UILabel>("panel/lab_desc");
            // The description label starts hidden and is shown only when the item has no source
            // copies.
            NGUITools.SetActive(lab_desc, false);
            // Rows are produced by ItemAsynCreater cloning the "item" child as its template.
            gr_list = FindChild("panel/gr_list").AddComponent<ItemAsynCreater>();
            gr_list.itemTemplete = FindChild("panel/gr_list/item");
            btn_close.onClick = (GameObject e) =>
            {
                this.CloseView();
            };
        }

        /// <summary>
        /// 界面打开后、一般会加入此函数播放打开动效
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            int itemColor = 0;
            string itemName = string.Empty;
            // Item table first. If the id has no item row, the equipment table supplies colour,
            // name and tip instead.
            var data = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsID);
            if (data != null)
            {
                itemColor = data.color;
                itemName = data.name;
                use_tips = data.use_tips;
            }
            else
            {
                var data2 = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsID);
                itemColor = data2.color;
                itemName = data2.name;
                use_tips = data2.use_tips;
            }

            string color = GoodsConst.ConvertColorFormat(itemColor, false);
            // ConvertColorFormat yields a format string into which the item name is inserted, so
            // the name is drawn in the item's colour.
            lab_goodsName.text = string.Format(color, itemName);

            CreateCopyItems();
            gr_list.Reposition();
        }

        /// <summary>
        /// 界面关闭时
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            showCopySubtype = 0;
        }
        

        private void CreateCopyItems()
        {
            // Requests sources for goodsID limited by 9 and the current subtype. A null or empty
            // result falls through to the usage tip.
            int[] copyIDs = CopyMode.GetGoodsCopySource(goodsID, 9, showCopySubtype);
           
            if (copyIDs == null || copyIDs.Length == 0)
            {
                NGUITools.SetActive(lab_desc, true);
                lab_desc.text = use_tips;
            }
            else
            {
                // Caps the rows at nine even if more ids come back: 12 ids give 9 rows, 4 ids give
                // 4.
                int copysCount = Math.Min(9, copyIDs.Length);
                NGUITools.SetActive(lab_desc, false);
                for (int i = 0; i < copysCount; i++)
                {
                    //  获得copy
                    UIWidgetContainer item = gr_list.Add<UIWidgetContainer>();
                    item.SetActive(true);
                    item.name = copyIDs[i].ToString();
                    SysMapVo sysMapVo = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)copyIDs[i]);

                    // Starting from the copy's own dungeon tree node, two parentId steps reach its
                    // grandparent, whose name fills the "num" label.
                    SysDungeonTreeVo sysDungeonTreeVo = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>((uint)copyIDs[i]);
                    sysDungeonTreeVo = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>((uint)sysDungeonTreeVo.parentId);
                    sysDungeonTreeVo = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>((uint)sysDungeonTreeVo.parentId);

                    //  副本等级
                    NGUITools.FindInChild<UILabel>(item.gameObject, "num").text = sysDungeonTreeVo.name;
                    //  副本名称
                    NGUITools.FindInChild<UILabel>(item.gameObject, "name").text = StringUtils.removeMiddleString(sysMapVo.name, ']', '·');
                    //  副本Icon
                    UISprite icon = NGUITools.FindInChild<UISprite>(item.gameObject, "fbicn");
                    icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                    // The copy's dungeon tree icon field is parsed as a monster id, and that
                    // monster's icon becomes the sprite name; uint.Parse throws if the field is
                    // not numeric.
                    icon.spriteName = BaseDataMgr.instance.getSysMonsterVo(uint.Parse(BaseDataMgr.instance.GetSysDungeonTree((uint)copyIDs[i]).icon)).icon.ToString();
                    //  前往副本按钮
                    Button btnGo = NGUITools.FindInChild<Button>(item.gameObject, "btn_fight");
                    // A fresh local per iteration, so each button's lambda captures its own copy
                    // id instead of the shared loop variable.
                    uint copyId = (uint)copyIDs[i];
                    btnGo.onClick = (GameObject e) =>
                    {
                        Singleton<CopyControl>.Instance.OpenCopyDetailsView(copyId);
                    };
                    //  未击杀的Tips
                    UILabel tips = NGUITools.FindInChild<UILabel>(item.gameObject, "tips");
                    // For a copy not yet opened, the red tip is shown and the go button hidden;
                    // otherwise the tip is cleared and the button shown.
                    if (!Singleton<CopyControl>.Instance.IsCopyOpened((uint)copyIDs[i]))
                    {
                        tips.text = LanguageManager.GetWord("TrumpLogic_700");
                        tips.color = ColorConst.RED_COLOR;
                        NGUITools.SetActive(tips, true);
                        btnGo.SetActive(false);
                    }
                    else
                    {
                        tips.text = string.Empty;
                        NGUITools.SetActive(tips, false);
                        btnGo.SetActive(true);
                    }
                }
               
            }
        }
        public void OpenView(uint goodsID)
        {
            // goodsID must be set before base.OpenView, because HandleAfterOpenView reads it when
            // building the rows.
            this.goodsID = goodsID;
            base.OpenView();
        }
        public void OpenViewByPanleID(uint goodsID, int copyPanelID)
        {
            this.goodsID = goodsID;
            // Panel ids 12, 13 and 30 map to subtypes 1, 2 and 3. Any other id leaves
            // showCopySubtype unchanged, which is 0 after a previous close.
            switch (copyPanelID)
            {
                case 12:
                    showCopySubtype = 1;
                    break;
                case 13:
                    showCopySubtype = 2;
                    break;
                case 30:
                    showCopySubtype = 3;
                    break;
            }
            base.OpenView();
        }
    }
}
