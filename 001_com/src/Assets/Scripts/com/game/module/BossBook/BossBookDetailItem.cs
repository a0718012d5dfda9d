/*
 * Shows one boss card as a row in the boss book detail list. The row has a coloured name, icon,
 * current level and attributes, and, below max level, the next level's attributes, a fragment
 * count and either a travel button or an upgrade button. UpdateView is the entry point: it runs
 * Init lazily, stores the card in vo and sets isMeet, and both button handlers later read these.
 * OnBtnUpClick sends request87_2 only when that last UpdateView set isMeet.
 */
namespace Assets.Scripts.com.game.module.BossBook
{
    using System.Collections.Generic;
    using global::com.game.autoroad;
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.test;
    using global::com.game.utils;
    using global::com.u3d.bases.display.controler;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Role;
    using PCustomDataType;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class BossBookDetailItem : MonoBehaviour
    {
        private UILabel name;
        private UILabel curLv;
        private UILabel nextLv;
        private UILabel curAttr;
        private UILabel nextAttr;
        private UILabel itemCount;
        private UILabel maxLvTip;
        private GameObject itemCountGo;
        private GameObject curAttrGo;
        private GameObject nextAttrGo;
        private GameObject curLvLabelGo;
        private GameObject nextLvLabelGo;
        private UISprite icon;
        private Button btn;
        private Button btn_up;
        private SysBossCard vo;
        private UISprite hhhd;
        private bool isInited;
        private bool isMeet;

        /// <summary>
        /// Runs once per component because isInited guards it, so UpdateView can call it every
        /// time. It caches the child widgets, points the icon at MonsterHeadAtlas and wires both
        /// buttons.
        /// </summary>
        public void Init()
        {
            if (!this.isInited)
            {
                this.isInited = true;
                this.name = NGUITools.FindInChild<UILabel>(base.gameObject, "name");
                this.curLv = NGUITools.FindInChild<UILabel>(base.gameObject, "curLvLabel/value");
                this.nextLv = NGUITools.FindInChild<UILabel>(base.gameObject, "nextLvLabel/value");
                this.curAttr = NGUITools.FindInChild<UILabel>(base.gameObject, "curLvAttr/value");
                this.nextAttr = NGUITools.FindInChild<UILabel>(base.gameObject, "nextLvAttr/value");
                this.curLvLabelGo = NGUITools.FindChild(base.gameObject, "curLvLabel");
                this.nextLvLabelGo = NGUITools.FindChild(base.gameObject, "nextLvLabel");
                this.curAttrGo = NGUITools.FindChild(base.gameObject, "curLvAttr");
                this.nextAttrGo = NGUITools.FindChild(base.gameObject, "nextLvAttr");
                this.maxLvTip = NGUITools.FindInChild<UILabel>(base.gameObject, "maxLv");
                this.itemCount = NGUITools.FindInChild<UILabel>(base.gameObject, "count/value");
                this.itemCountGo = NGUITools.FindChild(base.gameObject, "count");
                this.hhhd = NGUITools.FindInChild<UISprite>(base.gameObject, "hhhd");
                this.icon = NGUITools.FindInChild<UISprite>(base.gameObject, "head/icon");
                this.icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                this.btn = NGUITools.FindInChild<Button>(base.gameObject, "btn_get");
                this.btn_up = NGUITools.FindInChild<Button>(base.gameObject, "btn_up");
                this.btn_up.onClick = new UIWidgetContainer.VoidDelegate(this.OnBtnUpClick);
                this.btn.onClick = new UIWidgetContainer.VoidDelegate(this.OnBtnClick);
            }
        }

        /// <summary>
        /// Reads the first entry of vo.guild: element 0 goes into RunPathVo as is, and elements 1
        /// and 2 are cast to float. On arrival the callback turns on half AI for the mover, and the
        /// book views are closed once the move has been issued.
        /// </summary>
        private void OnBtnClick(GameObject go)
        {
            Singleton<BossBookView>.Instance.CloseView();
            AutoRoad.intance.moveTo(new RunPathVo(this.vo.guild[0][0], (float) this.vo.guild[0][1], (float) this.vo.guild[0][2], string.Empty, string.Empty, 1, false), new MoveEndCallback(o => o.AiController.SetHalfAi(true)), false);
            Singleton<BossBookDetailView>.Instance.CloseView();
            Singleton<BossBookView>.Instance.CloseView();
        }

        private void OnBtnUpClick(GameObject go)
        {
            // isMeet comes from the last UpdateView, so a click sends nothing unless the bag held
            // at least one fragment at that refresh.
            if (this.isMeet)
            {
                Singleton<BossBookMode>.Instance.request87_2(this.vo.id);
            }
        }

        public void UpdateView(uint bossId, List<PBossHandbook> info)
        {
            this.Init();
            SysBossCard dataById = BaseDataMgr.instance.GetDataById<SysBossCard>(bossId);
            this.vo = dataById;
            // The max level comes from BossBookMode and is compared below with the card's current
            // level to choose the max-level layout.
            int maxLevel = Singleton<BossBookMode>.Instance.GetMaxLevel(dataById);
            this.name.text = ColorUtils.GetEquipColor((int) dataById.color, dataById.name);
            uint num2 = Singleton<BossBookMode>.Instance.GetBookLvlById(bossId);
            this.curLv.text = num2.ToString();
            // True when the stored level has reached or passed the maximum. It hides the
            // next-level rows, fragment count and both buttons, and shows the max-level tip.
            bool flag = num2 >= maxLevel;
            NGUITools.SetActive(this.maxLvTip, flag);
            // Formats the attributes at the current level, passing a separator and two
            // colour-markup templates to GetAttrProStr.
            this.curAttr.text = Singleton<BossBookMode>.Instance.GetAttrProStr(dataById.att, num2, "  ", "[5b3818]{0}[-]", "[FFFFFF]{0}[-]");
            this.itemCountGo.SetActive(!flag);
            NGUITools.SetActive(this.hhhd, Singleton<BossBookMode>.Instance.IsFullToUp(dataById.id));
            this.nextAttrGo.SetActive(!flag);
            this.nextLvLabelGo.SetActive(!flag);
            // With the next-level rows hidden, the current level and attribute rows move to a
            // different y so the layout has no gap.
            this.curAttrGo.transform.localPosition = new Vector3(280f, !flag ? ((float) 0x6a) : ((float) 0x51), 0f);
            this.curLvLabelGo.transform.localPosition = new Vector3(182f, !flag ? ((float) 0x6a) : ((float) 0x51), 0f);
            if (!flag)
            {
                this.nextLv.text = (num2 + 1).ToString();
                this.nextAttr.text = Singleton<BossBookMode>.Instance.GetAttrProStr(dataById.att, num2 + 1, "  ", "[5b3818]{0}[-]", "[FFFFFF]{0}[-]");
                int num3 = 0;
                // The loop has no break, so the last entry whose id matches wins. With no match
                // the count stays 0.
                foreach (PBossHandbook current in info)
                {
                    if (current.id == bossId)
                    {
                        num3 = (int) current.num;
                    }
                }
                // Indexing number by the current level needs one entry per level below max. For
                // example, at level 2 the requirement is number[2].
                uint num4 = dataById.number[num2];
                SysBossCard card2 = BaseDataMgr.instance.GetDataById<SysBossCard>(bossId);
                uint suipianId = card2.fragment;
                // Adds the count from info to the fragments in the bag. With info num 3, 2
                // fragments in the bag and a requirement of 10, the label reads "5/10".
                this.itemCount.text = string.Format("{0}/{1}", num3 + Singleton<GoodsMode>.Instance.getGoodsCountInBag(suipianId, -1), num4);
                // Only whether any fragment of this card is in the bag decides which button shows
                // and whether isMeet permits the upgrade request.
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(suipianId, -1) > 0)
                {
                    this.isMeet = true;
                    this.btn.SetActive(false);
                    this.btn_up.SetActive(true);
                }
                else
                {
                    this.isMeet = false;
                    this.btn.SetActive(true);
                    this.btn_up.SetActive(false);
                }
            }
            else
            {
                this.btn.SetActive(false);
                this.btn_up.SetActive(false);
            }
            // The sprite name is the card's numeric icon field turned into a string, looked up in
            // the atlas set in Init.
            this.icon.spriteName = dataById.icon.ToString();
        }
    }
}
