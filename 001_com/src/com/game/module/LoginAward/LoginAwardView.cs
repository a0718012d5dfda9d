/*
 * Drives a monthly sign-in reward panel. Init wires up the recharge prompt and initView caches the
 * scroll view and grid, then hides the template cell. Each open asks LoginAwardMode for sign info.
 * Its UPDATE_SIGN event rebuilds the 28 reward cells from the sign table and marks them by the
 * claimed-day count (times) and the status code (currentState). Clicking a glowing cell requests
 * the reward, and the UPDATE_GETSIGNREAWARD event shows what was received. Helpers for a pet
 * model, a bottom quality strip and scroll positioning share trumpModelVo, sysPetItem and
 * petDisplay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.Public.UICommon;
using Com.Game.Module.Manager;
using com.game.vo;
using com.game.utils;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using Proto;
using PCustomDataType;
using com.game.module.effect;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.module.fight.vo;
using Com.Game.Module.Trump;
using Com.Game.Module.Tips;

namespace com.game.module.LoginAward
{
    /// <summary>
    /// Kept alive between openings (isDestroy is false), so the cloned cells in
    /// signItemContainerList survive and are reused on later openings.
    /// </summary>
    public class LoginAwardView : BaseView<LoginAwardView>
    {
        //默认月份天数
        public const byte signAwardDayMax = 28;

        //月份Label
        private UILabel currentMonthLabel;
        //petName
        private UILabel petName;
        //scrollView
        private UIScrollView scrollView;
        //滚动grid
        private UIGrid signItemGrid;
        //签到model
        private GameObject signItem;
        //出边框
        private UISprite spriteOutGlow;

        //滑动进度
        private UISlider slider;
        //滑动条进度Label
        private UILabel txtSlider;

        /// <summary>
        /// Holds one cloned cell per day, in grid order. Each cell's GameObject name is its
        /// zero-based index, which the click and VIP lookups parse back into a number.
        /// </summary>
        private List<ItemContainer> signItemContainerList;

        //累计签到天数
        private byte times;
        //签到状态
        public int currentState;
        //追加签点击Item
        private ItemContainer currentSignItem;

        //怪物模型
        private SpinWithMouse modelSpin;
        //怪物配置数据
        private SysItemVo sysPetItem;
        //灵兽模型
        private TrumpVo trumpModelVo;
        //灵兽模型3d
        private PetDisplay petDisplay;

        /// <summary>
        /// Recharge prompt shown when the day's double reward is clicked without payment. Both of
        /// its buttons hide it again.
        /// </summary>
        public GameObject m_chongzhitip;
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }
        protected override void Init()
        {
            m_chongzhitip = FindChild("chongzhitip");
            m_chongzhitip.SetActive(false);
            m_chongzhitip.FindInChild<Button>("btn_close").onClick = (go) =>
            {
                m_chongzhitip.SetActive(false);
            };
            m_chongzhitip.FindInChild<Button>("btn_queding").onClick = (go) =>
            {
                m_chongzhitip.SetActive(false);
                //关闭体验界面,体验界面入口进来会有会有体验界面遮罩,导致点击充值按钮无响应
                Singleton<ExperienceView>.Instance.CloseView();
                //充值
                Singleton<Mall.MallMainView>.Instance.OpenView(Mall.MallMainView.OpenType.onlyPay);
            };
            // Must run after the prompt is wired: it creates signItemContainerList, which every
            // later update indexes into.
            initView();
        }

        private void initData()
        {
            // The row keyed by signInfo.times supplies the month number in its time field.
            SysSignVo currentMonthTys = BaseDataMgr.instance.GetDataById<SysSignVo>((uint)Singleton<LoginAwardMode>.Instance.signInfo.times);
            // Picks the 7th row of that month's 28-row block. For example, time 2 gives (2-1)*28+7
            // = row 35. The first goods id in that row is taken as the pet item.
            uint currentMonthDay = (uint)((currentMonthTys.time - 1) * signAwardDayMax + 7);

            SysSignVo signVo = BaseDataMgr.instance.GetDataById<SysSignVo>(currentMonthDay);

            uint petId = (uint)StringUtils.GetStringToInt(signVo.goods)[0];
            // The first number in the pet item's other field becomes the grade passed to
            // CreateTrumpVo.
            uint petGrade = (uint)StringUtils.GetStringToInt(BaseDataMgr.instance.GetDataById<SysItemVo>(petId).other)[0];
            trumpModelVo = TrumpLogic.CreateTrumpVo(petGrade, 1, 0, 0);
            sysPetItem = BaseDataMgr.instance.GetDataById<SysItemVo>(petId);
        }

        private void initView()
        {
            //scrollview
            scrollView = this.FindInChild<UIScrollView>("content");
            //面板grid
            signItemGrid = this.FindInChild<UIGrid>("content/grid");
            //面板item
            signItemContainerList = new List<ItemContainer>();
            // The scene's item_0 only serves as the template for cloning. It gets an ItemContainer
            // and is then hidden, so it never shows as a day cell.
            signItem = FindChild("content/grid/item_0");
            var container = signItem.AddComponent<ItemContainer>();
            signItem.SetActive(false);
        }

        /// <summary>
        /// 初始化底部品质展示
        /// </summary>
        private void initBottomGrid()
        {
            UISprite icon;
            UISprite iconFrame;
            UILabel txt;
            PTrump tempTrump;
            int propX;

            // Slots 1 to 4 all show the same pet icon, and only the frame colour and caption vary
            // by slot. The first caption also gets the pet's name.
            for (int i = 1; i <= 4; i++)
            {
                icon = this.FindInChild<UISprite>("bottom/Grid/" + i + "/icon");
                iconFrame = this.FindInChild<UISprite>("bottom/Grid/" + i + "/pzk");
                txt = this.FindInChild<UILabel>("bottom/Grid/" + i + "/txt");


                icon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId((uint)sysPetItem.icon);
                icon.spriteName = sysPetItem.icon.ToString();
                iconFrame.spriteName = UIUtils.getItemFrameNameByColor(i);
                if (i == 1)
                {
                    txt.text = LanguageManager.GetWord("SingView.bottom1", trumpModelVo.Name);
                }
                else
                {
                    txt.text = LanguageManager.GetWord("SingView.bottom" + i);
                }

                // Works on a shallow copy so each slot's tip can carry its own level without
                // touching trumpModelVo.pTrump.
                tempTrump = trumpModelVo.pTrump.ShallowCopy();
                //1阶 星级为1  2阶 星级为20 3阶 星级为30 4阶为40
                if (i != 1)
                {
                    // Slot 1 uses 1, and the other slots use ten times the slot number: 20, 30 and
                    // 40. The slot number itself goes in as the second value.
                    propX = 10 * i;
                }
                else
                {
                    propX = i;
                }
                TrumpMode.SetPTrumpInfo(tempTrump, (byte)propX, (byte)i);
                //按钮提示
                Singleton<TipsManager>.Instance.regisetTipsByTrump(tempTrump,
                        this.FindInChild<Button>("bottom/Grid/" + i), Com.Game.Module.Tips.PopupRule.A_AutoRule);
            }


        }

        protected override void HandleAfterOpenView()
        {
            // Data arrives asynchronously through updateSignHandler, so the panel only fills once
            // the model raises UPDATE_SIGN.
            Singleton<LoginAwardMode>.Instance.ApplySignInfo();
        }

        protected override void HandleBeforeCloseView()
        {
            destoryMode();
        }

        /// <summary>
        /// 设置tips
        /// </summary>
        private void setTips()
        {
            // Status 3 pops the goods tip at the cell for day times. Statuses 1 and 2 instead
            // clear onPress on the glowing cell (times-1 or times) that setPayGetItem or
            // setCurrentNextItem prepared.
            if (currentState == 3)
            {
                SysSignVo signVo = BaseDataMgr.instance.GetDataById<SysSignVo>((uint)Singleton<LoginAwardMode>.Instance.signInfo.times);
                string[] val = StringUtils.GetValueListFromString(signVo.goods, ',');
                uint goodsId = uint.Parse(val[0]);
                Singleton<TipsManager>.Instance.openTipsByGoodsId(goodsId, signItemContainerList[times - 1], Com.Game.Module.Tips.PopupRule.A_AutoRule, null);
            }

            else if (currentState == 1)
            {
                signItemContainerList[times - 1].onPress = null;
            }
            else if (currentState == 2)
            {
                signItemContainerList[times].onPress = null;
            }
        }

        private void setBottomGrid()
        {
            //bottom tag
            byte signDay = Singleton<LoginAwardMode>.Instance.SignDay;
            bool tags = false;

            for (int i = 1; i <= 4; i++)
            {
                // A slot counts as reached once SignDay hits its 7-day threshold. For example,
                // SignDay 15 marks slots 1 and 2 (7 and 14 days) but not 3 or 4. Reached slots are
                // greyed and show their "get" mark.
                tags = signDay >= i * 7;

                UISprite icon = this.FindInChild<UISprite>("bottom/Grid/" + i + "/icon");
                UISprite tag = this.FindInChild<UISprite>("bottom/Grid/" + i + "/get");

                icon.IsGray = tags;
                tag.SetActive(tags);
            }
        }



        private void setCurrentMonthDay()
        {
        }

        /// <summary>
        /// 设置每个签到条目的信息
        /// 除了状态特殊设定以外,其余在此设置
        /// </summary>
        private void setEverySignItemInfo()
        {
            // Clones are created only on the first update. Later updates reuse the same 28 cells.
            if (signItemContainerList.Count <= 0)
            {
                GameObject addSignItem;
                for (int i = 0; i < signAwardDayMax; i++)
                {
                    addSignItem = NGUITools.AddChild(signItemGrid.gameObject, signItem.gameObject);
                    ItemContainer addSignContainerItem = NGUITools.AddMissingComponent<ItemContainer>(addSignItem);
                    signItemContainerList.Add(addSignContainerItem);
                    addSignContainerItem.SetNumStroke(UILabel.Effect.Outline, Color.black);
                }
            }

            byte currentMonthDay = (byte)BaseDataMgr.instance.GetDataById<SysSignVo>((uint)Singleton<LoginAwardMode>.Instance.signInfo.times).time;

            for (int i = 0; i < signItemContainerList.Count; i++)
            {
                ItemContainer signItemContainer = signItemContainerList[i];
                signItemContainer.SetActive(true);
                signItemContainer.name = string.Format("{0:D2}", i );
                // Row id is day number plus the month's block offset. For example, month 2 and i=0
                // give 1 + 1*28 = row 29. Cells without a row are hidden, so months with fewer
                // configured days show fewer cells.
                SysSignVo signVo = BaseDataMgr.instance.GetDataById<SysSignVo>((uint)(i+1) + (currentMonthDay - 1u) * signAwardDayMax);
                if (signVo != null)
                {
                    setEveryItemInfo(signItemContainer, signVo);
                }
                else
                {
                    signItemContainer.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 设置每个Item的信息
        /// 包括Icon,数量,vip标识等
        /// </summary>
        /// <param name="signItemContainer"></param>
        /// <param name="signVo"></param>
        private void setEveryItemInfo(ItemContainer signItemContainer, SysSignVo signVo)
        {
            // The goods string is split on commas. The first value is the goods id and the second
            // is the count.
            string goods = StringUtils.GetValueString(signVo.goods);
            string[] val = StringUtils.GetValueListFromString(goods, ',');
            uint goodsId = uint.Parse(val[0]);
            int count = int.Parse(val[1]);

            signItemContainer.initContainer();
            signItemContainer.setGoods(goodsId);
            signItemContainer.setItemCount((uint)count);
            signItemContainer.updateGoodsSprite(true);

            setEveryItemTag(signItemContainer, signVo, count);

            // Every cell gets the click handler, but OnClickSignItme only acts on cells whose
            // outGlow is active.
            signItemContainer.onClick = OnClickSignItme;

            UISprite spriteOutGlow = signItemContainer.gameObject.FindInChild<UISprite>("outGlow");
            UISprite tag = signItemContainer.gameObject.FindInChild<UISprite>("getTag");
            UISprite maskTag = signItemContainer.gameObject.FindInChild<UISprite>("maskTag");

            // Resets all state markers to hidden. The state setters called afterwards in
            // updateSignHandler then switch on only what applies.
            spriteOutGlow.SetActive(false);
            maskTag.SetActive(false);
            tag.SetActive(false);
        }

        private void setEveryItemTag(ItemContainer itemContainer, SysSignVo signVo , int count)
        { 
            Transform tagTrans = itemContainer.gameObject.FindInChild<Transform>("vipTag");
            UILabel tagLbl = itemContainer.gameObject.FindInChild<UILabel>("vipTag/vipNum");
            tagTrans.gameObject.SetActive(false);
            tagLbl.text = string.Empty;      
        }

        private void setItemDoubleTag(ItemContainer itemContainer)
        {
            Transform tagTrans = itemContainer.gameObject.FindInChild<Transform>("vipTag");
            UILabel tagLbl = itemContainer.gameObject.FindInChild<UILabel>("vipTag/vipNum");
            UISprite tagSprite = itemContainer.gameObject.FindInChild<UISprite>("vipTag/background");
            // Replaces the VIP tag's background sprite to flag that this day's reward can be
            // claimed once more. The label stays empty.
            tagSprite.spriteName = "zailingyici";
            tagTrans.gameObject.SetActive(true);
            tagLbl.text = string.Empty;
        }

        private void OnClickSignItme(GameObject go)
        {
            ItemContainer openItem = go.GetComponent<ItemContainer>();
            uint goodsId = openItem.GoodsId;
            // The name is the zero-padded index set in setEverySignItemInfo, such as "05" giving
            // index 5, which is day 6.
            int index = int.Parse(openItem.name);
            GameObject openGameObject = openItem.gameObject;

            UISprite spriteOutGlow = openGameObject.FindInChild<UISprite>("outGlow");

            int vipValue = GetVipValue(openItem);

            // With status 1, clicking today's cell while isPay is 0 only opens the recharge
            // prompt, and no reward request is sent.
            if (times == index + 1 && currentState == 1 && Singleton<LoginAwardMode>.Instance.isPay == 0)//当天可领取 且 为当天  不为月奖
            {
                m_chongzhitip.SetActive(true);
                return;
            }

            // Only a glowing cell is claimable. The clicked cell is remembered so the
            // UPDATE_GETSIGNREAWARD branch knows which goods and count to display.
            if (spriteOutGlow.gameObject.activeSelf)
            {
                getOnClick();

                currentSignItem = openItem;
            }
        }

        private int GetVipValue(ItemContainer item)
        {
            // Looks up row name+1 within the current month's block of rows, as setEverySignItemInfo does.
            byte currentMonthDay = (byte)BaseDataMgr.instance.GetDataById<SysSignVo>((uint)Singleton<LoginAwardMode>.Instance.signInfo.times).time;
            SysSignVo signVo = BaseDataMgr.instance.GetDataById<SysSignVo>((uint.Parse(item.name)) + 1 + (currentMonthDay - 1u) * signAwardDayMax);
            return signVo.vip;
        }

        private void getOnClick()
        {
            Singleton<LoginAwardMode>.Instance.ApplyGetSignAward();
        }

        //设置过期的签到领取条目
        private void setOverDueItem()
        {
            // Marks days 1 to times as claimed: glow off, claimed tag and mask on. Setters called
            // after this one may switch a glow back on.
            for (int i = 0; i < times; i++)
            {
                ItemContainer itemContainer = signItemContainerList[i];
                bool state = false;
                setTagState(itemContainer, state);
            }

            if (currentState == 3)
            {
                ItemContainer itemContainer = signItemContainerList[times - 1];
                bool state = false;
                setTagState(itemContainer, state);
            }

        }

        /// <summary>
        /// 设置当前领取奖励条目
        /// </summary>
        private void setCurrentNextItem()
        {
            // Status 2 makes the cell after the last claimed day claimable. Because times is a
            // count, signItemContainerList[times] is that next day.
            if (currentState == 2)
            {
                ItemContainer itemContainer = signItemContainerList[times];
                bool state = true;
                setTagState(itemContainer, state);
            }
        }

        /// <summary>
        /// 设置可抽奖条目
        /// </summary>
        private void setPayGetItem()
        {
            // Status 1 re-opens the last claimed day (index times-1) with a glow and the "again"
            // tag.
            if (currentState == 1)
            {
                ItemContainer itemContainer = signItemContainerList[times - 1];
                bool state = true;
                setTagState(itemContainer, state);
                setItemDoubleTag(itemContainer);
            }
        }

        /// <summary>
        /// 设置可领取条目状态
        /// </summary>
        /// <param name="addTips">是否自动添加物品tips</param>
        private void setTagState(ItemContainer signItemContainer, bool state, bool addTips = true)
        {
            GameObject go = signItemContainer.gameObject;
            UISprite spriteOutGlow = go.FindInChild<UISprite>("outGlow");
            UISprite tag = go.FindInChild<UISprite>("getTag");
            UISprite maskTag = go.FindInChild<UISprite>("maskTag");

            // state true means claimable: glow shown, claimed tag and mask hidden. false is the
            // reverse.
            NGUITools.SetActive(spriteOutGlow, state);
            NGUITools.SetActive(tag, !state);
            NGUITools.SetActive(maskTag, !state);
            
            // The holder child is added before the asset loads, so childCount becomes nonzero at
            // once. Repeated calls on the same cell never queue a second effect load.
            if (spriteOutGlow && spriteOutGlow.transform.childCount == 0)
            {
                GameObject effObj = NGUITools.AddChild(spriteOutGlow.gameObject);

                string url = UrlUtils.GetUIEffectUrl("30039");
                AssetManager.Instance.LoadAsset<GameObject>(url, (obj1) =>
                {
                    // The load completes later, so the effect is instantiated only if the panel is
                    // still open.
                    if (IsOpened && obj1 != null)
                    {
                        GameObject outGlowEffect = GameObject.Instantiate(obj1);

                        CommonEffectControler.DoGameObject(outGlowEffect, url);
                        outGlowEffect.SetActive(false);
                        Vector3 nextSacle = outGlowEffect.transform.localScale;
                        outGlowEffect.transform.parent = effObj.transform;
                        outGlowEffect.transform.localPosition = Vector3.zero;
                        // The prefab's own scale is read into nextSacle but overwritten with a
                        // fixed 0.75 scale.
                        outGlowEffect.transform.localScale = new Vector3(0.75f, 0.75f, 1);
                        outGlowEffect.transform.localEulerAngles = Vector3.zero;
                        outGlowEffect.SetActive(true);
                    }
                });
            }
        }

        #region 拷贝动态加在背景贴图
        public override void RegisterUpdateHandler()
        {
            // Subscribes to model updates; CancelUpdateHandler removes the same delegate.
            Singleton<LoginAwardMode>.Instance.dataUpdated += updateSignHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LoginAwardMode>.Instance.dataUpdated -= updateSignHandler;
        }

        private void updateSignHandler(object sender, int code)
        {
            if (code == Singleton<LoginAwardMode>.Instance.UPDATE_SIGN)
            {
                // Order matters here. Cells are rebuilt and reset first, and times and
                // currentState are then set before the setters that index by them run. Reposition
                // and ResetPosition come last so the grid layout reflects the final set of active
                // cells.
                GiftSignInfoMsg_29_3 info = Singleton<LoginAwardMode>.Instance.signInfo;
                setCurrentMonthDay();
                setEverySignItemInfo();
                times = Singleton<LoginAwardMode>.Instance.SignDay;

                currentState = info.status;
                setOverDueItem();
                setCurrentNextItem();
                setPayGetItem();

                setTips();

                signItemGrid.Reposition();
                scrollView.ResetPosition();
            }
            else if (code == Singleton<LoginAwardMode>.Instance.UPDATE_GETSIGNREAWARD)
            {
                if (currentSignItem != null)
                {
                    int vipValue = GetVipValue(currentSignItem);
                    uint count = currentSignItem.itemCount();
                    uint goodsId = currentSignItem.GoodsId;

                    // Doubling needs three things: the row's VIP requirement is positive, the
                    // player's VIP level meets it, and the status is 2. For example, count 5 with
                    // requirement 3 and player VIP 4 gives 10.
                    if (vipValue > 0 && MeVo.instance.vip >= vipValue && currentState == 2)
                    {
                        count *= 2;
                    }

                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(goodsId, count, 0, 0);
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(3);
                }

                // Re-applies the state-specific tip or onPress change after a claim.
                setTips();
            }
        }

        private void SetScrollViewPos()
        {
            // Counts grid rows up to the next day to sign. For example, SignDay 21 with 7 per line
            // gives ceil(22/7) = 4 rows.
            int dayRow = Mathf.CeilToInt((Singleton<LoginAwardMode>.Instance.SignDay + 1) / (signItemGrid.maxPerLine * 1f));

            if (dayRow > 3)
            {
                // Beyond 3 rows, the view shifts by (rows-2) cell heights, so 4 rows shift 2
                // cells. The transform moves up and the clip offset moves down by the same amount,
                // which keeps the content and its clipping area aligned.
                int offset = (int)((dayRow - 3 + 1) * signItemGrid.cellHeight);
                Vector2 off = scrollView.panel.clipOffset;
                Vector3 po = scrollView.transform.localPosition;
                po.y += offset;
                off.y -= offset;
                scrollView.panel.clipOffset = off;
                scrollView.transform.localPosition = po;
            }
        }

        public override void Clear()
        {
            // Frees the pet display before the base teardown.
            destoryMode();
            base.Clear();
        }

        private void destoryMode()
        {
            // Dispose is followed by clearing the field, so loadTrumpModel and
            // onTrumpModelLoadBack can treat null as "no model loaded".
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
        }

        //模型部分相关
        private void loadTrumpModel()
        {
            // Any previous display is freed first, so only one pet model exists at a time.
            destoryMode();
            trumpModelVo.ModelLoadCallBack += onTrumpModelLoadBack;//加载模型成功后调用
            PetDisplay.CreatePet(trumpModelVo);
        }


        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            // A model that finishes loading after the panel closed is disposed right away instead
            // of being kept.
            if (!IsOpened)//如果关闭界面
            {
                go.Dispose();
                return;
            }
            trumpModelVo.ModelLoadCallBack -= onTrumpModelLoadBack;
            // Keeps only the first display delivered. Later callbacks leave petDisplay unchanged.
            if (petDisplay == null)
            {
                petDisplay = go as PetDisplay;
            }
        }

        //创建模型
        private void setModel()
        {
            // Needs petDisplay already set by onTrumpModelLoadBack. Spinning targets the model's
            // first child, not its root.
            modelSpin.target = petDisplay.GoBase.transform.GetChild(0);
            modelSpin.speed = 3f;

            // model_show is read as a percentage. For example, 80 gives 0.8, and with a
            // model_ratio of 1.5 for the current resGrade the final uniform scale is 1.2.
            float modelShow = (float)trumpModelVo.SysTrump.model_show / 100f;
            petDisplay.GoBase.transform.parent = FindChild("right/modeContianer").transform;
            petDisplay.GoBase.transform.localPosition = Vector3.zero;
            petDisplay.GoBase.transform.localRotation = Quaternion.Euler(petDisplay.GoBase.transform.localRotation.x, (float)trumpModelVo.SysTrump.show_angle, petDisplay.GoBase.transform.localRotation.z);
            float otherScale = (float)trumpModelVo.SysTrump.model_ratio[trumpModelVo.resGrade] * modelShow;
            petDisplay.GoBase.transform.localScale = new Vector3(otherScale, otherScale, otherScale);

            // Moves the model onto the "Mode" layer and turns off its collider so it does not take
            // UI clicks.
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            petDisplay.BoxCollider.enabled = false;
        }
        #endregion

    }
}
