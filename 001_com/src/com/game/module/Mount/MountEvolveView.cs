/*
 * A panel for raising the selected mount's star level. UpdateInfo pulls the mount chosen in
 * MountSingleListView, then UpdateStar fills the star row, attribute bonuses, success rate and the
 * material needed for the next star. UpdateGoods then shows how many of each item the bag holds.
 * Clicks send MountControl.MountEvolv requests once CheckGoods passes, and each star result
 * arrives through UpdatedDataWithParam, which redraws the panel and, in auto mode, sends the next
 * request. The isAutoClick flag links the click handlers, the result handler, the auto-buy
 * callbacks and the layout of the two buttons.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.consts;
using com.game.utils;
using com.game.data;
using Com.Game.Module.Manager;
using PCustomDataType;
using com.game.Public.UICommon;
using com.game.Public.Message;
using Assets.Scripts.com.game.module;
using com.game.Public.Rules;
using com.game.Public.Confirm;
using com.game.module.Mall;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.manager;
using com.game.module.effect;

namespace Com.Game.Module.Mount
{
    class MountEvolveView : BaseView<MountEvolveView>
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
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
            get { return 345; }
        }

        /// <summary>
        /// Size of the star row, and the star at which evolving stops: at 12 the info block is
        /// hidden and CheckGoods refuses.
        /// </summary>
        private const int MOUNT_STAR_MAX = 12;

        private MountData m_CurSelectTrump;
        private SysMount m_CurSelectTrumpVo;
        /// <summary>
        /// Copy of the selected mount's star taken by UpdateStar; CheckGoods and the auto loop test
        /// this copy, not the MountData.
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
        private UILabel lab_Item1Num;
        private UILabel lab_Item2Num;
        private UIToggle tog_auto_buy;
        private UIToggle tog_use_goods;

        private ItemContainer ic_Item1;
        private ItemContainer ic_Item2;

        public Button btn_replace;
        public Button btn_auto;

        GameObject m_none;
        GameObject m_infoobj;

        protected override void Init()
        {
            m_TrumpHead = FindChild("pet/head");
            spr_HeadIcon = this.FindInChild<UISprite>("pet/head/icon");
            spr_pzk = this.FindInChild<UISprite>("pet/head/pzk");
            spr_effectBg = this.FindInChild<UISprite>("pet/head/effectbg");

            lab_name = this.FindInChild<UILabel>("pet/lab_name");
            m_stars = new List<UISprite>();
            // Star sprites must be named "stars/0" to "stars/11"; m_stars index i is the (i+1)th
            // star.
            for (int i = 0; i < MOUNT_STAR_MAX; i++)
            {
                m_stars.Add(this.FindInChild<UISprite>("stars/" + i));
            }
            
            lab_cur = this.FindInChild<UILabel>("attrs/attr/lab_cur");
            lab_next = this.FindInChild<UILabel>("attrs/attr/lab_next");
            m_attrs = new List<GameObject>();
            // Exactly four attribute rows, "attrs/attr0" to "attrs/attr3", matched by index to the
            // four talents or attrs used in UpdateStar.
            for (int i = 0; i < 4; i++)
            {
                m_attrs.Add(FindChild("attrs/attr" + i));
            }
            lab_value = this.FindInChild<UILabel>("info/lab_value");

            ic_Item1 = FindChild("info/item1/icon").AddMissingComponent<ItemContainer>().initContainer();
            lab_Item1Num = this.FindInChild<UILabel>("info/item1/lab_num");

            ic_Item2 = FindChild("info/item2/icon").AddMissingComponent<ItemContainer>().initContainer();
            lab_Item2Num = this.FindInChild<UILabel>("info/item2/lab_num");

            btn_auto = this.FindInChild<Button>("info/btn_auto");
            btn_auto.onClick = OnEvloveAutoClick;
            tog_auto_buy = this.FindInChild<UIToggle>("info/ckb_auto_buy");
            tog_use_goods = this.FindInChild<UIToggle>("info/ckb_use_goods");
            btn_replace = this.FindInChild<Button>("info/btn_evolve");
            btn_replace.onClick = OnEvolveClick;

            m_none = FindChild("none");
            m_infoobj = FindChild("info");

            this.FindInChild<Button>("btn_property").onClick = (go) =>
            {
                // An owned mount (hav) passes the grade derived from its current star; an unowned
                // one passes grade 0.
                Singleton<MountPreviewView>.Instance.OpenView(m_CurSelectTrump.sysMount, m_CurSelectTrump.hav ? MountMode.GetGradeFromStar(m_CurSelectTrump.mountId, m_CurSelectTrump.star) : (byte)0,m_CurSelectTrump.grade);
            };
            this.FindInChild<Button>("rule").onClick = (GameObject go) =>
            {
                RulesView.instance.ShowWindow(this.panelID, null);
            };
        }

        /// <summary>
        /// Re-reads the selection each call, so a later selection change or star result shows the
        /// new mount without caching.
        /// </summary>
        private void UpdateInfo()
        {
            m_CurSelectTrump = Singleton<MountSingleListView>.Instance.m_CurSelectTrump;
            m_CurSelectTrumpVo = m_CurSelectTrump.sysMount;

            lab_name.text = MountMode.GetMountGradeName(m_CurSelectTrump.imageIndex)+m_CurSelectTrump.sysMount.name;
            lab_name.color = GoodsConst.ConvertColor(m_CurSelectTrump.sysMount.qlty);
            spr_HeadIcon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(m_CurSelectTrump.sysMount.head_pic[m_CurSelectTrump.imageIndex]);
            spr_HeadIcon.spriteName = m_CurSelectTrump.sysMount.head_pic[m_CurSelectTrump.imageIndex].ToString();
            spr_effectBg.atlas = spr_pzk.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            spr_pzk.spriteName = UIUtils.getItemFrameNameByColor(m_CurSelectTrump.sysMount.qlty);
            spr_effectBg.spriteName = UIUtils.getItemFrameNameByColor2(m_CurSelectTrump.sysMount.qlty);
            // The second item slot always shows fixed item 100243, the extra item that the
            // use-goods toggle requires.
            ic_Item2.setGoods(100243u);
            ic_Item2.updateGoodsSprite(true);

            // Order matters: UpdateStar sets m_Star, m_GoodsID and m_GoodsNeedNum, which
            // UpdateGoods reads next.
            UpdateStar();
            UpdateGoods();
        }

        /// <summary>
        /// Star records are keyed by mountId * 100 + star, so mount 5 at star 3 reads record 503
        /// and the next star reads 504. starCur is used without a null check, so a record is
        /// expected for every star including 0 and the top one.
        /// </summary>
        private void UpdateStar()
        {
            PMount pMount = Singleton<MountMode>.Instance.getPMount(m_CurSelectTrump.mountId);
            SysMountStar starCur = BaseDataMgr.instance.GetDataById<SysMountStar>(m_CurSelectTrump.mountId * 100 + m_CurSelectTrump.star);
            // At the top star this lookup can return null. Every use below checks it first.
            SysMountStar starNext = BaseDataMgr.instance.GetDataById<SysMountStar>(m_CurSelectTrump.mountId * 100 + m_CurSelectTrump.star + 1);

            m_Star = m_CurSelectTrump.star;

            // At the top star, the material id, needed count and rate text keep the values from
            // the previous call; UpdateGoods hides that block in this case.
            if (m_Star < MOUNT_STAR_MAX)
            {
                // goods holds the material id at index 0 and the needed count at index 1.
                m_GoodsID = (uint)starCur.goods[0];
                m_GoodsNeedNum = (uint)starCur.goods[1];
                ic_Item1.setGoods(m_GoodsID);
                ic_Item1.updateGoodsSprite(true);

                // pro is divided by 100 to get the shown percent, e.g. pro 2500 gives 25, shown as
                // "25%".
                float starAdd = starCur.pro / 100;
                starAdd = Singleton<CommonMode>.Instance.GetfloatMinValue(starAdd);
                string vipAdd = string.Empty;
                if (Singleton<MountMode>.Instance.ListAddRate != null)
                {
                    // The extra rate is looked up by mountId and stored times 100, so val 350
                    // shows as "+3.5%"; a missing entry or 0 shows nothing.
                    PCustomDataType.PKeyValue keyVal = Singleton<MountMode>.Instance.ListAddRate.Find(o => o.key == m_CurSelectTrump.mountId);
                    if (keyVal != null)
                    {
                        uint data = keyVal.val;
                        if (data != 0)
                        {
                            vipAdd = ColorUtils.GetColorText("[09C600]", "+" + ((float)data) / 100 + "%");
                        }
                    }
                }
                // The global buff bonus is worked out from the current star and the base rate, and
                // appended as its own text.
                float buffAdd = Singleton<GlobalBuffMode>.Instance.GetMountEvolveRateAdd(m_CurSelectTrump.star, starAdd);
                lab_value.text = LanguageManager.GetWord("MountEvolveView_100") + "[5b3818]" + starAdd + "%[-]" + Singleton<GlobalBuffMode>.Instance.ToAddString(buffAdd) + vipAdd;
            }

            // plus is a rate out of 10000; 1500 is shown as the current total bonus and the next
            // star's plus beside it.
            lab_cur.text = string.Format(LanguageManager.GetWord("MountEvolveView_300"), VoUtils.GetAttrPercent((uint)starCur.plus));
            if (starNext != null)
                lab_next.text = string.Format(LanguageManager.GetWord("MountEvolveView_400"), VoUtils.GetAttrPercent((uint)starNext.plus));
            else
                lab_next.text = string.Empty;
            // A PMount from MountMode means the mount is owned: its talents are used and evolving
            // is enabled. Otherwise the base attrs from MountData are shown and both buttons are
            // disabled.
            if (pMount != null && m_CurSelectTrumpVo != null)
            {
                for (int i = 0; i < 4; i++)
                {
                    float trumpBase = VoUtils.GetFactor(pMount.talent[i].key);
                    m_attrs[i].FindInChild<UILabel>("lab_name").text = string.Format("{0}:{1}", VoUtils.GetRoleAttr((int)pMount.talent[i].key), VoUtils.GetAttrValue(pMount.talent[i].key, 0, (uint)(pMount.talent[i].val * trumpBase)));
                    // Bonus = talent value x factor x plus / 10000, cut to a whole number, e.g.
                    // 200 x 1 x 1500 / 10000 = 30.
                    m_attrs[i].FindInChild<UILabel>("lab_cur").text = string.Format("+{0}", (uint)(pMount.talent[i].val * trumpBase * (starCur.plus / 10000f)));
                    if (starNext != null)
                    {
                        m_attrs[i].FindInChild<UILabel>("lab_next").text = string.Format("+{0}", (uint)(pMount.talent[i].val * trumpBase * (starNext.plus / 10000f)));
                    }
                    else
                    {
                        m_attrs[i].FindInChild<UILabel>("lab_next").text = string.Empty;
                    }
                }
                btn_replace.isEnabled = true;
                btn_auto.isEnabled = true;
                spr_HeadIcon.IsGray = false;
                spr_pzk.IsGray = false;
                spr_effectBg.spriteName = UIUtils.getItemFrameNameByColor2(m_CurSelectTrump.sysMount.qlty);
            }
            else
            {
                // attrs[i][0] is the attribute key and attrs[i][1] its base value, read the same
                // way as the talents above.
                for (int i = 0; i < 4; i++)
                {
                    float trumpBase = VoUtils.GetFactor(m_CurSelectTrump.attrs[i][0]);
                    m_attrs[i].FindInChild<UILabel>("lab_name").text = string.Format("{0}:{1}", VoUtils.GetRoleAttr((int)m_CurSelectTrump.attrs[i][0]), (int)(m_CurSelectTrump.attrs[i][1] * trumpBase));
                    m_attrs[i].FindInChild<UILabel>("lab_cur").text = string.Format("+{0}", (int)(m_CurSelectTrump.attrs[i][1] * trumpBase * (starCur.plus / 10000f)));
                    m_attrs[i].FindInChild<UILabel>("lab_next").text = starNext != null ? string.Format("+{0}", (int)(m_CurSelectTrump.attrs[i][1] * trumpBase * (starNext.plus / 10000f))) : string.Empty;
                }
                // Both buttons are disabled and the head is grayed, so an unowned mount cannot be
                // evolved here.
                btn_replace.isEnabled = false;
                btn_auto.isEnabled = false;
                spr_HeadIcon.IsGray = true;
                spr_pzk.IsGray = true;
                spr_effectBg.spriteName = "frame_item_W1";
            }

            // Stars below m_Star are lit. Slots 0 to 3 and 7 keep sprite star08 and only change
            // gray state; the rest swap star07 (lit) for star03 (unlit). At star 5, slots 0 to 4
            // are lit, slot 4 as star07, and slots 5, 6 and 8 to 11 show star03.
            for (int i = 0; i < MOUNT_STAR_MAX; i++)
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
        /// Must be called before data.star is overwritten, because the old star decides whether the
        /// gain or loss effect plays.
        /// </summary>
        private void ShowStarEffect(MountData data,byte newStar)
        {
            const int EVOLVE_STAR_ADD = 30062;
            const int EVOLVE_STAR_SUB = 30063;

            // A higher new star plays the gain effect; an equal or lower one plays the other
            // effect.
            int key = EVOLVE_STAR_ADD;
            if (newStar <= data.star)
            {
                key = EVOLVE_STAR_SUB;
            }
            // The effect sits on the higher of the old and new stars, at least 1, converted to a
            // 0-based slot: 3→4 uses slot 3, 3→2 uses slot 2, and 0→0 uses slot 0.
            int starIndex = Math.Max(1, (int)Math.Max(data.star, newStar));
            EffectMgr.Instance.CreateUIEffect(key.ToString(), m_stars[starIndex-1].transform.position);
        }

        /// <summary>
        /// Shows the bag count against the needed count for the material, and count/1 for item
        /// 100243.
        /// </summary>
        private void UpdateGoods()
        {
            // At the top star the "none" object replaces the whole info block, hiding counts and
            // buttons.
            if (m_CurSelectTrump.star >= MOUNT_STAR_MAX)
            {
                m_none.SetActive(true);
                m_infoobj.SetActive(false);
            }
            else
            {
                m_none.SetActive(false);
                m_infoobj.SetActive(true);
                int num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(m_GoodsID);
                lab_Item1Num.text = string.Format("{0}/{1}", num, m_GoodsNeedNum);
                num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100243u);
                lab_Item2Num.text = string.Format("{0}/1", num);
            }
        }

        /// <summary>
        /// Any auto loop is cancelled before the first draw, so the panel never reopens in auto
        /// mode.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            OnStopAuto();
            UpdateInfo();
        }

        /// <summary>
        /// Subscribes before the base open and unsubscribes in CloseView, so selection changes only
        /// reach an open panel.
        /// </summary>
        public override void OpenView()
        {
            Singleton<MountSingleListView>.Instance.OnSelectChange += OnSelectChange;
            base.OpenView();
        }

        public override void CloseView()
        {
            Singleton<MountSingleListView>.Instance.OnSelectChange -= OnSelectChange;
            base.CloseView();
        }

        /// <summary>
        /// Changing mounts stops auto mode, so the loop never carries on for a different mountId.
        /// </summary>
        public void OnSelectChange()
        {
            OnStopAuto();
            UpdateInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MountMode>.Instance.dataUpdatedWithParam += UpdatedDataWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MountMode>.Instance.dataUpdatedWithParam -= UpdatedDataWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Only bag updates matter here; the panel redraws just the item counts.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateGoods();
            }
        }

        public void UpdatedDataWithParam(object sender, int code, object param)
        {
            // Code 3 is an upgrade result, and param carries the resulting star as a byte. In auto
            // mode the next request is sent after the local star is updated, using the same
            // mountId.
            if (sender == Singleton<MountMode>.Instance && code == MountMode.UPDATE_STAR)
            {
                // The effect runs first because it compares against the old star, then the star is
                // stored and UpdateInfo refreshes m_Star and the material before the auto check.
                ShowStarEffect(m_CurSelectTrump, (byte)param);
                m_CurSelectTrump.star = (byte)param;
                UpdateInfo();
                if (isAutoClick)
                {
                    if (CheckGoods())
                    {
                        Singleton<MountControl>.Instance.MountEvolv(m_CurSelectTrump.mountId, tog_auto_buy.value, tog_use_goods.value);
                    }
                    else if(!tog_auto_buy.value || m_Star >= MOUNT_STAR_MAX)
                    {
                        // Stop when auto-buy is off or the top star is reached. With auto-buy on,
                        // a false CheckGoods has opened the auto-buy view, whose confirm or cancel
                        // callback decides whether the loop goes on.
                        OnStopAuto();
                    }
                }
                else
                {
                    OnStopAuto();
                }
            }
        }

        /// <summary>
        /// True while the auto loop runs; it switches btn_replace into a stop button and hides
        /// btn_auto.
        /// </summary>
        private bool isAutoClick = false;

        public void OnStopAuto()
        {
            isAutoClick = false;
            UpdateButton();
        }

        /// <summary>
        /// With auto-buy on, the flag is set even when materials are short, so the purchase confirm
        /// in CheckGoods can start the loop; its cancel callback clears the flag. With auto-buy off
        /// and too few materials, nothing is sent and the flag is not set here.
        /// </summary>
        public void OnEvloveAutoClick(GameObject o)
        {
            if (tog_auto_buy.value == true)
            {
                isAutoClick = true;
            }

            if (CheckGoods())
            {
                isAutoClick = true;
                Singleton<MountControl>.Instance.MountEvolv(m_CurSelectTrump.mountId, tog_auto_buy.value, tog_use_goods.value);
                UpdateButton();
            }
        }

        /// <summary>
        /// During auto mode btn_replace acts as the stop button; otherwise it sends one request and
        /// the result handler clears auto mode.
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
                {
                    isAutoClick = false;
                    Singleton<MountControl>.Instance.MountEvolv(m_CurSelectTrump.mountId,tog_auto_buy.value,tog_use_goods.value);
                }
                UpdateButton();
            }
        }

        /// <summary>
        /// Swaps the label between the MountEvolveView_500 and MountEvolveView_600 texts and moves
        /// btn_replace from x -100 to x 12 while btn_auto is hidden.
        /// </summary>
        private void UpdateButton()
        {
            if (isAutoClick)
            {
                btn_replace.label.text = LanguageManager.GetWord("MountEvolveView_500");
                btn_replace.transform.localPosition = new Vector3(12, -21, 0);
                btn_auto.SetActive(false);
            }
            else
            {
                btn_replace.label.text = LanguageManager.GetWord("MountEvolveView_600");
                btn_replace.transform.localPosition = new Vector3(-100, -21, 0);
                btn_auto.SetActive(true);
            }
        }

        /// <summary>
        /// Filled by UpdateStar from the current star record; read by UpdateGoods and CheckGoods.
        /// </summary>
        private uint m_GoodsID;
        private uint m_GoodsNeedNum;

        /// <summary>
        /// Returns true only when a request can be sent now. Checks run in order: top star, then
        /// material count, then item 100243 if the use-goods toggle is on.
        /// </summary>
        public bool CheckGoods()
        {
            if (m_Star >= MOUNT_STAR_MAX)
            {
                MessageManager.Show(LanguageManager.GetWord("MountEvolveView_700"));
                return false;
            }

            int num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(m_GoodsID);
            if (num < m_GoodsNeedNum)
            {
                // With auto-buy on, the purchase view's confirm sends the request itself and its
                // cancel ends auto mode; without auto-buy, a view opens for the missing material.
                if (tog_auto_buy.value)
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyView(m_GoodsID, "MOUNT_EVOLVE", true, () =>
                   {
                       Singleton<MountControl>.Instance.MountEvolv(m_CurSelectTrump.mountId, tog_auto_buy.value, tog_use_goods.value);
                       UpdateButton();
                   },
                   () =>
                   {
                       isAutoClick = false;
                       UpdateButton();
                   });
                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(m_GoodsID);
                }
                // Still false after opening the purchase view, so the caller doesn't send a second
                // request next to the one in the confirm callback.
                return false;
            }

            // At least one item 100243 is needed only when the use-goods toggle is on; the
            // material check above has already passed.
            if (tog_use_goods.value)
            {
                num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100243u);
                if (num < 1)
                {
                    MessageManager.Show(LanguageManager.GetWord("MountEvolveView_800"));
                    return false;
                }
            }

            return true;
        }
    }
}
