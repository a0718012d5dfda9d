/*
 * Shows a details popup for one bag item and runs the actions on it: use, sell or preview, show in
 * chat, compound and auction. OpenView stores the bag entry and its SysItemVo row.
 * HandleAfterOpenView then places the panel and calls showGoodsDetail, which fills the labels,
 * picks the visible buttons and sets the count range for using or merging. The count controls
 * (slider, minus, plus, all) share currentUseCount and curCanUseMaxCount, and the use and compound
 * handlers read them at click time, so showGoodsDetail must run first. HandleBeforeCloseView
 * resets the counters and compound state so the next opening starts from one.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Chat;
using Com.Game.Module.Closet;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using Com.Game.Module.Waiting;
using com.game.utils;
using UnityEngine;
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.WaBao;
using Assets.Scripts.com.game.module.Preview;
using Assets.Scripts.com.game.module.Auction;
using com.game.module.RoleReborn;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.data;
using com.game.vo;
using com.game.manager;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    /// <summary>
    /// Gets its loading and open/close lifecycle from BaseView. The overrides below give the asset
    /// bundle path, the layer and the destroy flag, and fill in the Init, HandleAfterOpenView and
    /// HandleBeforeCloseView hooks.
    /// </summary>
    public class GoodsDetailView : BaseView<GoodsDetailView>
    {
        private Button closeButton;

        // 左侧属性区
        private UILabel lblGoodsName;
        private UILabel lblGoodsCount;
        private UILabel lblUseTip;

        private UILabel labfare;
        public UILabel lblUse;
        private UILabel lblSell;
        private UILabel lblMergeCost;
        private UILabel lblMerge;

        private UILabel lblSelectCount;


        public Button btnUse;
        private Button btnSell;
        private Button btnShow;
        private Button btnCompound;
        // 拍卖
        private Button btn_paimai;

        /// <summary>
        /// Grid that holds the action buttons. It is repositioned after their visibility changes,
        /// so hidden buttons leave no gaps.
        /// </summary>
        private UIGrid btnparent;
        // 合成界面东西
        private GameObject selectNumObj;

        private GameObject mergeCostObj;

        private Button btnDecrease;
        private Button btnIncrease;
        private Button btnAll;
        private UILabel lblUseCount;

        private ItemContainer iconContainer;

        private UISlider slider;

        /// <summary>
        /// Set by the count controls, by showGoodsDetail and by CheckIsMerge. The use handlers call
        /// UseGoodsMany when it is above 1 and UseGoods when it is exactly 1. The merge path can
        /// leave it at 0.
        /// </summary>
        public int currentUseCount = 1;
        /// <summary>
        /// Top of the count range. The slider maps 0..1 onto 0..this value, so a slider value of
        /// 0.5 with a cap of 8 gives a count of 4.
        /// </summary>
        private int curCanUseMaxCount = 1;

        /// <summary>
        /// Id of the item a compound request produces. 0 means there is no compound target, and
        /// OncompoundClisked then does nothing. It is set only in CheckIsMerge and cleared on every
        /// refresh and on close.
        /// </summary>
        private uint combimeGoodId;
        /// <summary>
        /// Per-compound cost taken from formula[2], multiplied by the chosen count to fill
        /// lblMergeCost. It is forced to 0 for type 20 subtype 3 items.
        /// </summary>
        private uint combimeOneCost = 0;
        /// <summary>
        /// First number parsed from sysItemVo.display, passed to ModelPreview when the sell button
        /// acts as a display button.
        /// </summary>
        private uint disPlayId = 0;
        /// <summary>
        /// These two decide what the sell button does. Preview wins over display, and both win over
        /// selling, even when can_sell is also true.
        /// </summary>
        private bool isShowPreview;
        private bool isDisPlay;

        /// <summary>
        /// 显示一组东西
        /// </summary>
        private Button btn_showSubTips;

        private GameObject arrow;
        /// <summary>
        /// Copied from OpenView and used to show the arrow on the compound button after opening.
        /// </summary>
        private bool isGuideCompound = false;

        // 提示信息
        private UILabel lblTips;

        /// <summary>
        /// 当前展示的道具
        /// </summary>
        public PCustomDataType.PGoods cureentGoods;
        /// <summary>
        /// 当前物品数据
        /// </summary>
        private SysItemVo sysItemVo;

        /// <summary>
        /// True when OpenView got an explicit item. The panel is then shifted 240 units right;
        /// otherwise it sits at the origin.
        /// </summary>
        private bool isMoveUI = false;

        private bool CanMerge = false;
        /// <summary>
        /// Set once CheckIsMerge finds a compound target. While it is set, setCountFormat also
        /// refreshes the total compound cost.
        /// </summary>
        private bool _IsMerge = false;
        /// <summary>
        /// Number of this item used up per compound, from formula[1]. OncompoundClisked compares
        /// the bag count against currentUseCount times this value.
        /// </summary>
        private int needNum;
        private bool IsOwn = false;

        public override string url
        {
            get
            {
                return "UI/Bag/GoodsDetailView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Looks up every widget by its path inside the prefab and wires the click handlers. Each
        /// path must match the hierarchy in the asset bundle named by url.
        /// </summary>
        protected override void Init()
        {
            closeButton = FindInChild<Button>("btn_close");
            if (closeButton != null)
            {
                closeButton.clickDelegate += delegate(GameObject go)
                {
                    CloseView();
                };
               
            }
            // 左侧属性
            lblGoodsName = FindInChild<UILabel>("background/lblGoodsName");
            lblGoodsCount = FindInChild<UILabel>("background/lblGoodsCount");
            lblUseTip = FindInChild<UILabel>("background/text/lblUseTip");

            labfare = FindInChild<UILabel>("background/lab_fare");           // 有墙则显示费用 背包数量
            lblMergeCost = FindInChild<UILabel>("background/MergeCost/lblPrice");
            lblMerge = FindInChild<UILabel>("background/lblMerge");

            lblSelectCount = FindInChild<UILabel>("background/lblCount");

            lblUse = FindInChild<UILabel>("background/Grid/btn_use/lblUse");
            lblSell = FindInChild<UILabel>("background/Grid/btn_sell/lblSell");

            btnUse = FindInChild<Button>("background/Grid/btn_use");
            btnSell = FindInChild<Button>("background/Grid/btn_sell");
            btnShow = FindInChild<Button>("background/Grid/btn_show");
            btnCompound = FindInChild<Button>("background/Grid/btn_compound");
            btn_paimai = FindInChild<Button>("background/Grid/btn_paimai");
            arrow = FindChild("background/Grid/btn_compound/Arrow");
            lblTips = FindInChild<UILabel>("background/lblTips");

            // The guide arrow starts hidden, and HandleAfterOpenView shows it only for guided
            // openings.
            arrow.SetActive(false);
            btnparent = FindInChild<UIGrid>("background/Grid");

            // 合成东西往右边挪
            slider = FindInChild<UISlider>("background/numSelect/slider");
            // Increase, decrease and all only assign slider.value. The count label and cost
            // therefore refresh through this callback when those assignments change the value.
            slider.onChange.Add(new EventDelegate(onChangeNum));

            // 以下是显示一组东西的
            btn_showSubTips = FindInChild<Button>("background/sprite_icon");
            var temp = FindInChild<Transform>("background/sprite_icon").gameObject;
            // AddMissingComponent reuses an ItemContainer already on the icon object or adds a new
            // one, so the prefab works with or without it.
            iconContainer = NGUITools.AddMissingComponent<ItemContainer>(temp);
            iconContainer.initContainer();

            // 合成东西往右边挪   以下是选择数量的控件
            mergeCostObj = FindChild("background/MergeCost");
            selectNumObj = FindChild("background/numSelect");
            btnDecrease = FindInChild<Button>("background/numSelect/btn_decrease");
            btnDecrease.onClick = onDecreaseCount;

            btnIncrease = FindInChild<Button>("background/numSelect/btn_increase");
            btnIncrease.onClick = onIncreaseCount;

            btnAll = FindInChild<Button>("background/numSelect/btn_all");
            btnAll.label.text = LanguageManager.GetWord("GoodsDetailView_1600");
            lblUseCount = FindInChild<UILabel>("background/numSelect/use_count/Label");

            btnAll.onClick = onAllClicked;

            btnUse.onClick = onUseClicked;
            btnSell.onClick = onSellClicked;
            btnShow.onClick = onShowClicked;
            btnCompound.onClick = OncompoundClisked;
            btn_showSubTips.onClick = showSubTips;
            //拍卖
            btn_paimai.onClick = delegate(GameObject o) {
                if (cureentGoods != null)
                {
                    AuctionSellView.Instance.Open(cureentGoods.goodsId,cureentGoods.id, AuctionMode.Opr.On);
                }
            CloseView();
            };
        }
        /// <summary>
        /// Adds one and clamps at the cap, then moves the slider to count/cap. With a cap of 5, a
        /// count of 4 becomes 5 and the slider goes to 1.0. A cap of 0 or below changes nothing.
        /// </summary>
        private void onIncreaseCount(GameObject go)
        {
            if (curCanUseMaxCount <= 0) return;
            currentUseCount++;
            if (currentUseCount >= curCanUseMaxCount)
            {
                currentUseCount = curCanUseMaxCount;
            }
            slider.value = ((float)currentUseCount) / curCanUseMaxCount;
        }

        /// <summary>
        /// Turns the slider position back into a count by rounding value times cap. A value of 0 is
        /// pushed up to one step, so at least one stays chosen. With a cap of 4 and a value of 0.6,
        /// round(2.4) = 2 and the label reads 2/4.
        /// </summary>
        private void onChangeNum()
        {
            if (slider.value == 0f)
            {
                slider.value = 1.0f / curCanUseMaxCount;
            }
            currentUseCount = (int)Math.Round(slider.value * curCanUseMaxCount);
            setCountFormat((int)Math.Round(slider.value * curCanUseMaxCount), curCanUseMaxCount);
        }
        /// <summary>
        /// Subtracts one with a floor of 1, then syncs the slider. With a cap of 4 and a count of
        /// 1, the count stays 1 and the slider sits at 0.25.
        /// </summary>
        private void onDecreaseCount(GameObject go)
        {
            currentUseCount--;
            if (currentUseCount <= 0)
            {
                currentUseCount = 1;
            }
            slider.value = ((float)currentUseCount) / curCanUseMaxCount;
        }

        /// <summary>
        /// Jumps straight to the cap. A slider value of 1.0 makes onChangeNum compute round(1 *
        /// cap) = cap.
        /// </summary>
        private void onAllClicked(GameObject go)
        {
            if (curCanUseMaxCount <= 0) return;
            currentUseCount = curCanUseMaxCount;
            slider.value = 1f;
        }

        /// <summary>
        /// Writes current/total to the count label, red only for 0/0. It also refreshes whether the
        /// compound button is enabled and sets the use button caption.
        /// </summary>
        private void setCountFormat(int current, int total)
        {
            lblUseCount.text = string.Format("{0}/{1}", current, total);
            lblUseCount.color = current == 0 && total == 0 ? ColorConst.RED2_COLOR : ColorConst.WHITE_COLOR;


            // Compound is off when nothing can be made (0/0) or when IsOwn is set. IsOwn is set
            // only in CheckIsMerge and is cleared each time showGoodsDetail starts.
            btnCompound.isEnabled = (current == 0 && total == 0) || IsOwn ? false : true;

            lblUse.text = LanguageManager.GetWord("GoodsDetailView_400");


            if (_IsMerge)
            {
                // Total compound cost for the chosen count, for example 3 compounds at 20 each
                // shows 60. A count of 0 shows 0.
                lblMergeCost.text = (current * combimeOneCost).ToString();
            }
        }

        /// <summary>
        /// Builds a chat message from a word template with the tag SHOWITEM, the item id, the count
        /// and a name*count label in the item's colour. It then asks which channel to use: the
        /// first choice sends on channel 1, the second on channel 3.
        /// </summary>
        private void onShowClicked(GameObject go)
        {
            var str = ColorUtils.GetEquipColor(sysItemVo.color, sysItemVo.name + "*" + cureentGoods.count);
            string content = string.Format(LanguageManager.GetWord("GoodsDetailView_2100"), "SHOWITEM", cureentGoods.goodsId, cureentGoods.count, str);
            Debug.Log(content.Length);
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TrumpInfoView_1700"), LanguageManager.GetWord("TrumpInfoView_1800"), delegate {
                ChatMode.Instance.SendPublicMsg((byte)1, content);
            }, LanguageManager.GetWord("TrumpInfoView_1900"), delegate {
                ChatMode.Instance.SendPublicMsg((byte)3, content);
            }, LanguageManager.GetWord("TrumpInfoView_1800"));
        }

        /// <summary>
        /// Needs a compound target and a non-zero count. If the bag holds some of the item but
        /// fewer than currentUseCount * needNum, it asks for confirmation first. For example, 7
        /// owned with needNum 3 and a count of 3 needs 9, so the prompt appears. With none owned,
        /// or enough owned, it sends straight away.
        /// </summary>
        private void OncompoundClisked(GameObject go)
        {
            if (combimeGoodId > 0 && currentUseCount != 0)
            {
                int count = GoodsMode.Instance.getGoodsCountInBag(cureentGoods.goodsId, 0);
                if (count > 0 && count < currentUseCount * needNum)
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GoodsDetailView_2700"), "OK", () => { OncompoundClisked(); });
                }
                else
                    OncompoundClisked();
            }
        }

        /// <summary>
        /// Sends the compound request with the bind flag of the shown entry, then records the
        /// source item in GoodsMode.mergeGoodsId (cleared again on close). It shows the waiting
        /// indicator tied to the compound button.
        /// </summary>
        private void OncompoundClisked() {
            GoodsControl.Instance.combineGoods(combimeGoodId, (uint)currentUseCount, cureentGoods.bind == 1);
            GoodsMode.Instance.mergeGoodsId = cureentGoods.goodsId;
            WaitingView.Instance.DelayOpenView(btnCompound);
        }

        /// <summary>
        /// The fallback branch opens GoodsSellView without passing the item.
        /// </summary>
        private void onSellClicked(GameObject go)
        {
            if (isShowPreview)
            {
                GiftBagPreviewView.Instance.OpenView(cureentGoods.goodsId);

            }
            else if (isDisPlay)
            {
                if (disPlayId > 0) ModelPreview.Instance.OpenView(disPlayId, true, true);
            }
            else
            {
                GoodsSellView.Instance.OpenView();
            }


        }

        /// <summary>
        /// Runs checks in a fixed order, and the first one that applies handles the click and
        /// returns. The order is: level requirement, guild requirement for 610000, the draw request
        /// for 901001, auto digging for 100021 and 100022, and selectable gift bags. After that
        /// come the dig flags and the replace prompts for name colour or chat style, then use by
        /// item kind.
        /// </summary>
        private void onUseClicked(GameObject go)
        {
            Debug.Log(sysItemVo.other);

            // Items above the player's level are refused. The message shows the required level
            // formatted by RoleRebornMode.
            if (sysItemVo.lvl > MeVo.instance.Level)
            {
                MessageManager.ShowError(string.Format(LanguageManager.GetWord("GoodsDetailView_500"), RoleRebornMode.Instance.GetRebornAndLv(sysItemVo.lvl)));

                return;
            }
            if (sysItemVo.id == 610000 && MeVo.instance.guildId == 0)
            {
                MessageManager.ShowError(LanguageManager.GetWord("GoodsDetailView_600"));
                return;
            }
            //请求宝箱抽奖

            if (sysItemVo.id == 901001)
            {
                // Sends a separate draw request keyed by the bag entry id and skips every later
                // check.
                GoodsControl.Instance.UseDrawGift(cureentGoods.id);
                return;
            }



            // Auto digging starts only when listDiggerPosCountsId reports true. Otherwise the
            // click falls through, and below only the first-request flag is set before the generic
            // use.
            if (sysItemVo.id == 100021 && DiggerModle.Instance.listDiggerPosCountsId(100021) == true)
            {
                DiggerModle.Instance.AutoWabao(100021);
                return;
            }

            if (sysItemVo.id == 100022 && DiggerModle.Instance.listDiggerPosCountsId(100022) == true)
            {
                DiggerModle.Instance.AutoWabao(100022);
                return;
            }
            //选择礼包界面
            if (sysItemVo.type == GoodsConst.BAG_TYPE_1 && sysItemVo.subtype == GoodsConst.GOODS_SUBTYPE_9)
            {
                SelectGiftView.Instance.RequestGiftContent((uint)sysItemVo.id,cureentGoods.id, sysItemVo.name);
                CloseView();
                return;
            }

            // These dig flags are set without returning, so the item still goes through the
            // generic use path below.
            if (sysItemVo.id == 100021)
            {
                DiggerModle.Instance.isFirstRequest_low = true;
            }
            else if (sysItemVo.id == 100022)
            {
                DiggerModle.Instance.isFirstRequest_high = true;
            }
            else if (sysItemVo.type == GoodsConst.GOODS_TYPE_18 && sysItemVo.subtype == GoodsConst.GOODS_SUBTYPE_10)
            {
                // sysItemVo.other must parse as a byte here, or byte.Parse throws. When a
                // different name colour is already active, the player must confirm the
                // replacement. The active colour's name comes from one of three fixed item rows
                // and stays empty for other values. Confirming uses currentUseCount items, as one
                // batch or a single use, and a count of 0 sends nothing.
                if (MeVo.instance.nameColorChange != 0 && MeVo.instance.nameColorChange != byte.Parse(sysItemVo.other))
                {
                    string str = string.Empty;
                    switch (MeVo.instance.nameColorChange)
                    {
                        case 1:
                            str = BaseDataMgr.instance.GetDataById<SysItemVo>(100239u).name;
                            break;
                        case 2:
                            str = BaseDataMgr.instance.GetDataById<SysItemVo>(100259u).name;
                            break;
                        case 3:
                            str = BaseDataMgr.instance.GetDataById<SysItemVo>(100261u).name;
                            break;
                        default:
                            break;
                    }
                    string sg = string.Format(LanguageManager.GetWord("GoodsDetailView_2400"), sysItemVo.name, str);
                    ConfirmMgr.Instance.ShowCommonAlert(sg, "OK_CANCEL",
                        delegate {
                            if (currentUseCount > 1)
                            {
                                GoodsControl.Instance.UseGoodsMany(cureentGoods.id, (ushort)currentUseCount);
                                WaitingView.Instance.DelayOpenView(btnUse);
                            }
                            else if (currentUseCount == 1)
                            {
                                GoodsControl.Instance.UseGoods(cureentGoods.id);
                                WaitingView.Instance.DelayOpenView(btnUse);
                            }
                        });
                    // With a different colour active, confirming is the only way on. With no
                    // colour active, or the same one, the click falls through to the generic use
                    // below.
                    return;
                }
            }
            else if (sysItemVo.type == GoodsConst.GOODS_TYPE_18 && sysItemVo.subtype == GoodsConst.GOODS_SUBTYPE_30)
            {
                // Same flow as the name colour above, but for chat styles, with two known style
                // values.
                if (MeVo.instance.chatBeautify != 0 && MeVo.instance.chatBeautify != byte.Parse(sysItemVo.other))
                {
                    string str = string.Empty;
                    switch (MeVo.instance.chatBeautify)
                    {
                        case 1:
                            str = BaseDataMgr.instance.GetDataById<SysItemVo>(100260u).name;
                            break;
                        case 2:
                            str = BaseDataMgr.instance.GetDataById<SysItemVo>(100262u).name;
                            break;
                        default:
                            break;
                    }
                    string sg = string.Format(LanguageManager.GetWord("GoodsDetailView_2400"), sysItemVo.name, str);
                    ConfirmMgr.Instance.ShowCommonAlert(sg, "OK_CANCEL",
                        delegate {
                            if (currentUseCount > 1)
                            {
                                GoodsControl.Instance.UseGoodsMany(cureentGoods.id, (ushort)currentUseCount);
                                WaitingView.Instance.DelayOpenView(btnUse);
                            }
                            else if (currentUseCount == 1)
                            {
                                GoodsControl.Instance.UseGoods(cureentGoods.id);
                                WaitingView.Instance.DelayOpenView(btnUse);
                            }
                        });
                    return;
                }
            }

            // 使用修行特修
            if (GoodsConst.isTrumpExpItem(cureentGoods.goodsId))
            {
                TrumpExpView.Instance.Show(cureentGoods.goodsId, TrumpExpViewOpenType.BY_GOODSID);
            }
            else
            {
                if (sysItemVo.can_use)
                {
                    // direction 0 means the item is used in place. Any other value is a guide id:
                    // the else branch closes all views and opens that guide.
                    if (sysItemVo.direction == 0)
                    {
                        // More than one selected goes out as a single batch request, with the
                        // count cast to ushort.
                        if (currentUseCount > 1)
                        {
                            GoodsControl.Instance.UseGoodsMany(cureentGoods.id, (ushort) currentUseCount);
                            WaitingView.Instance.DelayOpenView(btnUse);
                        }
                        else if (currentUseCount == 1)
                        {
                            // This item is blocked on maps with is_blood 0 and also respects its
                            // eat cooldown. It is sent only when CurHp is below Hp, and the
                            // cooldown starts only after it is sent. The view closes in every case
                            // except the map block.
                            if (cureentGoods.goodsId == 100136)
                            {
                                if (BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).is_blood == 0)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("GoodsDetailView_2200"));
                                    return;
                                }
                                if (SkillMode.Instance.IsUseEatCDByGoodsID(cureentGoods.goodsId) == false)
                                {
                                    if (MeVo.instance.CurHp < MeVo.instance.Hp)
                                    {
                                        GoodsControl.Instance.UseGoods(cureentGoods.id);
                                        WaitingView.Instance.DelayOpenView(btnUse);
                                        SkillMode.Instance.SetUseEatCDByGoodsID(cureentGoods.goodsId);
                                    }
                                }
                                CloseView();
                            }   
                            else if (GoodsConst.IsAutoEatGoodsId(cureentGoods.goodsId))
                            {
                                if (BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).is_blood == 0)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("GoodsDetailView_2300"));
                                    return;
                                }
                                if (SkillMode.Instance.IsUseEatCDByGoodsID(cureentGoods.goodsId) == false)
                                {
                                    if (GoodsConst.CheckUseAutoEatGoods(cureentGoods.goodsId))
                                    {
                                        SkillMode.Instance.UseRecoverItem(cureentGoods.goodsId, false);
                                    }
                                }
                                CloseView();
                            }
                            else
							{
								// need_goods longer than two characters is parsed into ints. When
								// the first is 900001 and MeVo.diamond covers the second, the
								// player confirms the price before the use request is sent. When
								// the balance is short, the code falls through to the direct use
								// request below.
								if (sysItemVo.need_goods.Length > 2){

									int[] temp = StringUtils.GetStringToInt(sysItemVo.need_goods);

									if (temp[0] == 900001 && MeVo.instance.diamond >= (ulong)temp[1])
									{
										ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("GoodsDetailView_2800"), (object)temp[1], (object)sysItemVo.name),
											"OK_CANCEL",
											delegate
											{
												GoodsControl.Instance.UseGoods(cureentGoods.id);
												WaitingView.Instance.DelayOpenView(btnUse);

											});
										return;
									}

								}

								GoodsControl.Instance.UseGoods(cureentGoods.id);
								WaitingView.Instance.DelayOpenView(btnUse);
							}

                        }
                    }
                    else
                    {
                        ViewManager.CloseAllView();
						UIGuideConst.openByUIGuideID(sysItemVo.direction); //向导开启
					}
                }
                else
                {
                    // Items with can_use false only show a message.
                    MessageManager.Show(LanguageManager.GetWord("GoodsDetailView_700"));
                }
            }
        }

        /// <summary>
        /// 外部调用，打开 查看 物品详情的窗口
        /// 不传物品时，取GoodsView中的currentGoods
        /// </summary>
        public void OpenView(
            PCustomDataType.PGoods goods = null,
            bool isGuideCompound = false
            )
        {
            // These fields are set before base.OpenView because HandleAfterOpenView,
            // showGoodsDetail and the click handlers read them instead of taking arguments.
            this.isGuideCompound = isGuideCompound;
            if (goods == null)
            {
                isMoveUI = false;
                cureentGoods = GoodsView.Instance.currentGoods;

            }
            else

            {
                isMoveUI = true;
                cureentGoods = goods;

            }


            // showGoodsDetail reads this row, not one looked up from its goods argument, so it
            // always describes the item stored here.
            sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(cureentGoods.goodsId);


            base.OpenView();

        }

        /// <summary>
        /// If a model preview is open it is closed, and the panel keeps its current position. Only
        /// when none is open is the panel placed at x 240 for explicit items or at the origin
        /// otherwise.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            arrow.SetActive(isGuideCompound);
            if (ModelPreview.Instance.IsOpened)
            {
                ModelPreview.Instance.CloseView();
            }
            else
                
            if (isMoveUI)
            {
                gameObject.transform.localPosition = new Vector3(240, 0);

            }else
            {
                gameObject.transform.localPosition = new Vector3(0, 0);
               
            }

            showGoodsDetail(cureentGoods);
        }

        /// <summary>
        /// Returns the count range to 1/1 and clears the compound target, the panel offset flag and
        /// the merge id held in GoodsMode.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            currentUseCount = 1;
            curCanUseMaxCount = 1;
            combimeGoodId = 0;
            isMoveUI = false;
            GoodsMode.Instance.mergeGoodsId = 0;
            if (ModelPreview.Instance.IsOpened)
            {
                ModelPreview.Instance.CloseView();
            }
        }

        /// <summary>
        /// 显示某个物品的详细信息
        /// </summary>
        /// <param name="goods">物品</param>
        public void showGoodsDetail(PCustomDataType.PGoods goods)
        {
            // Merge and count state is cleared first, because CheckIsMerge and the gift bag
            // branches below only set what applies to this item.
            combimeGoodId = 0;
            currentUseCount = 1;
            curCanUseMaxCount = 1;
            _IsMerge = false;//是否是生成
            IsOwn = false;



            //通过id可以拿到需要的所有东西，简直杀器。。。
            iconContainer.setGoods(goods.goodsId, goods.id, true);
            iconContainer.SetBind((byte)0);
            iconContainer.updateGoodsSprite(true);
            // Bag count for this item id. It is shown on the icon and in the owned line, and it
            // feeds nothing else in this method.
            int count = GoodsMode.Instance.getGoodsCountInBag(goods.goodsId);
            iconContainer.setItemCount((uint)count, true);

            lblGoodsName.text = sysItemVo.name;
            // colors is indexed from 0 while item colours start at 1, so colour 1 uses colors[0].
            // A colour of 0 would index -1.
            lblGoodsName.color = ColorUtils.colors[sysItemVo.color-1];

            // 已拥有数量
            lblGoodsCount.text = "[9d7354]" + LanguageManager.GetWord("GoodsDetailView_800") + "[-]"
            + ColorConst.GreenHighText(count.ToString())
            + "[9d7354]" + LanguageManager.GetWord("GoodsDetailView_900");
            bool isout = false;
            if (sysItemVo.use_tips == string.Empty)
            {
                NGUITools.SetActive(lblTips, false);
            }
            else
            {
                NGUITools.SetActive(lblTips, true);
                lblTips.text = sysItemVo.use_tips;
            }

            // 改过期时间显示
            string desc;
            // For timed items, an expired subtype 2 item gets the expired text and isout keeps it
            // out of merging. Otherwise the expiry time is added, green when more than 86400
            // seconds remain and red within the last day, with an extra word once it has passed.
            if (sysItemVo.type == GoodsConst.BAG_TYPE_30
                || sysItemVo.time_type > 0)
            {
                desc = sysItemVo.desc;
                if (sysItemVo.subtype == 2 && GoodsConst.isExpire(goods))
                {
                    desc += LanguageManager.GetWord("GoodsDetailView_1300");   // 已失效
                    isout = true;
                }
                else
                {
                    var temp = ServerTime.Instance.Timestamp + 86400 - goods.expire < 0 ? "[09C600]{0}[-]" : "[FF0001]{0}[-]";
                    desc += string.Format(temp, LanguageManager.GetWord("GoodsDetailView_1000") + TimeUtil.GetTimeYyyymmddHhmmss(goods.expire));
                    if (ServerTime.Instance.Timestamp > goods.expire)
                    {
                        desc += LanguageManager.GetWord("GoodsDetailView_1800");
                    }
                }


            }
            else
            {
                desc = sysItemVo.desc;
            }

            // A display string longer than one character means a model can be shown, and its first
            // parsed number becomes disPlayId.
            isDisPlay = sysItemVo.display.Length > 1;

            if (isDisPlay) disPlayId = (uint)StringUtils.GetStringToInt(sysItemVo.display)[0];
            isShowPreview = GoodsConst.isShowPreview(goods.goodsId);

            lblUseTip.text = desc;


            //是否类型为否则可以直接出售
            btnSell.SetActive(sysItemVo.can_sell || isShowPreview|| isDisPlay);
            if (sysItemVo.can_sell )
            {
                btnSell.label.text = LanguageManager.GetWord("GoodsDetailView_1900");
            }else
            if (isShowPreview|| isDisPlay)
            {
                btnSell.label.text = LanguageManager.GetWord("GoodsDetailView_2000");
            }


                // 价格华东
                labfare.gameObject.SetActive(false);


            // The fare label stays hidden unless need_goods starts with 900001. It then shows the
            // second number, in red when MeVo.diamond is below it.
            if (sysItemVo.need_goods.Length > 2)
            {
                int[] temp = StringUtils.GetStringToInt(sysItemVo.need_goods);
                if (temp.Length >= 2 && temp[0] == 900001)
                {
                    labfare.gameObject.SetActive(true);
                    if (MeVo.instance.diamond >= (ulong)temp[1])
                    {
                        labfare.text = string.Format(LanguageManager.GetWord("GoodsDetailView_2900"), (object)temp[1], (object)"[9d7354]");
                    }
                    else
                    {
                        labfare.text = string.Format(LanguageManager.GetWord("GoodsDetailView_3000"), (object)ColorConst.RedText(temp[1].ToString()), (object)"[9d7354]");
                    }
                }
            }


            //拍卖物品
            btn_paimai.SetActive(cureentGoods.bind==0&&sysItemVo.auction_type!=null&&sysItemVo.auction_type.Length>0);
            btnShow.SetActive(true);

            selectNumObj.SetActive(false);

            NGUITools.SetActive(lblMerge, false);
            NGUITools.SetActive(lblSelectCount, false);
            mergeCostObj.SetActive(false);
            bool isMerge = false;
            //过期的东西不显示
            if (!isout)
            {
                if (CheckIsMerge(goods))
                {
                    NGUITools.SetActive(lblMerge, true);
                    mergeCostObj.SetActive(true);
                    selectNumObj.SetActive(true);
                    isMerge = true;
                }
                else
                {
                    NGUITools.SetActive(lblMerge, false);
                    NGUITools.SetActive(lblSelectCount, false);
                    mergeCostObj.SetActive(false);
                    selectNumObj.SetActive(false);
                }
            }

            // 可使用时，改使用按钮文本
            if (sysItemVo.can_use)
            {
                lblUse.text = GoodsConst.IsEquip(goods.goodsId) ? LanguageManager.GetWord("GoodsDetailView_1100") : LanguageManager.GetWord("GoodsDetailView_1200");

                if (!isMerge)
                {
                    selectNumObj.SetActive(sysItemVo.direction == 0);
                }
            }

            // 礼包东西税
            btnUse.isEnabled = true;


            // 礼包处理
            if (sysItemVo.type == GoodsConst.BAG_TYPE_1 && sysItemVo.subtype != GoodsConst.GOODS_SUBTYPE_9)
            {
                curCanUseMaxCount = Math.Min((int)sysItemVo.max_use, (int)goods.count);
				currentUseCount = curCanUseMaxCount;
				//货币置灰
				if (sysItemVo.need_goods.Length > 2) {

					int[] temp = StringUtils.GetStringToInt(sysItemVo.need_goods);
					if (temp[0] == 900001) {
						curCanUseMaxCount = Math.Min(curCanUseMaxCount, (int)MeVo.instance.diamond/temp[1]);
						currentUseCount = curCanUseMaxCount;
					} else {
						for (int i = 0; i < temp.Length; i += 2) {

							int cur = GoodsMode.Instance.getGoodsCountInBag((uint)temp [i])/temp [i + 1];
							curCanUseMaxCount = Math.Min(curCanUseMaxCount,cur);
							currentUseCount = curCanUseMaxCount;
						}
					}
				}




				btnUse.isEnabled = curCanUseMaxCount > 0;
            }
            else if (sysItemVo.type == GoodsConst.BAG_TYPE_6 && sysItemVo.subtype == GoodsConst.GOODS_SUBTYPE_19)
            {
                curCanUseMaxCount = Math.Min((int)sysItemVo.max_use, (int)goods.count);
                currentUseCount = curCanUseMaxCount;
            }

            //每次使用为1时  则不重置使用数量
            if (isMerge) { }
            else if (!(sysItemVo.type == GoodsConst.BAG_TYPE_1 && sysItemVo.subtype != GoodsConst.GOODS_SUBTYPE_9)) {
                // Outside merge mode, and apart from the gift-bag cap worked out just above, the
                // cap is set here. A max_use of 0 means no limit beyond the number owned.
                curCanUseMaxCount = sysItemVo.max_use != 0 ? Math.Min((int)sysItemVo.max_use, (int)goods.count) : (int)goods.count;
                currentUseCount = curCanUseMaxCount;
            }
            // In merge mode CheckIsMerge has already set the label and slider. Here the slider
            // starts full, so the whole cap is preselected. A cap of 3 gives 4 steps: 0, 1/3, 2/3
            // and 1.
            if (!isMerge)
            {
                setCountFormat(currentUseCount, curCanUseMaxCount);
                slider.numberOfSteps = curCanUseMaxCount + 1;
                slider.value = 1;
            }

            btnUse.SetActive(sysItemVo.can_use);

            // cost 0 hides compound and cost 1 shows it. Any other value leaves the button's
            // visibility as it was.
            if (sysItemVo.cost == 0)//不合成
            {
                btnCompound.SetActive(false);
            }
            else if (sysItemVo.cost == 1)
            {
                btnCompound.SetActive(true);
            }
            // Lays the grid out again after the SetActive calls above, so only visible buttons
            // take slots.
            btnparent.Reposition();
        }

        /// <summary>
        /// Only cost 1 items can merge. Type 20 subtype 1 reads its own formula: [0] is the
        /// resulting equip, [1] the count needed, [2] the cost, and the item itself is the compound
        /// id. Other items look up their target in the composite relation table and read the
        /// target's formula. With no target it returns false and the merge controls stay hidden.
        /// </summary>
        private bool CheckIsMerge(PCustomDataType.PGoods goods)
        {

            uint goodsId = goods.goodsId;
            if (sysItemVo.cost != 1)
            {
                NGUITools.SetActive(lblSelectCount, false);
                return false;
            }

            int count = GoodsMode.Instance.getGoodsCountInBag(goodsId);
            needNum = 0;

            string name = string.Empty;
            if (sysItemVo.type == GoodsConst.GOODS_TYPE_20 && sysItemVo.subtype == GoodsConst.GOODS_SUBTYPE_1)
            {
                int[] formula = StringUtils.GetArrayStringToInt(sysItemVo.formula);
                combimeGoodId = (uint)sysItemVo.id;
                needNum = formula[1];
                SysEquipVo equip = BaseDataMgr.instance.getEquipVo((uint)formula[0]);
                name = ColorUtils.GetEquipColor(equip.color, equip.name);
                combimeOneCost = (uint)formula[2];
            }
            else
            {
                Dictionary<uint, uint> dic = BaseDataMgr.instance.getCompositeRelations();
                combimeGoodId = dic.ContainsKey(goodsId) ? dic[goodsId] : 0;
                if (combimeGoodId == 0)
                {
                    return false;
                }
                SysItemVo vo = BaseDataMgr.instance.getGoodsVo(combimeGoodId);
                int[] formula = StringUtils.GetArrayStringToInt(vo.formula);
                needNum = formula[1];
                name = ColorUtils.GetEquipColor(vo.color, vo.name);
                if (sysItemVo.type == GoodsConst.GOODS_TYPE_20 && sysItemVo.subtype == GoodsConst.GOODS_SUBTYPE_3)
                {
                    combimeOneCost = 0;
                }
                else combimeOneCost = (uint)formula[2];
            }
            // The needed count is green when the owned count reaches it and red otherwise,
            // followed by the coloured target name.
            lblMerge.text = "[9d7354]" + LanguageManager.GetWord("GoodsDetailView_1400") + "[-]" + (count >= needNum ? "[09C600]" : "[FF0001]") + needNum + "[-]" + "[9d7354]" + LanguageManager.GetWord("GoodsDetailView_1500") + "[-]" + name;
            // Whole compounds possible: 7 owned with needNum 3 gives 2.
            curCanUseMaxCount = count / needNum;
           
            currentUseCount = Math.Max(0, curCanUseMaxCount);


            // Type 20 subtype 3 owned beyond needNum is capped at one compound. With exactly
            // needNum owned, count / needNum is already 1. IsOwn is set when the closet already
            // holds the target, which disables compound in setCountFormat.
            if (sysItemVo.type == GoodsConst.GOODS_TYPE_20 && sysItemVo.subtype == GoodsConst.GOODS_SUBTYPE_3 && count > needNum)
            {
                var composites = BaseDataMgr.instance.getCompositeRelations();
                var combineId = (uint)(composites.ContainsKey((uint)sysItemVo.id) ? composites[(uint)sysItemVo.id] : 0);
                Debug.Log(combineId+" "+sysItemVo.id);
                if (ClosetMode.Instance.IsOwnById(combineId)) {
                    IsOwn = true;
                }
                curCanUseMaxCount = 1;
                currentUseCount = 1;
            }
            CanMerge = (curCanUseMaxCount > 0) ? true : false;
            _IsMerge = true;
            // Sets the label, cost, compound button and slider steps for merge mode. Because this
            // returns true, showGoodsDetail skips its own count setup.
            setCountFormat(currentUseCount, curCanUseMaxCount);
            slider.numberOfSteps = curCanUseMaxCount + 1;
            slider.value = 1;
           

            return true;
        }



        /// <summary>
        /// 显示 一组物品
        /// </summary>
        /// <param name="go"></param>
        private void showSubTips(GameObject go)
        {
            var goods = cureentGoods;//现实合成则取数量第一个 直接使用则取

            uint showgoodsId = 0;
            if (goods != null)
            {
                if (sysItemVo.type == GoodsConst.GOODS_TYPE_20 && sysItemVo.subtype == GoodsConst.GOODS_SUBTYPE_1)
                {  // 合成
                    int[] formula = StringUtils.GetArrayStringToInt(sysItemVo.formula);
                    showgoodsId = (uint)formula[0];
                   
                    if (showgoodsId > 0)
                    {
                        CloseView();
                        EquiptTipsView.Instance.OpenViewById(showgoodsId, EquiptTipsState.NoBtns, PopupRule.A_AutoRule);
                        
                    }
                }

                else if (sysItemVo.type == GoodsConst.GOODS_TYPE_20 && sysItemVo.subtype == GoodsConst.GOODS_SUBTYPE_2)
                {             //副本

                    showgoodsId = uint.Parse(sysItemVo.other);
                    if (showgoodsId > 0)
                    {
                        ViewManager.CloseAllView();
                    }
                }
            }
        }
    }
}
