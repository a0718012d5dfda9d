/*
 * Shows a read-only preview of goods from the SysTreasurePreview table, filtered by a category
 * chosen with three toggles and by the player's job. The table is loaded once in the constructor.
 * Each toggle that switches on calls updateItems with its category, which filters rows through
 * getDatas and fills grid entries through setInfo. SetOpenType lets a caller preselect the
 * category before or after the view is built, and HandleAfterOpenView draws whichever category is
 * current.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Module.LuckDraw;
using com.game.consts;
using com.game.data;
using com.game.manager;
using transform = UnityEngine.Transform;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;

namespace Assets.Scripts.com.game.module.LuckDraw
{
    class TreasurePreviewView : BaseView<TreasurePreviewView>
    {
        /// <summary>
        /// These values match the type field of SysTreasurePreview rows compared in getDatas, and
        /// the byte passed to SetOpenType.
        /// </summary>
        private enum moneyType : byte
        {
            diamond = 1,
            equip = 2,
            elf = 3
        }

        /// <summary>
        /// Defaults to the equip category when SetOpenType is not called.
        /// </summary>
        private moneyType curMoneyType = moneyType.equip;

        private UIGrid grid;
        private UIScrollView scrollView;
        private UIToggle tog_diam;
        private UIToggle tog_elf;
        private UIToggle tog_equip;

        private GameObject item;

        private readonly List<SysTreasurePreview> datas;

        public TreasurePreviewView()
        {
            datas = BaseDataMgr.instance.GetDataListByType<SysTreasurePreview>();
        }

        public override string url
        {
            get
            {
                return "UI/LuckDraw/TreasurePreviewView.assetbundle";
            }
        }

        public override bool isDestroy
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
                return ViewLayer.TopLayer;
            }
        }


        protected override void Init()
        {
            grid = this.FindInChild<UIGrid>("items");
            scrollView = this.FindInChild<UIScrollView>("items");

            // Unlike the exchange view, the template keeps its name "0" and serves as the first
            // entry itself.
            item = this.FindChild("items/0");
            item.FindChild("icon").AddMissingComponent<ItemContainer>().initContainer();

            this.FindInChild<Button>("btnClose").onClick = delegate (GameObject o)
            {
                CloseView();
                Singleton<LuckDrawView>.Instance.gameObject.SetActive(true);
            };
            tog_diam = this.FindInChild<UIToggle>("toggleMoney/diamon");
            // Handlers react only to a toggle turning on, so switching categories redraws once and
            // not again for the toggle turning off.
            tog_diam.onStateChange = delegate (bool o) { if (o) this.updateItems(moneyType.diamond); };
            tog_equip = this.FindInChild<UIToggle>("toggleMoney/equip");
            tog_equip.onStateChange = delegate (bool o) { if (o) this.updateItems(moneyType.equip); };
            tog_elf = this.FindInChild<UIToggle>("toggleMoney/elf");
            tog_elf.onStateChange = delegate (bool o) { if (o) this.updateItems(moneyType.elf); };
        }

        public void SetOpenType(byte openType)
        {
            curMoneyType = (moneyType)openType;
            // Toggles are null until Init has run, so the call retries every 0.04 seconds until
            // then. curMoneyType is set first so that HandleAfterOpenView draws the chosen
            // category even before the toggle is set.
            if (tog_diam == null)
            {
                vp_Timer.In(0.04f, () => { SetOpenType(openType); });
                return;
            }
            // Turning a toggle on fires its onStateChange, which redraws through updateItems. A
            // value outside 1–3 matches no case and leaves the toggles unchanged.
            switch ((moneyType)openType)
            {
                case moneyType.equip:
                    tog_equip.value = true;
                    break;
                case moneyType.diamond:
                    tog_diam.value = true;
                    break;
                case moneyType.elf:
                    tog_elf.value = true;
                    break;
            }
        }

        protected override void HandleAfterOpenView()
        {
            updateItems(curMoneyType);
        }

        private void updateItems(moneyType mType)
        {
            curMoneyType = mType;

            // This local list shadows the datas field, which holds the whole table.
            List<SysTreasurePreview> datas = getDatas(mType);
            int length = datas.Count;
            int childCount = grid.transform.childCount;
            // The template is counted in childCount and used as entry 0, so the loop covers every
            // existing child plus any new ones needed.
            int max = length > childCount ? length : childCount;

            GameObject obj = item;
            GameObject mode = grid.gameObject;

            for (int i = 0; i < max; i++)
            {
                // Example: with only the template (childCount 1) and 3 rows, the template is
                // reused as entry 0 and clones named 1 and 2 are made. Switching to a category
                // with 1 row then reuses 0 and hides 1 and 2, and with no rows even entry 0 is
                // hidden. The i != 0 guard matters only when the grid has no children.
                if (i + 1 > childCount)//小于最大数量创建新对象
                {
                    if (i != 0)//第一个不用
                    {
                        obj = NGUITools.AddChild(mode, item);
                    }
                    obj.name = i.ToString();
                    setInfo(obj, datas[i]);
                }
                else if (i + 1 > length)//大于这个时隐藏
                {
                    NGUITools.FindChild(mode, i.ToString()).SetActive(false);
                }
                else //使用原来的对象
                {
                    setInfo(NGUITools.FindChild(mode, i.ToString()), datas[i]);
                }
            }

            grid.Reposition();
            // Returns the scroll list to its start after the content changes.
            scrollView.ResetPosition();
        }

        private void setInfo(GameObject go, SysTreasurePreview vo)
        {
            go.SetActive(true);
            ItemContainer container = NGUITools.FindInChild<ItemContainer>(go, "icon");
            // The row id is used directly as the goods id, and the count is always shown as 1.
            uint goodsId = vo.id;
            container.setGoods(goodsId);
            container.setItemCount(1);
            container.updateGoodsSprite();
            
            string namestr, colorstr;
            GoodsConst.GetNameColor(goodsId, out namestr, out colorstr);
            NGUITools.FindInChild<UILabel>(go, "name").text = ColorUtils.GetColorText(colorstr, namestr);
        }
        private List<SysTreasurePreview> getDatas(moneyType mType)
        {
            List<SysTreasurePreview> result = new List<SysTreasurePreview>();
            byte type = (byte)mType;
            for (int i = 0; i < datas.Count; i++)
            {
                SysTreasurePreview vo = datas[i];
                if (vo.type != type) continue;
                // Rows whose subtype differs from the player's job are dropped, so a category with
                // no matching rows hides every entry.
                if (vo.subtype != MeVo.instance.job) continue;
                result.Add(vo);
            }

            return result;
        }
    }
}
