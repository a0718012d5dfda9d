/*
 * Shows the refine panel for one selected soul star item and sends refine and lock requests for
 * it. onSelect reads the item and refine config tables and fills the widgets: stars, current and
 * next base attribute, material count, gold cost and success rate. It also caches goods, isfull,
 * isEnough and materialId, which the click handlers read, so a selection must be rendered before
 * refining works. Events from SoulStarMode and GoodsMode, subscribed in OnRegiest and removed in
 * OnRemove, refresh the lock display, clear the in-flight flags or re-render the item. Auto refine
 * runs only while an outside caller invokes UpdateAutoRefine every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.Public.Message;
using com.game.vo;
using com.game.manager;
using com.game.module.test;
using com.game.module.Mall;
using com.game.module.SoulStar;
using com.game.data;
using PCustomDataType;
using com.game.utils;
using com.game.Public.Confirm;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Assets.Scripts.com.game.module.SoulStar
{
    /// <summary>
    /// Sub-view of the soul star window; updateView and onSelect are its entry points, and
    /// UpdateAutoRefine must be polled externally.
    /// </summary>
    public class SoulStarRefine : SimpleView, ISoulStarSubView
    {
        /// <summary>
        /// 灵石信息
        /// </summary>
        private UILabel soulName;
        /// <summary>
        /// Current base attribute line, scaled by refine level and carve color.
        /// </summary>
        private UILabel curBaseAttr;
        /// <summary>
        /// 下一等级的属性
        /// </summary>
        private UILabel nextBaseAttr;
        /// <summary>
        /// 附加属性
        /// </summary>
        private UILabel attachAttr;
        /// <summary>
        /// 材料数量
        /// </summary>
        private UILabel stoneNum;
        /// <summary>
        ///铜钱
        /// </summary>
        private UILabel money;
        /// <summary>
        /// 概率
        /// </summary>
        private UILabel rate;
        /// <summary>
        /// 星星
        /// </summary>
        private List<UISprite> stars;
        /// <summary>
        /// 锻造材料图标
        /// </summary>
        private UISprite icon;
        /// <summary>
        /// Lock button icon and text; both show the lock state of starSoul[0].
        /// </summary>
        private UISprite lockIcon;
        private UILabel lockLabel;
        /// <summary>
        /// Read at click or send time, not when it is toggled, so the latest value decides whether
        /// the shortfall is bought automatically.
        /// </summary>
        private UIToggle autoBuy;
        private Button btn;
        private Button btn_lock;
        private GameObject btn_hhhd;//洪荒之力
        private Button btn_Auto;    //自动锤炼按钮
        /// <summary>
        /// Item currently shown; null means nothing is selected, and every handler returns early on
        /// null.
        /// </summary>
        private PGoods goods;
        /// <summary>
        /// True when the bag holds at least the required material count; set in onSelect only while
        /// the item is not full.
        /// </summary>
        private bool isEnough;
        private uint materialId;
        private UIGrid starGrid;
        private GameObject bottom;
        private GameObject infoPanel;        
        /// <summary>
        /// True when the refine row for the current star count and level has zero gold cost, which
        /// this view treats as max level.
        /// </summary>
        private bool isfull;        
        private GameObject attachAttrbg;
        private UIGrid attachAttrGrid;

        //是否自动升级
        private bool b_IsAuto;
        //是否已经在发送协议
        private bool b_IsSend;
        //剩余时间
        private float f_AutoTime;


        /// <summary>
        /// Looks up widgets by hierarchy path, so renaming a child object breaks the lookup;
        /// exactly eight stars are collected because onSelect indexes stars 0 to 7.
        /// </summary>
        protected override void Init()
        {
            infoPanel = FindChild("infoPanel");
            bottom = FindChild("infoPanel/bottom");
            soulName = this.FindInChild<UILabel>("infoPanel/soulName");
            stoneNum = this.FindInChild<UILabel>("infoPanel/bottom/stoneNum");
            rate = this.FindInChild<UILabel>("infoPanel/bottom/rate");
            money = this.FindInChild<UILabel>("infoPanel/bottom/money");
            starGrid = this.FindInChild<UIGrid>("infoPanel/grid");
            stars = new List<UISprite>();
            for (int i = 1; i <= 8; i++)
            {
                stars.Add(this.FindInChild<UISprite>("infoPanel/grid/star" + i));
            }
            curBaseAttr = this.FindInChild<UILabel>("infoPanel/attrsPanel1/curBaseAttr");
            nextBaseAttr = this.FindInChild<UILabel>("infoPanel/attrsPanel1/nextBaseAttr");
            attachAttr = this.FindInChild<UILabel>("infoPanel/attrsPanel2/attachAttr");
            icon = this.FindInChild<UISprite>("infoPanel/bottom/icon1");
            autoBuy = this.FindInChild<UIToggle>("infoPanel/bottom/autoBuy");
            btn = this.FindInChild<Button>("btn_cuiLian");
            btn_hhhd=FindChild("btn_cuiLian/hhhd");
            btn.onClick = onClickRefine;
            btn_Auto = this.FindInChild<Button>("btn_autocuiLian");
            btn_Auto.onClick = OnClickAutoRefine;
            btn_lock = this.FindInChild<Button>("infoPanel/btn_lock");
            btn_lock.onClick = onLockClick;
            lockIcon = this.FindInChild<UISprite>("infoPanel/btn_lock/lock");
            lockLabel = this.FindInChild<UILabel>("infoPanel/btn_lock/label");
            this.FindInChild<Button>("rules").onClick = OpenDescView;
            attachAttrbg = FindChild("infoPanel/attrsPanel2/attachAttr/Grid/bg");
            attachAttrGrid = this.FindInChild<UIGrid>("infoPanel/attrsPanel2/attachAttr/Grid");
        }

        private void OpenDescView(GameObject go)
        {
            // Shows the rules window with a localized text entry.
            global::com.game.Public.Rules.RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 368, null);
        }

        /// <summary>
        /// Paired with OnRemove; a missing unsubscribe would leave handlers firing on a hidden
        /// view.
        /// </summary>
        protected override void OnRegiest()
        {
            Singleton<SoulStarMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated += UpdateItemHander;
        }


        protected override void OnRemove()
        {
            Singleton<SoulStarMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated -= UpdateItemHander;
        }

        /// <summary>
        /// Re-renders the current item when the bag changes, so the material count and isEnough
        /// stay current after a purchase or a refine.
        /// </summary>
        private void UpdateItemHander(object sender, int code)
        {
            if (goods != null && sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                onSelect(goods);
            }
        }


        
        /// <summary>
        /// Auto refine is always off when the view opens, so a loop left running before it was
        /// hidden does not restart.
        /// </summary>
        public override void Show()
        {
            b_IsAuto = false;
            base.Show();
        }

        

        /// <summary>
        /// Code 5 carries an updated PGoods and refreshes only the lock widgets if it matches the
        /// shown item; code 3 clears the in-flight flag so the auto loop can send again; code 7
        /// clears that flag and also stops auto refine.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object data)
        {
            if (goods == null)
            {
                return;
            }
          

            switch (code)
            {
                case 5:
                    PGoods p = (PGoods)data;
                    if (p.id == goods.id)
                    {
                        goods = p;
                        // Only the first starSoul entry is consulted for the lock state.
                        if (goods.starSoul[0].isLocked)
                        {
                            lockIcon.spriteName = "frame_menu_Lock";
                            lockIcon.SetDimensions(20, 22);
                            lockLabel.text = LanguageManager.GetWord("SoulStarRefine_700");
                        }
                        else
                        {
                            lockIcon.spriteName = "frame_menu_Lock1";
                            lockIcon.SetDimensions(26, 24);
                            lockLabel.text = LanguageManager.GetWord("SoulStarRefine_800");
                        }
                    }
                    break;
                case 3:
                    b_IsSend = false;
                    break;
                case 7:
                    b_IsSend = false;
                    b_IsAuto = false;
                    break;
                 
                default:
                    break;
            }
        }

        private void onLockClick(GameObject go)
        {
            if (goods == null)
            {
                return;
            }

            // Requests the opposite of the current lock state; the display changes only when the
            // code 5 event returns the updated item.
            bool lockit = !goods.starSoul[0].isLocked;
            Singleton<SoulStarControl>.Instance.requestLock(goods.id, lockit);
        }


        /// <summary>
        /// Only flips the flag; UpdateAutoRefine does the sending and updates the button labels on
        /// its next call.
        /// </summary>
        public void OnClickAutoRefine(GameObject o)
        {
            b_IsAuto = !b_IsAuto;
        }

        /// <summary>
        /// 定时更新自动强化
        /// </summary>
        public void UpdateAutoRefine()
        {
            if (b_IsAuto)
            {
                // Countdown between sends; f_AutoTime starts at 0, so the first tick sends at
                // once, and later ticks come about every 0.2 s, roughly every 12 frames at 60 fps.
                f_AutoTime -= Time.deltaTime;
                if (f_AutoTime > 0)
                { 
                    return;
                }

                //每0.2秒发送一次
                f_AutoTime = 0.2f;

                // A new request goes out only after a server event has cleared b_IsSend, so at
                // most one refine is in flight.
                if (!b_IsSend)
                {
                    Debug.Log("Send");
                    // Auto is cleared before the checks, so any early return (full item, no
                    // selection, missing material) stops the loop; only the paths that actually
                    // send set it back to true.
                    b_IsAuto = false;
                    b_IsSend = false;
                    if (isfull)
                    {
                        MessageManager.ShowError(LanguageManager.GetWord("SoulStarRefine_300"));
                        return;
                    }

                    if (goods == null)
                    {
                        return;
                    }
                    bool isAuto = autoBuy.value;
                    if (isAuto && !isEnough)
                    {
                        // The loop stays stopped while the purchase dialog is open and resumes
                        // only through this callback after a purchase.
                        Singleton<MallMode>.Instance.ShowAutoBuyView(materialId, "soul_star_refine" + materialId, true, () =>
                        {
                            b_IsAuto = true;
                            b_IsSend = true;
                            Singleton<SoulStarControl>.Instance.requestRefine(goods.id, isAuto);
                        }, null);
                    }
                    else
                    {
                        // Unlike the manual button, auto mode reports the shortage instead of
                        // opening the get-item guide.
                        if (!isEnough)
                        {
                            MessageManager.ShowError(LanguageManager.GetWord("SoulStarRefine_400"));
                            return;
                        }
                        b_IsAuto = true;
                        b_IsSend = true;
                        Singleton<SoulStarControl>.Instance.requestRefine(goods.id, isAuto);
                    }
                }
            }
            else
            {
                b_IsSend = false;
            }

            // Runs on every call, even during the countdown, so the button labels follow b_IsAuto
            // changes made by clicks or events.
            UpdateAutoRefineState();
        }

        /// <summary>
        /// 控制自动强化标签
        /// </summary>
        public void UpdateAutoRefineState()
        {
            //是否自动升级
            if (b_IsAuto)
            {
                btn_Auto.label.text = LanguageManager.GetWord("SoulStarRefine_500");
                btn.SetActive(false);
            }
            else
            {
                btn.SetActive(true);
                btn_Auto.label.text = LanguageManager.GetWord("SoulStarRefine_600");
            }
        }



        /// <summary>
        /// Single manual refine: blocked when full; with auto-buy on and material short, it buys
        /// first and refines in the purchase callback; short without auto-buy, it opens the guide
        /// for the material; otherwise it sends directly.
        /// </summary>
        private void onClickRefine(GameObject go)
        {
            if (isfull)
            {
                MessageManager.ShowError(LanguageManager.GetWord("SoulStarRefine_300"));
                return;
            }

            if (goods == null)
            {
                return;
            }
            bool isAuto = autoBuy.value;
            if (isAuto && !isEnough)
            {
                Singleton<MallMode>.Instance.ShowAutoBuyView(materialId, "soul_star_refine" + materialId, true, () =>
                {
                    Singleton<SoulStarControl>.Instance.requestRefine(goods.id, isAuto);
                }, null);
            }
            else if (!isEnough)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(materialId);
            }
            else
            {
                Singleton<SoulStarControl>.Instance.requestRefine(goods.id, isAuto);
            }
        }

        /// <summary>
        /// A null argument clears the selection and hides the info panel, which disables the refine
        /// and lock handlers.
        /// </summary>
        public void updateView(object data = null)
        {
            if (data == null)
            {
                goods = null;
                infoPanel.SetActive(false);
            }
            else
            {
                onSelect((PGoods)data);
            }
            
        }

        /// <summary>
        /// Renders one item and caches the state the click handlers rely on; the item config value
        /// is used both as the star count and as the key for the refine table lookup.
        /// </summary>
        public void onSelect(PGoods goods)
        {
            infoPanel.SetActive(true);
            this.goods = goods;
            SysItemVo starSoulVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
            int level = goods.starSoul[0].smeltLvl;

            soulName.text = Singleton<SoulStarMode>.Instance.GetSoulName(goods);
            for (int i = 0; i < 8; i++)
            {
                // For example, a config value of "3" shows stars 0 to 2 and hides the other five;
                // Reposition then closes the gaps.
                NGUITools.SetActive(stars[i], i < int.Parse(starSoulVo.value));
            }
            starGrid.Reposition();
            // attrs[0] is the attribute id passed to GetRoleAttr, and attrs[1] is the per-level
            // amount.
            int[] attrs = StringUtils.GetArrayStringToInt(starSoulVo.attr);
            // For example, amount 10, level 3 and carve rate 1.5 give 45 after rounding.
            curBaseAttr.text = string.Format("{0}：   +{1}", VoUtils.GetRoleAttr(attrs[0]), Mathf.RoundToInt(attrs[1] * level * Singleton<SoulStarMode>.Instance.getCarveRate(goods.starSoul[0].carveColor)));
            int nextBaseAttrNum = 0;
            SysStarSoulRefineVo refineVo = Singleton<SoulStarMode>.Instance.getRefineVo(int.Parse(starSoulVo.value), level);
            isfull = refineVo.gold == 0;
            if (!isfull)
            {
                // Next value shown as amount plus amount times level; for example, amount 10 at
                // level 3 gives +40.
                nextBaseAttrNum = attrs[1] + attrs[1] * level;
                nextBaseAttr.text = "+" + nextBaseAttrNum;

                // goods_re[0] is the material item id and goods_re[1] the required count.
                SysItemVo material = BaseDataMgr.instance.GetDataById<SysItemVo>(refineVo.goods_re[0]);
                string spriteName = material.icon.ToString();
                icon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId((uint)material.icon);
                icon.spriteName = spriteName;
                icon.SetDimensions(35, 35);
                materialId = refineVo.goods_re[0];
                count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(materialId);
                need = refineVo.goods_re[1];
                isEnough = count >= need;
                //显示洪荒之力，现有铜钱不少于消耗铜钱，并且有10个以上灵魂石
                btn_hhhd.SetActive( MeVo.instance.gold >= refineVo.gold && count >=10);

                if (isEnough)
                {
                    stoneNum.text = string.Format("[279800]{0}[-][4e321e]/{1}[-]", count, need);
                }
                else
                {
                    stoneNum.text = string.Format("[ff0000]{0}[-][4e321e]/{1}[-]", count, need);
                }

                money.text = refineVo.gold.ToString();
                // proAdd is divided by 100 for display; a stored 250 appears as a green "+2.5%"
                // after the base rate, and nothing is appended when it is 0.
                float proAdd = (float)goods.starSoul[0].proAdd / 100;
                string desc = string.Format("[ba926e]{0}[-]", string.Format(LanguageManager.GetWord("SoulStarRefine_200"), refineVo.pro / 100)); 
                if (proAdd != 0)
                {
                    desc += string.Format("[09C600]{0}[-]", "+" + proAdd + "%");
                }
                rate.text = desc;
                bottom.SetActive(true);
            }
            else
            {
                nextBaseAttr.text = LanguageManager.GetWord("SoulStarRefine_100");
                bottom.SetActive(false);
                btn_hhhd.SetActive(false);
            }

            attachAttr.text = Singleton<SoulStarMode>.Instance.getSmeltPropDesc(goods, "[ffffff]", "[7c7c7c]", -1, 0);
            // Ensures the grid has five background rows, cloning attachAttrbg for any missing one
            // and reactivating those that already exist.
            for (int i = 0; i < 5; i++)
            {
                if (attachAttrGrid.transform.childCount <= i)
                {
                    NGUITools.AddChild(attachAttrGrid.gameObject, attachAttrbg);
                }else
                {
                    attachAttrGrid.transform.GetChild(i).gameObject.SetActive(true);
                }
            } 
            attachAttrGrid.Reposition();
            // Same lock rendering as the code 5 event handler, so both places must change
            // together.
            if (goods.starSoul[0].isLocked)
            {
                lockIcon.spriteName = "frame_menu_Lock";
                lockIcon.SetDimensions(20, 22);
                lockLabel.text = LanguageManager.GetWord("SoulStarRefine_700");
            }
            else
            {
                lockIcon.spriteName = "frame_menu_Lock1";
                lockIcon.SetDimensions(26, 24);
                lockLabel.text = LanguageManager.GetWord("SoulStarRefine_800");
            }
        }

        /// <summary>
        /// Bag count and required count of the refine material, both written in onSelect.
        /// </summary>
        public int count;
        public uint need;
    }
}
