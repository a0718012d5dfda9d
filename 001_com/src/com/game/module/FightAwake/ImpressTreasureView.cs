/*
 * Runs a top-layer popup for a draw feature, driven by the first entry of
 * ImpressMode.ImpressFindList. It shows that entry's rewards in a grid, single and ten draw
 * buttons with their costs, a countdown to the next free draw and the bag count of goods 10000. On
 * open it requests activity data and hides itself until DataUpdated gets code 6, which shows it
 * and fills the grid and buttons. Clicks send GetImprintDraw with mode 1, 2 or 3, and code 5
 * refreshes the buttons. While a guide is showing, code 5 also schedules an automatic close after
 * 5 seconds. ImpressTreasureItem fills one grid cell through its ItemContainer.
 */
using System.Runtime.CompilerServices;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Guide;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Role.Goods;
using PCustomDataType;
using UnityEngine;
using XLua;

namespace com.game.module.FightAwake
{
[Hotfix]
    public class ImpressTreasureView : BaseView<ImpressTreasureView>
    {

         private Button btn_close;
         private UIScrollView BagScrollView;
         private UIGrid BagGrid;
         private GameObject BagGo;
         private Button btn_one;
         private Button btn_ten;
         private UILabel freeLabel;
         private UILabel btn_one_Label;

         private UISprite icon1;
         private UISprite icon2;

         private UILabel icon1Label;
         private UILabel icon2Label;

         /// <summary>
         /// Time.time threshold for the throttled work in Update. Each time it passes, it moves one
         /// second ahead, so the body runs about once per second.
         /// </summary>
         private float nextShowTipsTime;

         private UILabel timeLabel;
         private UILabel numLabel;
         private UILabel numLabel2;
         private UISprite numIcon;

         /// <summary>
         /// Reset on open and set by either draw click, or by Update while GuideModel.IsShowGuide
         /// is true. When it is set, a code 5 update schedules the automatic close.
         /// </summary>
         private bool isGuide;
        
        public override string url
        {
            get { return "UI/FightAwake/ImpressTreasure.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Finds every widget by its path in the prefab and wires the buttons. A renamed child
        /// makes the matching lookup fail.
        /// </summary>
        protected override void Init()
        {

            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick =  delegate(GameObject o)
            {
                CloseView();
            }; 

             BagScrollView = FindInChild<UIScrollView>("ScrollView");
             BagGrid = FindInChild<UIGrid>("ScrollView/Grid");
             // Template cell that UpdateBagView clones when the grid has fewer children than
             // rewards. It sits under the grid itself, so it is also reused as a cell.
             BagGo = FindChild("ScrollView/Grid/Item");

             btn_one = FindInChild<Button>("btn_one");
             btn_ten = FindInChild<Button>("btn_ten");
             freeLabel = FindInChild<UILabel>("FreeLabel");
             btn_one_Label = FindInChild<UILabel>("btn_one/label");

             icon1 = FindInChild<UISprite>("icon1");
             icon2 = FindInChild<UISprite>("icon2");

             icon1Label = FindInChild<UILabel>("icon1/label");
             icon2Label = FindInChild<UILabel>("icon2/label");

             timeLabel = FindInChild<UILabel>("timeLabel");
             numLabel = FindInChild<UILabel>("numLabel");
             numLabel2 = FindInChild<UILabel>("numLabel/label");
             numIcon = FindInChild<UISprite>("numLabel/icon");

            btn_one.onClick = Btn_OneOnClick;
            btn_ten.onClick = Btn_TenOnClick;
        }

        /// <summary>
        /// Cancels a pending automatic close from DataUpdated, found by the timer's method name, so
        /// it can't fire after the view has already closed.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            vp_Timer.CancelAll("CloseViewByImpressTreasureView");
        }
        /// <summary>
        /// Draws the grid and buttons from the data already held, then asks for fresh activity
        /// data.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            isGuide = false;
            Singleton<ImpressControl>.Instance.GetImprintActivity();
            UpdateBagView();
            UpdateButtonEvent();

            // Stays hidden until DataUpdated receives code 6, so the player never sees the stale
            // contents.
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Sends mode 1 when nextFreeTime is zero or less, otherwise mode 2. An empty or null list
        /// makes the click do nothing.
        /// </summary>
        private void Btn_OneOnClick(GameObject go)
        {
            if (Singleton<ImpressMode>.Instance.ImpressFindList != null && Singleton<ImpressMode>.Instance.ImpressFindList.Count > 0)
            {
                var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(10000);
                // Opens the get-goods view only when the bag holds too few and no free draw is
                // ready. Example: count 50, costSingle 100, nextFreeTime 30 opens
                // OpenTheView(10000). With nextFreeTime 0 it draws in mode 1 whatever the count.
                if ((count < Singleton<ImpressMode>.Instance.ImpressFindList[0].costSingle) && (Singleton<ImpressMode>.Instance.nextFreeTime > 0))
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(10000);
                    return;
                }

                if (Singleton<ImpressMode>.Instance.nextFreeTime <= 0)
                {
                    if (Singleton<GuideModel>.Instance.IsShowGuide)
                    {
                        isGuide = true;
                    }

                    Singleton<ImpressControl>.Instance.GetImprintDraw(Singleton<ImpressMode>.Instance.ImpressFindList[0].id, 1);
                }
                else
                {
                    if (Singleton<GuideModel>.Instance.IsShowGuide)
                    {
                        isGuide = true;
                    }
                    Singleton<ImpressControl>.Instance.GetImprintDraw(Singleton<ImpressMode>.Instance.ImpressFindList[0].id, 2);
                }

            }
        }

        /// <summary>
        /// The ten draw has no free path, so it always needs costTen of goods 10000 in the bag
        /// before it sends mode 3.
        /// </summary>
        private void Btn_TenOnClick(GameObject go)
        {
            if (Singleton<ImpressMode>.Instance.ImpressFindList != null && Singleton<ImpressMode>.Instance.ImpressFindList.Count > 0)
            {
                var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(10000);

                if (count < Singleton<ImpressMode>.Instance.ImpressFindList[0].costTen)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(10000);
                    return;
                }
                if (Singleton<GuideModel>.Instance.IsShowGuide)
                {
                    isGuide = true;
                }

                Singleton<ImpressControl>.Instance.GetImprintDraw(Singleton<ImpressMode>.Instance.ImpressFindList[0].id, 3);
            }
        }

        /// <summary>
        /// Throttled to about one pass per second by nextShowTipsTime.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1;
                if (Singleton<ImpressMode>.Instance.nextFreeTime > 0)
                {
                    // The free-draw counter only counts down while this view is open and its
                    // Update runs.
                    showTime();
                }
                // While a guide is active, the next code 5 update will start the automatic close,
                // even without a click.
                if (Singleton<GuideModel>.Instance.IsShowGuide)
                {
                    isGuide = true;
                }
            }
        }

        /// <summary>
        /// Decrements the shared ImpressMode.nextFreeTime by one per tick, then redraws the
        /// countdown. The [RRGGBB]…[-] tags are NGUI color markup.
        /// </summary>
        void showTime()
        {
            Singleton<ImpressMode>.Instance.nextFreeTime--;
            timeLabel.text = string.Format("[FF0001]{0}[-]", TimeUtil.GetTimeDdHhmm((int)Singleton<ImpressMode>.Instance.nextFreeTime)) + string.Format("[5b3818]{0}[-]", LanguageManager.GetWord("ImpressTreasureView_100")) + string.Format("[FF0001]{0}[-]", LanguageManager.GetWord("ImpressTreasureView_200"));
        }

        /// <summary>
        /// Refreshes button visuals from nextFreeTime and the first list entry. DataUpdated calls
        /// it again after codes 5 and 6 and after goods updates.
        /// </summary>
        void UpdateButtonEvent()
        {
            if (Singleton<ImpressMode>.Instance.ImpressFindList != null && Singleton<ImpressMode>.Instance.ImpressFindList.Count > 0)
            {
                //免费标志
                icon1.gameObject.SetActive(Singleton<ImpressMode>.Instance.nextFreeTime <= 0 ? false : true);
                icon1Label.gameObject.SetActive(Singleton<ImpressMode>.Instance.nextFreeTime <= 0 ? false : true);

                // The label sits centered at x 0 when the draw is free. Otherwise it shifts to
                // -18.1 to make room for the cost icon.
                btn_one_Label.transform.localPosition = Singleton<ImpressMode>.Instance.nextFreeTime <= 0 ? new Vector3(0, 1.0f, 0) : new Vector3(-18.1f, 1.0f, 0);

                btn_one_Label.text = Singleton<ImpressMode>.Instance.nextFreeTime <= 0 ? LanguageManager.GetWord("ImpressTreasureView_300") : LanguageManager.GetWord("ImpressTreasureView_400");

                NGUITools.SetActive(freeLabel, false);

                icon1Label.text = Singleton<ImpressMode>.Instance.ImpressFindList[0].costSingle.ToString();
                icon2Label.text = Singleton<ImpressMode>.Instance.ImpressFindList[0].costTen.ToString();


                // All three icons use the icon of the costGoods item. Each falls back to sprite
                // "100000" when the atlas lacks that sprite.
                var data = BaseDataMgr.instance.GetDataById<SysItemVo>(Singleton<ImpressMode>.Instance.ImpressFindList[0].costGoods);
                icon1.atlas = GetAtlasFromeIconId((uint)data.icon);icon1.spriteName = data.icon.ToString();
                if (icon1.atlas.GetSprite(data.icon.ToString()) == null)
                {
                    icon1.spriteName = "100000";
                }
                icon2.atlas = GetAtlasFromeIconId((uint)data.icon);;icon2.spriteName = data.icon.ToString();
                if (icon2.atlas.GetSprite(data.icon.ToString()) == null)
                {
                    icon2.spriteName = "100000";
                }

                // When a free draw is ready, a green word replaces the red countdown.
                if (Singleton<ImpressMode>.Instance.nextFreeTime <= 0)
                {
                    timeLabel.text = string.Format("[09C600]{0}[-]", LanguageManager.GetWord("ImpressTreasureView_700"));
                }
                else
                {
                    timeLabel.text = string.Format("[FF0001]{0}[-]", TimeUtil.GetTimeDdHhmm((int)Singleton<ImpressMode>.Instance.nextFreeTime)) + string.Format("[5b3818]{0}[-]", LanguageManager.GetWord("ImpressTreasureView_800")) + string.Format("[FF0001]{0}[-]", LanguageManager.GetWord("ImpressTreasureView_900"));
                }
                // Shows the bag count of goods 10000, the same id the click handlers check against
                // the costs.
                numLabel.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(10000).ToString();
                numLabel2.text = LanguageManager.GetWord("ImpressTreasureView_1000") + data.name + ": ";
                numIcon.atlas = GetAtlasFromeIconId((uint)data.icon);numIcon.spriteName = data.icon.ToString();
                if (numIcon.atlas.GetSprite(data.icon.ToString()) == null)
                {
                    numIcon.spriteName = "100000";
                }

            }


        }

        /// <summary>
        /// Fills the grid from the rewards of the first list entry. The loop runs to the larger of
        /// the child count and the reward count. Example: 3 children and 5 rewards reuses cells 0–2
        /// and clones cells 3–4. 7 children and 5 rewards fills 0–4 and hides 5–6.
        /// </summary>
        void UpdateBagView()
        {
            if (Singleton<ImpressMode>.Instance.ImpressFindList == null)
                return;
            if (Singleton<ImpressMode>.Instance.ImpressFindList.Count == 0)
                return;

            var equips = Singleton<ImpressMode>.Instance.ImpressFindList[0].reward;
            

            BagScrollView.gameObject.SetActive(true);
            var count = equips.Count;
            
            for (var i = 0; i < BagGrid.transform.childCount || i < count; ++i)
            {
                GameObject go = null;
                if (i < BagGrid.transform.childCount)
                {
                    go = BagGrid.transform.GetChild(i).gameObject;
                    go.SetActive(true);
                }
                else
                {
                    go = GameObject.Instantiate(BagGo) as GameObject;
                    go.transform.parent = BagGrid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                }

                if (i < count)
                {
                    // A new wrapper is built on each refresh. Its constructor adds an
                    // ItemContainer only when the cell lacks one.
                    var item = new ImpressTreasureItem(go);
                    var equip = BaseDataMgr.instance.GetDataById<SysItemVo>(equips[i].id);
                    item.SetDate(equip, equips[i]);
                }
                else
                {
                    go.SetActive(false);
                }
            }

            // Repositions only after every cell is activated, cloned or hidden, so the grid lays
            // out the final set.
            BagGrid.Reposition();
            BagScrollView.ResetPosition();

        }

        /// <summary>
        /// Subscribes to both models. CancelUpdateHandler must remove the same handlers to avoid
        /// duplicate callbacks.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ImpressMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ImpressMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Code 5 refreshes the buttons. In guide mode it also restarts a 5-second close timer,
        /// cancelling first so repeated events leave one timer. Code 6 shows the view and rebuilds
        /// everything. Any other code from GoodsMode equal to UPDATE_GOODS refreshes only the
        /// buttons.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == 5)
            {
                UpdateButtonEvent();

                if (isGuide)
                {
                    vp_Timer.CancelAll("CloseViewByImpressTreasureView");
                    vp_Timer.In(5, CloseViewByImpressTreasureView);
                }

            }
            if (code == 6)
            {
                if (this.gameObject != null)
                {
                    this.gameObject.SetActive(true);
                    UpdateBagView();
                    UpdateButtonEvent();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                if (this.gameObject != null)
                {
                    UpdateButtonEvent();
                }
            }
        }


        /// <summary>
        /// Returns the "CommonIcon" atlas from either branch, or null when the manager has none.
        /// Callers deal with a missing sprite through their "100000" fallback.
        /// </summary>
        public UIAtlas GetAtlasFromeIconId(uint iconId)
        {
            var atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            if (atlas == null || atlas.GetSprite(iconId.ToString()) == null)
            {
                return Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            }
            return atlas;
        }

        void CloseViewByImpressTreasureView()
        {
            this.CloseView();
        }

    }

    /// <summary>
    /// Wraps one grid cell and shows a single reward item through the cell's ItemContainer and its
    /// "name" label.
    /// </summary>
    public class ImpressTreasureItem
    {
        private UILabel name;
        private UISprite icon;



        private GameObject obj;
        private ItemContainer item;

        private uint goodsId = 0;
        /// <summary>
        /// Makes sure the cell has an ItemContainer and calls initContainer on every construction,
        /// including for reused cells.
        /// </summary>
        public ImpressTreasureItem(GameObject go)
        {
            obj = go;
            if (obj.GetComponent<ItemContainer>() == null)
                obj.AddComponent<ItemContainer>();
            obj.GetComponent<ItemContainer>().initContainer();
            item = obj.GetComponent<ItemContainer>();

            name = NGUITools.FindInChild<UILabel>(obj, "name");
        }

        /// <summary>
        /// Does nothing unless both vo and goods are non-null. Here goods only gates the update,
        /// and all displayed data comes from vo.
        /// </summary>
        public void SetDate(SysItemVo vo, PGoodsSimple goods = null)
        {
            if (vo != null)
            {
                if (goods != null)
                {
                    this.name.text = vo.name;
                    // Takes the name color from the item id. White is replaced by Color4_color.
                    this.name.color = GoodsConst.GetColor((uint)(vo.id));
                    if (name.color == ColorConst.WHITE_COLOR)
                    {
                        name.color = ColorConst.Color4_color;
                    }

                    item.setGoods((uint)vo.id, 0u, true, 0);
                    item.updateGoodsSprite(true);

                    var spr = item.FindInChild<UISprite>(ItemContainer.IC_COLOR_BORDER);

                    // Forces the color border to 64×64 after the sprite update.
                    spr.SetDimensions(64, 64);
                }
            }
        }

        /// <summary>
        /// Same lookup as the view's GetAtlasFromeIconId: it returns the "CommonIcon" atlas either
        /// way.
        /// </summary>
        public UIAtlas GetAtlasFromeIconId(uint iconId)
        {
            var atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            if (atlas == null || atlas.GetSprite(iconId.ToString()) == null)
            {
                return Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            }
            return atlas;
        }
    }
}
