/*
 * Shows the star evolution panel for the pet selected in TrumpNewListView: name, head icon and
 * frame, twelve star sprites, four attribute rows with current and next bonus, and the goods each
 * evolve step costs. Opening the view hooks OnSelectChange on the list view, and both opening and
 * a selection change stop auto mode and refresh through UpdateInfo, which runs UpdateStar and then
 * UpdateGoods. UpdateStar must run first because it sets m_Star, m_GoodsID and m_GoodsNeedNum,
 * which UpdateGoods and CheckGoods read. The evolve button sends Send_38_3 once CheckGoods passes.
 * In auto mode each TrumpMode update with code 24 plays a star effect, refreshes, and sends the
 * next request while goods allow.
 */
using Com.Game.Module.Main;
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Manager;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.net;
using com.game.module.Mall;
using com.game.Public.Rules;
using com.game.vo;
using com.game.Public.UICommon;
using com.game.module.effect;
using com.game.module.test;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// 宠物进化
    /// </summary>
    internal class TrumpNewEvolveView : BaseView<TrumpNewEvolveView>
    {
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public override int panelID
        {
            get
            {
                return 347;
            }
        }

        /// <summary>
        /// Number of star sprites and the highest star; at this star the cost panel is hidden and
        /// CheckGoods refuses to send.
        /// </summary>
        private const int TRUMP_STAR_MAX = 12;

        protected override void Init()
        {
            currentTrumpVo = null;

            m_none = FindChild("none");
            m_info = FindChild("info");

            spr_pzk = FindInChild<UISprite>("pet/head/pzk");
            spr_effectBg = FindInChild<UISprite>("pet/head/effectbg");
            m_TrumpHead = FindChild("pet/head");
            spr_HeadIcon = FindInChild<UISprite>("pet/head/icon");
            lab_name = FindInChild<UILabel>("pet/lab_name");

            m_stars = new List<UISprite>();
            // Stars are found as "stars/0" to "stars/11", so list index i is the star slot i + 1,
            // which ShowStarEffect relies on.
            for (int i = 0; i < TRUMP_STAR_MAX; i++)
            {
                m_stars.Add(FindInChild<UISprite>("stars/" + i));
            }

            lab_cur = FindInChild<UILabel>("attrs/attr/lab_cur");
            lab_next = FindInChild<UILabel>("attrs/attr/lab_next");

            m_attrs = new List<GameObject>();
            // Four attribute rows "attrs/attr0" to "attrs/attr3", matched by index to train[i] or
            // att[i] in UpdateStar.
            for (int i = 0; i < 4; i++)
            {
                m_attrs.Add(FindChild("attrs/attr" + i));
            }

            lab_value = FindInChild<UILabel>("info/lab_value");

            ic_Item1 = FindChild("info/item1/icon").AddMissingComponent<ItemContainer>().initContainer();
            lab_Item1Num = FindInChild<UILabel>("info/item1/lab_num");

            ic_Item2 = FindChild("info/item2/icon").AddMissingComponent<ItemContainer>().initContainer();
            lab_Item2Num = FindInChild<UILabel>("info/item2/lab_num");
            tog_auto_buy = FindInChild<UIToggle>("info/ckb_auto_buy");
            tog_use_goods = FindInChild<UIToggle>("info/ckb_use_goods");

            btn_replace = FindInChild<Button>("info/btn_evolve");
            btn_replace.onClick = OnEvolveClick;
            btn_auto = FindInChild<Button>("info/btn_auto");
            btn_auto.onClick = OnEvloveAutoClick;

            // Owned pet: the preview gets its grade and star; pet not owned: the config id with
            // grade 0 and star -1.
            FindInChild<Button>("btn_property").onClick = delegate(GameObject o)
            {
                if (m_CurSelectTrumpVo != null)
                    TrumpPreviewView.Instance.OpenView(
                        m_CurSelectTrumpVo, (byte)m_CurSelectTrumpVo.resGrade, m_CurSelectTrumpVo.pTrump.star);
                else
                    TrumpPreviewView.Instance.OpenView(m_CurSelectTrump.id, 0, -1);
            };

            FindInChild<Button>("rule").onClick = delegate(GameObject o)
            {
                RulesView.instance.ShowWindow(panelID, null);
            };
        }

        private void UpdateInfo()
        {
            m_CurSelectTrump = TrumpNewListView.Instance.m_CurSelectTrump;
            // Null when the player does not own this pet; UpdateStar uses that to gray the head
            // and disable both evolve buttons.
            m_CurSelectTrumpVo = TrumpMode.Instance.GetTrumpByTrumpId(m_CurSelectTrump.id);

            string colorName = GoodsConst.ConvertColorFormat(m_CurSelectTrump.qlty, true);
            lab_name.text = string.Format(colorName, m_CurSelectTrump.name);

            // Index into head_pic: the owned pet's resGrade, or 0 when not owned or pTrump is
            // missing.
            byte stage = (byte)(m_CurSelectTrumpVo == null || m_CurSelectTrumpVo.pTrump == null ? 0 : m_CurSelectTrumpVo.resGrade);
            spr_HeadIcon.atlas = ItemManager.Instance.GetAtlasFromeIconId(m_CurSelectTrump.head_pic[stage]);
            spr_HeadIcon.spriteName = m_CurSelectTrump.head_pic[stage].ToString();
            spr_effectBg.atlas = spr_pzk.atlas = AtlasManager.Instance.GetAtlas("common");
            spr_pzk.spriteName = UIUtils.getItemFrameNameByColor(m_CurSelectTrump.qlty);            
            spr_effectBg.spriteName = UIUtils.getItemFrameNameByColor2(m_CurSelectTrump.qlty);

            // Item 100053 is the optional second material; it is always shown, but CheckGoods
            // requires one only when tog_use_goods is checked.
            ic_Item2.setGoods(100053, 0, true, 0);
            ic_Item2.updateGoodsSprite(true);

            // Order matters: UpdateStar fills m_GoodsID and m_GoodsNeedNum before UpdateGoods
            // prints the counts.
            UpdateStar();
            UpdateGoods();
        }

        private void UpdateStar()
        {
            m_Star = m_CurSelectTrumpVo == null ? 0 : m_CurSelectTrumpVo.pTrump.star;

            SysTrumpStar oldTrumpVo = TrumpLogic.GetSysTrumpStarByID((int)m_CurSelectTrump.id, m_Star);
            // The next star is clamped to TRUMP_STAR_MAX, e.g. star 11 looks up 12 and star 12
            // also looks up 12, so the config lookup never passes the top.
            SysTrumpStar newTrumpVo = TrumpLogic.GetSysTrumpStarByID((int)m_CurSelectTrump.id, m_Star + 1 >= TRUMP_STAR_MAX ? TRUMP_STAR_MAX : m_Star + 1);
            if (m_Star >= TRUMP_STAR_MAX)
            {
                m_none.SetActive(true);
                m_info.SetActive(false);
                lab_next.text = string.Empty;
            }
            else
            {
                m_none.SetActive(false);
                m_info.SetActive(true);
                // The cost for going from m_Star to m_Star + 1 comes from the current star's
                // config: goods[0] is the item id, goods[1] the count. At max star this branch is
                // skipped and the last values stay.
                m_GoodsID = (uint)oldTrumpVo.goods[0];
                m_GoodsNeedNum = (uint)oldTrumpVo.goods[1];
                ic_Item1.setGoods(m_GoodsID, 0, true, 0);
                ic_Item1.updateGoodsSprite(true);
                lab_next.text = string.Format(LanguageManager.GetWord("TrumpNewEvolveView_100"), VoUtils.GetAttrPercent((uint)newTrumpVo.plus));
                lab_value.text = string.Format(LanguageManager.GetWord("TrumpNewEvolveView_200"), VoUtils.GetAttrPercent((uint)oldTrumpVo.pro));
            }
            // plus is scaled by 10000, as the row math below shows: val 500, factor 1 and plus
            // 1500 give 500 * 1 * 0.15 = 75, shown as "+75".
            lab_cur.text = string.Format(LanguageManager.GetWord("TrumpNewEvolveView_300"), VoUtils.GetAttrPercent((uint)oldTrumpVo.plus));

            if (m_CurSelectTrumpVo != null)
            {
                for (int i = 0; i < 4; ++i)
                {
                    // The factor for each attribute key scales the stored trained value before the
                    // star bonus is applied.
                    float factor = VoUtils.GetFactor(m_CurSelectTrumpVo.pTrump.train[i].key);

                    m_attrs[i].FindInChild<UILabel>("lab_name").text = string.Format("{0}:{1}", VoUtils.GetRoleAttr((int)m_CurSelectTrumpVo.pTrump.train[i].key), VoUtils.GetAttrValue(m_CurSelectTrumpVo.pTrump.train[i].key, 0, (uint)(m_CurSelectTrumpVo.pTrump.train[i].val * factor)));
                    m_attrs[i].FindInChild<UILabel>("lab_cur").text = string.Format("+{0}", (uint)(m_CurSelectTrumpVo.pTrump.train[i].val * factor * (oldTrumpVo.plus / 10000f)));
                    // At max star there is no next bonus, so the next column is blanked.
                    if (m_Star >= TRUMP_STAR_MAX)
                    {
                        m_attrs[i].FindInChild<UILabel>("lab_next").text = string.Empty;
                    }
                    else
                    {
                        m_attrs[i].FindInChild<UILabel>("lab_next").text = string.Format("+{0}", (uint)(m_CurSelectTrumpVo.pTrump.train[i].val * factor * (newTrumpVo.plus / 10000f)));
                    }

                }

                btn_replace.isEnabled = true;
                btn_auto.isEnabled = true;
                spr_HeadIcon.IsGray = false;
                spr_pzk.IsGray = false;
                spr_effectBg.spriteName = UIUtils.getItemFrameNameByColor2(m_CurSelectTrump.qlty);
            }
            else
            {
                for (int i = 0; i < 4; ++i)
                {
                    // For a pet not owned, base attributes come from config att[i] as [key,
                    // value], and both the current and next columns are still previewed.
                    float factor = VoUtils.GetFactor(m_CurSelectTrump.att[i][0]);

                    m_attrs[i].FindInChild<UILabel>("lab_name").text = string.Format("{0}:{1}", VoUtils.GetRoleAttr((int)m_CurSelectTrump.att[i][0]), m_CurSelectTrump.att[i][1] * factor);
                    m_attrs[i].FindInChild<UILabel>("lab_cur").text = string.Format("+{0}", (uint)(m_CurSelectTrump.att[i][1] * factor * (oldTrumpVo.plus / 10000f)));
                    m_attrs[i].FindInChild<UILabel>("lab_next").text = string.Format("+{0}", (uint)(m_CurSelectTrump.att[i][1] * factor * (newTrumpVo.plus / 10000f)));
                }

                btn_replace.isEnabled = false;
                btn_auto.isEnabled = false;
                spr_HeadIcon.IsGray = true;
                spr_pzk.IsGray = true;
                spr_effectBg.spriteName = "frame_item_W1";
            }

            // Slots 0 to 3 and 7 keep sprite "star08" and switch gray on or off; the others swap
            // between "star07" lit and "star03" unlit. With m_Star 5, slots 0 to 4 are lit, so
            // slot 4 uses "star07" and slot 7 stays gray.
            for (int i = 0; i < TRUMP_STAR_MAX; i++)
            {
                if (i < m_Star)
                {
                    if (i < 4 || i == 7)
                    {
                        m_stars[i].IsGray = false;
                        m_stars[i].spriteName = "star08";
                    }
                    else
                        m_stars[i].spriteName = "star07";
                }
                else
                {
                    if (i < 4 || i == 7)
                    {
                        m_stars[i].IsGray = true;
                        m_stars[i].spriteName = "star08";
                    }
                    else
                        m_stars[i].spriteName = "star03";
                }
            }
        }

        /// <summary>
        /// Picks effect 30063 when data.pTrump.star is not above newStar, else 30062, and plays it
        /// at star slot max(data star, newStar) - 1. E.g. data star 3 and newStar 2 give 30062 at
        /// slot index 2.
        /// </summary>
        private void ShowStarEffect(TrumpVo data, int newStar)
        {
            int effectId = 30062;
            if (data.pTrump.star <= newStar)
                effectId = 30063;

            // The floor of 1 keeps the index at 0 or above when both stars are 0.
            int max = System.Math.Max(1, System.Math.Max(data.pTrump.star, newStar));

            EffectMgr.Instance.CreateUIEffect(effectId.ToString(), m_stars[max - 1].transform.position, null, true, null);
        }

        private void UpdateGoods()
        {
            // Reads the item id set by the last UpdateStar; the second line always needs one of
            // item 100053.
            int count = (int)GoodsMode.Instance.getGoodsCountInBag(m_GoodsID);
            lab_Item1Num.text = string.Format("{0}/{1}", count, m_GoodsNeedNum);

            count = (int)GoodsMode.Instance.getGoodsCountInBag(100053u);
            lab_Item2Num.text = string.Format("{0}/1", count);
        }

        protected override void HandleAfterOpenView()
        {
            // Each open starts with auto mode off, so a loop from an earlier open cannot carry on.
            OnStopAuto();
            UpdateInfo();
        }

        public override void OpenView()
        {
            // Hooked only while open and cleared on close, so the list view does not call into a
            // closed panel.
            TrumpNewListView.Instance.OnSelectChange = OnSelectChange;
            base.OpenView();
        }

        public override void CloseView()
        {
            TrumpNewListView.Instance.OnSelectChange = null;
            base.CloseView();
        }

        public void OnSelectChange()
        {
            OnStopAuto();
            UpdateInfo();
        }

        public override void RegisterUpdateHandler()
        {
            // Both models route to DataUpdated; CancelUpdateHandler removes an equal delegate
            // built from the same method.
            TrumpMode.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
            GoodsMode.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            TrumpMode.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
            GoodsMode.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == TrumpMode.Instance)
            {
                // Code 24 is handled as the reply to an evolve request: it plays the effect,
                // refreshes, then continues or ends auto mode.
                if (code == 24)
                {
                    if (m_CurSelectTrumpVo != null)
                        ShowStarEffect(m_CurSelectTrumpVo, m_Star);

                    // Refresh runs after the effect used the old m_Star and before the next
                    // request, so the checks use the new star.
                    UpdateInfo();

                    // Auto loop: sends the next request. If goods are short with auto buy on,
                    // CheckGoods has opened the auto-buy view, whose callbacks send or stop, so
                    // auto mode stays on here.
                    if (isAutoClick)
                    {
                        if (CheckGoods())
                            TrumpControl.Instance.Send_38_3(m_CurSelectTrump.id, tog_auto_buy.value ? (byte)1 : (byte)0, tog_use_goods.value ? (byte)1 : (byte)0);
                        else
                        {
                            // Without auto buy, running short ends the loop.
                            if (!tog_auto_buy.value)
                                OnStopAuto();
                        }
                    }
                    else
                    {
                        OnStopAuto();
                    }
                }
            }
            else if (sender == GoodsMode.Instance)
            {
                // Only goods changes refresh the counts; star data is left as is.
                if (code == GoodsMode.Instance.UPDATE_GOODS)
                {
                    UpdateGoods();
                }
            }
        }

        public void OnStopAuto()
        {
            isAutoClick = false;
            UpdateButton();
        }

        /// <summary>
        /// While auto mode runs this button acts as stop, its label being swapped by UpdateButton.
        /// </summary>
        public void OnEvolveClick(GameObject o)
        {
            if (isAutoClick)
            {
                OnStopAuto();
            }
            else
            {
                if (CheckGoods())
                    TrumpControl.Instance.Send_38_3(m_CurSelectTrump.id, tog_auto_buy.value ? (byte)1 : (byte)0, tog_use_goods.value ? (byte)1 : (byte)0);
                // Runs even when CheckGoods fails, so the label matches the current auto state.
                UpdateButton();
            }
        }

        /// <summary>
        /// With auto buy on, auto mode is set even when goods are short, because the auto-buy
        /// view's confirm callback sends the request and refreshes the button itself.
        /// </summary>
        public void OnEvloveAutoClick(GameObject o)
        {
            if (tog_auto_buy.value)
            {
                isAutoClick = true;
            }
            if (CheckGoods())
            {
                isAutoClick = true;
                TrumpControl.Instance.Send_38_3(m_CurSelectTrump.id, tog_auto_buy.value ? (byte)1 : (byte)0, tog_use_goods.value ? (byte)1 : (byte)0);
                UpdateButton();
            }
        }

        /// <summary>
        /// Auto mode: the evolve button takes the "MountEvolveView_500" label, moves to x = 12 and
        /// the auto button hides; otherwise it takes "MountEvolveView_600" at x = -100 beside the
        /// auto button.
        /// </summary>
        private void UpdateButton()
        {
            if (isAutoClick)
            {
                btn_replace.label.text = LanguageManager.GetWord("MountEvolveView_500");
                btn_replace.transform.localPosition = new Vector3(12, -21);
                btn_auto.SetActive(false);
            }
            else
            {
                btn_replace.label.text = LanguageManager.GetWord("MountEvolveView_600");
                btn_replace.transform.localPosition = new Vector3(-100, -21);
                btn_auto.SetActive(true);
            }
        }

        /// <summary>
        /// Returns true only when the star is below max, the bag holds enough of m_GoodsID, and, if
        /// use-goods is checked, at least one item 100053. Each failure shows a message or opens a
        /// view instead.
        /// </summary>
        public bool CheckGoods()
        {
            if (m_Star >= TRUMP_STAR_MAX)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpNewEvolveView_600"));
                return false;
            }

            int count = (int)GoodsMode.Instance.getGoodsCountInBag(m_GoodsID);
            if (count < m_GoodsNeedNum)
            {
                if (tog_auto_buy.value)
                {
                    // Short with auto buy on: confirm sends the request and updates the button,
                    // cancel turns auto mode off; returning false keeps the caller from sending a
                    // second time.
                    MallMode.Instance.ShowAutoBuyView(m_GoodsID, "TRUMP_EVOLVE", true, delegate
                    {
                        TrumpControl.Instance.Send_38_3(m_CurSelectTrump.id, tog_auto_buy.value ? (byte)1 : (byte)0, tog_use_goods.value ? (byte)1 : (byte)0);
                        UpdateButton();
                    }, delegate
                    {
                        isAutoClick = false;
                        UpdateButton();
                    });
                    return false;
                }
                else
                {
                    // Short without auto buy: opens the guide for getting the item and refuses.
                    GoodsGuideToGetView.Instance.OpenTheView(m_GoodsID);
                    return false;
                }
            }
            if (tog_use_goods.value)
            {
                count = (int)GoodsMode.Instance.getGoodsCountInBag(100053u);
                if (count < 1)
                {
                    MessageManager.Show(LanguageManager.GetWord("TrumpNewEvolveView_700"));
                    return false;
                }
            }
            return true;
        }

        public Button btn_replace;
        public Button btn_auto;
        public com.game.vo.TrumpVo currentTrumpVo;

        /// <summary>
        /// Config row of the pet selected in the list view, refreshed on each UpdateInfo.
        /// </summary>
        private SysTrumpVo m_CurSelectTrump;
        /// <summary>
        /// Player data for that pet, or null when not owned.
        /// </summary>
        private TrumpVo m_CurSelectTrumpVo;
        /// <summary>
        /// Star cached by UpdateStar; CheckGoods and ShowStarEffect read it until the next refresh.
        /// </summary>
        private int m_Star;

        private UILabel lab_cur;
        private UILabel lab_next;

        private List<GameObject> m_attrs;

        private GameObject m_TrumpHead;
        private UISprite spr_HeadIcon;
        private UISprite spr_Headpzk;
        private UISprite spr_effectBg;
        private UISprite spr_pzk;
        private UILabel lab_name;

        private List<UISprite> m_stars;

        private UILabel lab_value;
        private UIToggle tog_auto_buy;
        private UIToggle tog_use_goods;

        private UILabel lab_Item1Num;
        private UILabel lab_Item2Num;

        private ItemContainer ic_Item1;
        private ItemContainer ic_Item2;

        private GameObject m_none;
        private GameObject m_info;

        /// <summary>
        /// Item id and count for the next star, set by UpdateStar and kept unchanged at max star.
        /// </summary>
        private uint m_GoodsID;
        private uint m_GoodsNeedNum;

        /// <summary>
        /// True while auto evolve is running; cleared by OnStopAuto, the auto-buy cancel callback
        /// and a code 24 reply when auto mode is off.
        /// </summary>
        private bool isAutoClick;
    }
}
