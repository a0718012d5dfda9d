/*
 * Lists the places where one goods item can be obtained and sends a chosen source on toward the
 * mall purchase view. OpenTheView stores the goods id and parses that item's guide_to table string
 * into GuideSourceItemVO entries before opening, so HandleAfterOpenView can either build one row
 * per entry or show the "none" node. Each row's go button is renamed to its source id. OnBTNClick
 * uses that name to find the entry, keeps its parm1 as the mall page type, closes this view and
 * hands OpenShowBuyItemView to CommonMode's guide panel. OpenShowBuyLimitView separately checks
 * limited-sale conditions on page 2 before opening the buy view.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    public class GoodsGuideToGetView : BaseView<GoodsGuideToGetView>
    {
        private UILabel msg;
        private GameObject mainObj;
        private GameObject showMsg;
        private GameObject[] showMsges;
        private List<GuideSourceItemVO> voList = new List<GuideSourceItemVO>();
        private uint goodsId;
        /// <summary>
        /// Set from the clicked entry's parm1, truncated to a byte, in OnBTNClick, and read later
        /// by OpenShowBuyItemView.
        /// </summary>
        private byte pagetype;

        public override string url
        {
            get { return "UI/Bag/GoodsGuideToGetView.assetbundle"; }
        }

        protected override void Init()
        {
            msg = FindInChild<UILabel>("msg");
            mainObj = FindChild("main");
            showMsg = FindChild("main/showMsg");
            // The template row stays hidden; ShowThisView activates each clone separately.
            showMsg.SetActive(false);
            FindInChild<Button>("btn_close").onClick = delegate(GameObject obj) { CloseView(); };
        }

        protected override void HandleAfterOpenView()
        {
            if (voList.Count > 0)
            {
                this.ShowThisView();
            }
            else
            {
                this.FindChild("none").SetActive(true);
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public void OpenTheView(uint goodsId)
        {
            this.goodsId = goodsId;
            // The list is filled before OpenView, so HandleAfterOpenView can decide between rows
            // and the "none" node.
            voList = this.GetGoodsData(goodsId);
            OpenView();
        }

        public List<GuideSourceItemVO> GetGoodsData(uint goodsId)
        {
            List<GuideSourceItemVO> itemList = new List<GuideSourceItemVO>();
            SysGuideProduct guideProduct = BaseDataMgr.instance.GetDataById<SysGuideProduct>(goodsId);
            if (guideProduct != null)
            {
                string guideTo = guideProduct.guide_to;
                // Each inner array is one source: id, star count, then optional parm1 and parm2.
                // For example, a row [5,3,1] gives id 5, star 3, parm1 1, and parm2 left at 0.
                int[][] guideToList = StringUtils.GetArrayStringToInt2(guideTo);
                for (int i = 0; i < guideToList.Length; i++)
                {
                    // Indexes 0 and 1 are read unconditionally, so a row with fewer than two
                    // numbers throws here.
                    GuideSourceItemVO controllerVO = new GuideSourceItemVO(guideToList[i][0], guideToList[i][1]);
                    if (guideToList[i].Length > 2)
                    {
                        controllerVO.parm1 = guideToList[i][2];
                    }
                    if (guideToList[i].Length > 3)
                    {
                        controllerVO.parm2 = guideToList[i][3];
                    }
                    itemList.Add(controllerVO);
                }
            }
            return itemList;
        }
       
        void ShowThisView()
        {
            string color;
            string name;
            GoodsConst.GetNameColor(goodsId, out color, out name);
            msg.text = ColorConst.Color1Text(LanguageManager.GetWord("GoodsGuideToGetView_200"))+name+color+"[-]"+ColorConst.Color1Text(LanguageManager.GetWord("GoodsGuideToGetView_300"));
            // The array is sized for every entry, but num advances only for rows built, so skipped
            // id 1000 entries leave null slots at the end.
            showMsges = new GameObject[voList.Count];
            Vector3 locPosition = showMsg.transform.localPosition;
            int num = 0;
            foreach (GuideSourceItemVO vo in this.voList)
            {
                int id = (int)vo.id;
                SysGuideLimitVo guideData = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(vo.id);
                // Entries with id 1000 get no row. guideData has already been looked up for them.
                if (id == 1000)
                {
                    //商城做特殊处理
                    continue;
                }
                showMsges[num] = NGUITools.AddChild(mainObj, showMsg);
                showMsges[num].transform.localPosition = locPosition;
                showMsges[num].SetActive(true);
                NGUITools.FindInChild<UILabel>(showMsges[num], "name").text = guideData.name;
                Button btn_go = NGUITools.FindInChild<Button>(showMsges[num], "btn_go");
                // The button's name carries the source id, which OnBTNClick parses back to find
                // the entry.
                btn_go.name = vo.id.ToString();
                // When the required level is above the player's level, the go button is hidden and
                // only the level text is shown.
                if (guideData.lvl > MeVo.instance.Level)
                {
                    NGUITools.FindInChild<UILabel>(showMsges[num], "lvl").text = "Lv." + guideData.lvl;
                    btn_go.SetActive(false);
                }
                else
                {
                    NGUITools.FindInChild<UILabel>(showMsges[num], "lvl").text = "Lv." + guideData.lvl;
                    btn_go.onClick = OnBTNClick;
                }
                // Each following row is placed lower by the name label height plus 50. For
                // example, a height of 24 moves it down 74 units.
                locPosition.y -= NGUITools.FindInChild<UILabel>(showMsges[num], "name").height + 50;
                for (int j = 1; j <= 5; j++)
                {
                    // Stars 1 to 5 are filled up to vo.star. With star 3, sprites 1 to 3 use
                    // star07 and sprites 4 and 5 use star03.
                    NGUITools.FindInChild<UISprite>(showMsges[num], "stars/"+j).spriteName = j <= vo.star ? "star07" : "star03";
                }
                num++;
            }
        }

        void OnBTNClick(GameObject obj)
        {
            // Find returns the first entry with that id if ids repeat.
            GuideSourceItemVO vo = voList.Find(o => o.id == int.Parse(obj.name));
            pagetype = (byte)vo.parm1;
            CloseView();
            CommonMode.Instance.OpenGoodsGuidePanel((int)vo.id, OpenShowBuyItemView, goodsId, vo);
        }

        public void OpenShowBuyLimitView()
        {
            PCustomDataType.PLimitGoods pLimitGoods = MallMode.Instance.GetPLimitgoods(2, goodsId);
            // Needs a limit record on page 2 and a VIP level strictly above vipLimit; otherwise
            // nothing opens.
            if (pLimitGoods != null && MeVo.instance.vip > pLimitGoods.vipLimit)
            {
                // Sale types 2 through 5 only open when stock count is positive.
                if (pLimitGoods.saleType == 2 || pLimitGoods.saleType == 3)
                {
                    if (pLimitGoods.count <= 0)
                    {
                        return;
                    }
                }
                if (pLimitGoods.saleType == 4 || pLimitGoods.saleType == 5)
                {
                    if (pLimitGoods.count <= 0)
                    {
                        return;
                    }
                }
                // A time window is enforced only when startTime is positive. The server timestamp
                // must lie between start and end.
                if (pLimitGoods.startTime > 0)
                {
                    if (pLimitGoods.startTime > ServerTime.Instance.Timestamp || pLimitGoods.endTime < ServerTime.Instance.Timestamp)
                    {
                        return;
                    }
                }
                MallView.Instance.buyView.OpenView(pLimitGoods, 2);
            }
        }

        public void OpenShowBuyItemView()
        {
            // Uses the page type kept from the last clicked entry; it stays 0 if no button was
            // clicked.
            PCustomDataType.PLimitGoods pLimitGoods = MallMode.Instance.GetPLimitgoods(pagetype, goodsId);
            if (pLimitGoods != null)
            {
                MallView.Instance.buyView.OpenView(pLimitGoods, pagetype);
            }
        }
    }
    /// <summary>
    /// One obtain source. parm1 and parm2 stay 0 when the parsed row lacks them.
    /// </summary>
    public class GuideSourceItemVO
    {
        public uint id;
        public int star;
        public int parm1;
        public int parm2;
        public GuideSourceItemVO(int id, int star)
        {
            this.id = (uint)id;
            this.star = star;
        }
    }
}
