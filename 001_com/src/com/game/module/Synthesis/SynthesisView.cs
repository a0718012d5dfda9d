/*
 * Runs the item-combining screen, where recipes are picked and materials are turned into a
 * product. Picking a category toggle on the left calls OnChangeType, which filters the combine
 * table by that type and by the player's job and then paginates the results into pages of PageNum.
 * UpdateMenu fills the four recipe slots for the current page and selects one through
 * OnSlectGoodsChange. That method sets curCombineVo, which is the state the craft buttons and the
 * bag-update handler depend on. The two craft buttons check the bag counts against the recipe,
 * then send a request for 1 craft or up to 10.
 */
using System;
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Role.Goods;

namespace com.game.module.Synthesis
{
    class SynthesisView:BaseView<SynthesisView>
    {
        /// <summary>
        /// Holds the PageNum recipe slots under "right/grid", named 0 to 3. These slots are reused
        /// on every page.
        /// </summary>
        private List<GameObject> toggles;
        private UILabel labelPage;
        /// <summary>
        /// There are three material slots, so a recipe whose formula has more than three entries
        /// only shows the first three.
        /// </summary>
        private ItemContainer[] materials;
        private ItemContainer product;
        /// <summary>
        /// This is null until a recipe is selected. Changing the type or the page sets it back to
        /// null, which tells UpdateMenu to select a slot again.
        /// </summary>
        private SysCombineVo curCombineVo;
        private UIToggle autoUse;
        private UILabel labGold;
        private UILabel labRate;
        /// <summary>
        /// A value of 0 means the current category has no recipes. Both paging buttons then do
        /// nothing, because curPage stays at 1.
        /// </summary>
        private int totalPage = 1;
        private int curPage = 1;
        public const int PageNum = 4;

        private List<SysCombineVo> mData = new List<SysCombineVo>();

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            get { return 501; }
        }

        protected override void Init()
        {
            this.labelPage = this.FindInChild<UILabel>("right/page/page");
            this.toggles = new List<GameObject>();

            for (int i = 0; i < PageNum; i++)
            {
                this.toggles.Add(FindChild("right/grid/" + i));
            }
            this.FindInChild<Button>("right/page/btnLeft").onClick = this.onBtnLeft;
            this.FindInChild<Button>("right/page/btnRight").onClick = this.onBtnRight;

            this.materials = new ItemContainer[3];
            for (int i = 0; i < materials.Length; i++)
            {
                ItemContainer item = FindChild(i.ToString()).AddComponent<ItemContainer>().initContainer();
                this.materials[i] = item;
            }
            this.product = FindChild("r").AddComponent<ItemContainer>().initContainer();
            FindInChild<Button>("btn_ok").onClick = OnOk;
            FindInChild<Button>("btn_ok_ten").onClick = OnOkTen;
            autoUse = FindInChild<UIToggle>("autoUse");
            labGold = FindInChild<UILabel>("gold");
            labRate = FindInChild<UILabel>("rate");
            
            FindInChild<UIWidgetContainer>("rule").onClick = (o) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };
            
        }

        /// <summary>
        /// Crafts as many as possible up to 10. The batch size is the smallest value of bag count
        /// divided by required count across all materials. For example, with needs of 2 and 3 and
        /// holdings of 25 and 9, the result is min(10, 12, 3) = 3.
        /// </summary>
        private void OnOkTen(GameObject go)
        {
            if (curCombineVo == null)
            {
                MessageManager.Show(LanguageManager.GetWord("SynthesisView_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            ushort times = 10;
            for (int i = 0; i < curCombineVo.formula.Length; i++)
            {
                uint tid = curCombineVo.formula[i][0];
                uint count = curCombineVo.formula[i][1];
                long hasCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(tid);
                if (hasCount / count < times)
                {
                    times = (ushort)(hasCount / count);
                }
                // If a material is short for even one craft, the get-item guide opens for it and
                // nothing is sent.
                if (count <= hasCount)
                {
                    continue;
                }
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(tid);
                return;
            }
            Singleton<SynthesisControl>.Instance.OnSynthetise((ushort)curCombineVo.id, times, autoUse.value);
        }

        /// <summary>
        /// Each formula entry is an {item id, count} pair. The first material the bag lacks opens
        /// its guide, and only a full set sends a single craft.
        /// </summary>
        private void OnOk(GameObject go)
        {
            if (curCombineVo == null)
            {
                MessageManager.Show(LanguageManager.GetWord("SynthesisView_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            for (int i = 0; i < curCombineVo.formula.Length; i++)
            {
                uint tid = curCombineVo.formula[i][0];
                uint count = curCombineVo.formula[i][1];
                long hasCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(tid);
                if (count <= hasCount)
                {
                    continue;
                }
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(tid);
                return;
            }
            Singleton<SynthesisControl>.Instance.OnSynthetise((ushort)curCombineVo.id, 1, autoUse.value);
        }

        protected override void HandleAfterOpenView()
        {
            // Category rows are reused by name. A row missing from the scene is cloned from the
            // last row that was found, then named by its index.
            List<SysCombineTypeVo> vos = BaseDataMgr.instance.GetDataListByType<SysCombineTypeVo>();
            var grid = FindInChild<UIGrid>("left/grid/");
            GameObject temp = null;
            for (int i = 0; i < vos.Count; i++)
            {
                GameObject t = FindChild("left/grid/" + i);
                if (t == null)
                {
                    t = NGUITools.AddChild(grid.gameObject, temp);
                    t.name = "" + i;
                }
                else
                {
                    temp = t;
                }
                // vo is declared inside the loop, so each toggle's closure keeps its own category
                // instead of the last one.
                SysCombineTypeVo vo = vos[i];
                t.SetActive(true);
                var toggle = t.GetComponent<UIToggle>();
                toggle.onStateChange = s =>
                                           {
                                               // Toggles also report when they turn off, and those
                                               // reports are ignored so only the newly chosen
                                               // category reloads.
                                               if (!s)
                                                   return;
                                               OnChangeType(vo.type);
                                           };
            }
            grid.Reposition();
        }

        private void OnChangeType(uint type)
        {
            List<SysCombineVo> all = BaseDataMgr.instance.GetDataListByType<SysCombineVo>();
            // Recipes with job 0 are open to every job. Other recipes appear only when their job
            // matches the player's.
            this.mData = all.FindAll((SysCombineVo vo) => vo.type == type && (vo.job==0|| vo.job==MeVo.instance.job));

            if(mData.Count>0)
                totalPage = (int)Math.Ceiling(mData.Count / (PageNum * 1.0));
            else
                totalPage = 0;

            curPage = 1;
            curCombineVo = null;
            UpdateMenu();
        }

        /// <summary>
        /// Returns the recipes for the current page. On the last page it takes only the remainder:
        /// with 10 recipes, page 3 starts at 8 and takes 10 − 8 = 2. With no recipes, totalPage is
        /// 0, which gives GetRange(0, 0), an empty list.
        /// </summary>
        public List<SysCombineVo> CurPageData
        {
            get
            {
                int num = PageNum;
                if (curPage >= totalPage)
                {
                    num = mData.Count - (curPage - 1) * PageNum;
                }
                return mData.GetRange((curPage - 1) * PageNum, num);
            }
        }

        private void onBtnLeft(GameObject go = null)
        {
            if (curPage > 1)
            {
                curPage--;
                curCombineVo = null;
                UpdateMenu();
            }
        }

        private void onBtnRight(GameObject go = null)
        {
            if (curPage < totalPage)
            {
                curPage++;
                curCombineVo = null;
                UpdateMenu();
            }
        }

        /// <summary>
        /// Shows a slot for each recipe on the page and hides the unused slots. The page label
        /// reads like "2/3".
        /// </summary>
        private void UpdateMenu()
        {
            this.labelPage.text = curPage + "/" + totalPage;
            List<SysCombineVo> pageData = CurPageData;

            for (int i = 0; i < PageNum; i++)
            {
                GameObject go = this.toggles[i];
                if (i < pageData.Count)
                {
                    go.SetActive(true);
                    go.name = "" + i;
                    var data = pageData[i];
                    ItemContainer item = NGUITools.FindChild(go, "item").AddComponent<ItemContainer>().initContainer();
                    // The slot's item icon has its collider turned off, so clicks reach the slot's
                    // toggle.
                    item.GetComponent<Collider>().enabled = false;
                    item.setGoods(data.target[0]);
                    item.updateGoodsSprite();
                    item.setItemCount(data.target[1]);
                    UILabel name = NGUITools.FindInChild<UILabel>(go, "name");
                    name.text = ColorUtils.GetEquipColor((int)data.target_quality,data.target_name);
                    UIToggle tg = go.GetComponent<UIToggle>();
                    // The handler runs only when this toggle itself is turning on
                    // (UIToggle.current == tg). Turn-offs and changes raised by other toggles in
                    // the group do not trigger it.
                    tg.onStateChange = state =>
                                           {
                                               if (state && UIToggle.current == tg)
                                               {
                                                   OnSlectGoodsChange(data);
                                               }
                                           };
                    // When nothing is selected, the first visible slot is switched on and loaded
                    // directly, which sets curCombineVo. Later slots only keep their toggle on if
                    // it already was.
                    if (tg.value || curCombineVo == null)
                    {
                        tg.value = true;
                        if (curCombineVo == null)
                        {
                            OnSlectGoodsChange(data);
                        }
                    }
                }
                else
                {
                    go.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Fills the product and material slots for a recipe and stores it as the current recipe.
        /// </summary>
        private void OnSlectGoodsChange(SysCombineVo data)
        {
            curCombineVo = data;
            product.setGoods(data.target[0]);
            product.updateGoodsSprite();
            product.setItemCount(data.target[1]);

            for (int i = 0; i < materials.Length; i++)
            {
                ItemContainer item = materials[i];
                if (i < data.formula.Length)
                {
                    uint id = data.formula[i][0];
                    uint count = data.formula[i][1];
                    item.setGoods(id);
                    item.updateGoodsSprite();
                    item.IsGray = false;
                    item.GetComponent<Collider>().enabled = true;

                    long hasCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(id);
                    // Each material shows held/required and turns red when short. For example,
                    // holding 3 of 5 shows "3/5" in [FF0001].
                    item.labelNumber.text = ColorUtils.GetColorText(count > hasCount ? "[FF0001]" : "[FFFFFF]", hasCount + "/" + count);
                }
                else
                {
                    // Slots beyond the formula length are cleared, grayed out and made
                    // unclickable.
                    item.Clear();
                    item.IsGray = true;
                    item.GetComponent<Collider>().enabled = false;
                }
            }
            // The second entry of cost is shown as the gold price, and chance is divided by 100
            // before the percent sign, so 5000 shows "50%".
            labGold.text = data.cost[1].ToString();
            labRate.text = data.chance/100 + "%";
        }

        public override void RegisterUpdateHandler()
        {
            // CancelUpdateHandler removes a new delegate for the same method. That works because
            // C# delegate removal matches on target and method.
            Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(GoodsDataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(GoodsDataUpdated);
        }

        private void GoodsDataUpdated(object sender, int code)
        {
            // When the bag changes, the current recipe is redrawn so the held/required counts and
            // their colours stay current.
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                if (curCombineVo != null)
                {
                    OnSlectGoodsChange(curCombineVo);
                }
            }
        }
    }
}
