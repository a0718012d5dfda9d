/*
 * Offers two consumables in a popup. The first button uses item 100136 and the second uses item
 * 100135, and each then closes the view; the close button and the mask close it without using
 * anything. Only item 100135 gets an icon, name, description and live bag count, refreshed on open
 * and on each goods update from GoodsMode. UseMedicine applies the rules for each item: 100136 is
 * gated by its eat cooldown, full HP and bag count, while other ids are used if held, or else open
 * a guide to getting them.
 */
using UnityEngine;
using com.game.Public.Message;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.module.Mall;
using Assets.Scripts.com.game.module.Role.Goods;


namespace com.game.module.main
{
    public class EatView : BaseView<EatView>
    {
        public bool isAutoRoad = false;
        private UILabel lab_Name2;
        private UILabel lab_Txt2;
        private ItemContainer m_Item2;
        private byte pagetype;
        private uint goodsId;
        private float f_CDTime;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            NGUITools.FindInChild<Button>(gameObject, "btn_close").onClick = delegate (GameObject o)
            {
                CloseView();
            };
            NGUITools.FindInChild<UIWidgetContainer>(gameObject, "mask").onClick = delegate (GameObject o)
            {
                CloseView();
            };

            this.m_Item2 = NGUITools.AddMissingComponent<ItemContainer>(this.FindChild("item2/icon")).initContainer();
            this.m_Item2.setTipsActive(false);
            this.m_Item2.setGoods(100135u, 0, true, 0);
            lab_Name2 = NGUITools.FindInChild<UILabel>(gameObject, "item2/lab_name");
            lab_Txt2 = NGUITools.FindInChild<UILabel>(gameObject, "item2/lab_txt");

            SysItemVo itemVo = BaseDataMgr.instance.getGoodsVo(100135u);
            // The item's color becomes a format string that wraps the name.
            lab_Name2.text = string.Format(GoodsConst.ConvertColorFormat(itemVo.color, false), itemVo.name);
            lab_Txt2.text = itemVo.desc;

            NGUITools.FindInChild<Button>(gameObject, "item1").onClick = delegate (GameObject o)
            {
                UseMedicine(100136u);
                CloseView();
            };
            NGUITools.FindInChild<Button>(gameObject, "item2").onClick = delegate (GameObject o)
            {
                UseMedicine(100135u);
                CloseView();
            };
        }
		
		public void UseMedicine(uint id)
        {
            // Stored so that OpenShowBuyItemView looks up the last item tried.
            goodsId = id;

            if (id == 100136u)
            {
                // While this item's cooldown runs, the call returns silently without a message.
                if (Singleton<SkillMode>.Instance.IsUseEatCDByGoodsID(100136u))
                    return;
                // Example: with CurHp 500 and Hp 500, the player is told and nothing is used.
                if (MeVo.instance.CurHp >= MeVo.instance.Hp)
                {
                    MessageManager.Show(LanguageManager.GetWord("EatView_100"));
                    return;
                }
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100136u);
                if (count > 0)
                {
                    var csPGoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(id);
                    // The bag entry is used by its instance id, then the cooldown starts, so a
                    // second press is refused by the check above.
                    Singleton<GoodsControl>.Instance.UseGoods(csPGoods.id);
                    
                    Singleton<SkillMode>.Instance.SetUseEatCDByGoodsID(100136u);
                    Singleton<GoodsControl>.Instance.CopyUseGoods(csPGoods.id, id);
                }
                else
                    MessageManager.Show(LanguageManager.GetWord("EatView_200"));
            }
            else
            {
                // Other ids skip the HP check; holding one is enough to use it and start its
                // cooldown.
                var csPGoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(id);
                if(csPGoods != null)
                {
                    Singleton<GoodsControl>.Instance.UseGoods(csPGoods.id);
                    Singleton<SkillMode>.Instance.SetUseEatCDByGoodsID(id);
                }
                else
                {
                    CloseView();
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(id);
                }
            }
        }

        public void OpenShowBuyItemView()
        {
            // Returns without opening the buy view when MallMode has no limited entry for this
            // page and goods id.
            PCustomDataType.PLimitGoods limitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(pagetype, goodsId);
            if(limitGoods != null)
            {
                Singleton<com.game.module.Mall.MallView>.Instance.buyView.OpenView(limitGoods, pagetype);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Refreshing on open shows the current bag count even if it changed while the view was
            // hidden.
            UpdateNum();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += OnDataUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= OnDataUpdate;
        }

        private void OnDataUpdate(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateNum();
            }
        }

        public void UpdateNum()
        {
            // Only item 100135's slot shows a count; the first item has no container here.
            m_Item2.setItemCount((uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(100135u), false, true);  

            m_Item2.updateGoodsSprite(true);
            
        }

        public override void Update()
        {
        }
    }
}
