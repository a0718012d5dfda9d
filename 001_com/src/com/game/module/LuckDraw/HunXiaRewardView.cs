/*
 * Shows the results of a lucky draw in stages: a looping box effect plays first, a burst effect
 * follows two seconds later, and a second after that the reward icons fly out onto a circle one at
 * a time. Each card or special item stops the chain with a popup until it is dismissed. Init sets
 * the price and buttons for the current draw type and wires the tween finish handlers on the icon
 * children, while OpenView(reward) stores the list and either restarts the sequence on an open
 * view or opens the view so HandleAfterOpenView starts the timers. Buttons are ignored until icon
 * 0 finishes, and closing cancels the pending timers and the box effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.consts;
using com.game.module.effect;
using com.game.module.GetTrumpEffectView;
using com.game.module.main;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.sound;
using com.game.vo;
using Com.Game.Module.Role;
using PCustomDataType;
using Com.Game.Module.Trump;
using Com.Game.Module.Tips;

namespace Com.Game.Module.LuckDraw
{
    public class HunXiaRewardView : BaseView<HunXiaRewardView>
    {

        public override string url
        {
            get { return "UI/LuckDraw/HunXiaRewardView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        //是否显示三币信息
        public override bool IsShowMoney
        {
            get { return false; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsFullUI
        {
            get { return true; }
        }

        /// <summary>
        /// Parent of the icon children, named by index. It stays hidden while the box effect and
        /// burst play.
        /// </summary>
        private GameObject items;
        /// <summary>
        /// Its duration is set to 0.5 during a reveal and back to 1 once icon 0 finishes.
        /// </summary>
        private TweenRotation pic2tr;
        /// <summary>
        /// Gates both buttons. It is set only by icon 0's finish callback and reset by InitItem for
        /// each new draw.
        /// </summary>
        private bool canClose=false;
        /// <summary>
        /// Makes playing() add the finish handlers for icons 1 and up only once per view instance.
        /// </summary>
        private bool playingHooked;
        /// <summary>
        /// Shared handle for the delayed InitItem, so closing the view can cancel it.
        /// </summary>
        private vp_Timer.Handle initItemTimer = new vp_Timer.Handle();
        /// <summary>
        /// Number of icon slots laid out on the circle: 10 for the ten-draw types and 8 otherwise.
        /// It must cover reward.Count, because DelayInitItem looks up icon/i for every reward.
        /// </summary>
        private int rewardNum = 8;

        private List<PGift> reward;

        private GameObject boxObj;

        private EffectControler _effectBoxControler;

        /// <summary>
        /// Invoked once after the final icon is revealed, then cleared.
        /// </summary>
        public EventDelegate.Callback closeCallback;

        private UILabel lab_specialPrice;

        protected override void Init()
        {
            lab_specialPrice = FindInChild<UILabel>("btn_again/specialPrice");
            lab_specialPrice.SetActive(false);

            boxObj = FindChild("box");

            boxObj.SetActive(false);

            items = FindChild("icon");
            pic2tr = FindInChild<TweenRotation>("pic2");
            var transform = FindChild("icon");

            FindInChild<UISprite>("price/jb").spriteName = "icon_ls_1";

            //根据当前类型显示价格
            if (LuckDrawMode.Instance.LuckDrawType == LuckDrawTypeEnum.DiamTen)
            {
                rewardNum = 10;

                FindInChild<Button>("btn_again").label.text = LanguageManager.GetWord("LuckDraw.BuyAgainTenth");
                FindInChild<UILabel>("price").text = LuckDrawMode.Instance.DiamonNeedsForTheth.ToString();
            }
            else if (LuckDrawMode.Instance.LuckDrawType == LuckDrawTypeEnum.EquipTen)
            {
                rewardNum = 10;

                FindInChild<Button>("btn_again").label.text = LanguageManager.GetWord("LuckDraw.BuyAgainTenth");
                FindInChild<UILabel>("price").text = LuckDrawMode.Instance.DiamondNeedsForEquipTenth.ToString();

                // The discount label shows only while equiptenzhenbaoquan is 0 and specialPriceCd
                // is still later than server time.
                if (LuckDrawMode.Instance.equiptenzhenbaoquan == 0 && LuckDrawMode.Instance.specialPriceCd > ServerTime.Instance.Timestamp)
                {
                    // Shows a fifth of the ten-draw price; for example, 1000 becomes "200".
                    lab_specialPrice.text = (LuckDrawMode.Instance.DiamondNeedsForEquipTenth * 0.2f) + string.Empty;
                    lab_specialPrice.SetActive(true);
                }
                else
                {
                    lab_specialPrice.SetActive(false);
                }
            }
            else if (LuckDrawMode.Instance.LuckDrawType == LuckDrawTypeEnum.DownTen)
            {
                rewardNum = 10;
                FindInChild<Button>("btn_again").label.text = LanguageManager.GetWord("LuckDraw.BuyAgainTenth");
                FindInChild<UILabel>("price").text = LuckDrawMode.Instance.DiamondNeedForDownTen.ToString();
            }
            else if (LuckDrawMode.Instance.LuckDrawType == LuckDrawTypeEnum.ElfTen)
            {
                rewardNum = 10;
                FindInChild<Button>("btn_again").label.text = LanguageManager.GetWord("LuckDraw.BuyAgainTenth");
                FindInChild<UILabel>("price").text = LuckDrawMode.Instance.DiamondNeedForElfTen.ToString();
            }
            else if (LuckDrawMode.Instance.LuckDrawType == LuckDrawTypeEnum.ImpressTen)
            {
                rewardNum = 10;
                FindInChild<Button>("btn_again").label.text = LanguageManager.GetWord("LuckDraw.BuyAgainTenth");
                FindInChild<UILabel>("price").text = LuckDrawMode.Instance.DiamondNeedForImpressTen.ToString();
            }
            else
            {
                //获取单次购买价格
                SysPriceVo priceVo = BaseDataMgr.instance.GetSysPriceVos(3700);
                // Every other type is a single draw, priced from the first diamond value of price
                // row 3700.
                FindInChild<UILabel>("price").text = priceVo.diam[0].ToString();
            }

            //初始化抽奖结果计算坐标
            for (int i = 0; i < rewardNum; i++)
            {
                //获取奖励图表位置
                int index = rewardNum - i - 1;

                // Slots are filled in reverse: i walks clockwise from the top while index counts
                // down. With 10 slots, icon 9 goes to (0, 165) and icon 8 to about (97, 133), 36
                // degrees further round.
                TweenPosition tp = NGUITools.AddMissingComponent<TweenPosition>(FindChild("icon/" + index));
                tp.transform.localScale = new Vector3(0.7f, 0.7f);

                //根据表现动画计算计算Position位置
                float angle = Mathf.PI * 2 * i / rewardNum;
                tp.to.x = 165 * Mathf.Sin(angle);
                tp.to.y = 165 * Mathf.Cos(angle);

                tp.method = UITweener.Method.EaseIn;
                tp.duration = 0.2f;
                //第一个图标特效 开始刷出特效
                if (index == 0)
                {
                    // Icon 0 ends the chain. Its handler reveals reward 0 and, once that is
                    // dismissed, reopens the money bar if needed, fires closeCallback and unlocks
                    // the buttons.
                    tp.AddOnFinished(new EventDelegate(()=> {
                        Singleton<EffectMgr>.Instance.CreateUIEffect("30011", Vector3.zero, null, true, delegate (GameObject obj)
                        {
                            // If the view was destroyed before the effect finished loading, the
                            // tween compares equal to null, so the stray effect is cleared instead
                            // of placed.
                            if (tp == null)
                            {
                                var ecControler = obj.GetComponent<EffectControler>();
                                if(ecControler != null)
                                {
                                    ecControler.Clear();
                                }

                                return;
                            }

                            obj.transform.position = tp.transform.position;
                            NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                        });

                        CheckItem(0, delegate ()
                        {
                            if (!Singleton<MoneyView>.Instance.gameObject.activeInHierarchy)
                            {
                                Singleton<MoneyView>.Instance.OpenView();
                            }
                            
                            if (closeCallback != null)
                            {
                                closeCallback();
                                closeCallback = null;
                            }
                            canClose = true;
                            // Restores the normal rotation speed that InitItem shortened for the
                            // reveal.
                            pic2tr.duration = 1f;

                        });
                    }));
                }
            }

            //关闭按钮
            FindInChild<Button>("btn_ok").onClick = delegate (GameObject obj)
            {
                if (!canClose) return;
                // Sharing happens only when a card was shown in this draw; the flag is reset
                // either way.
                if (isRewardHaveTrump)
                {
                    DifferentManager.instance.FacebookShare(FacebookShareType.TRUMP);
                }
                isRewardHaveTrump = false;

                //关闭界面
                CloseView();
                // Closing always returns to the main draw screen.
                Singleton<LuckDrawView>.Instance.OpenView();
            };

            //继续购买
            FindInChild<Button>("btn_again").onClick = delegate (GameObject obj)
            {
                if (!canClose) return;
                //发送购买消息
                if (LuckDrawMode.Instance.LuckDrawType == LuckDrawTypeEnum.EquipTen
                    || LuckDrawMode.Instance.LuckDrawType == LuckDrawTypeEnum.DiamTen
                    || LuckDrawMode.Instance.LuckDrawType == LuckDrawTypeEnum.ElfTen
                    || LuckDrawMode.Instance.LuckDrawType == LuckDrawTypeEnum.DownTen
                    || LuckDrawMode.Instance.LuckDrawType == LuckDrawTypeEnum.ImpressTen)
                {
                    // Ten-draw types repeat the same draw; any other type buys a single draw.
                    LuckDrawMode.Instance.LuckDraw(LuckDrawMode.Instance.LuckDrawType);
                }
                else
                {
                    LuckDrawMode.Instance.BuyHunXia();
                }

            };

            // Wires the finish chain on first open. DelayInitItem calls it again on every replay,
            // which then adds nothing.
            playingHooked = false;
            playing();
        }
        #region 刷出奖励

        private void CheckItem(int index, Action callback)
        {
            uint id = reward[index].id;
            // A reward counts as a card either by type 2 or by a nonzero trumpId. When present,
            // trumpId is used instead of the item id to build a level-1 card with the reward's
            // star.
            if (reward[index].type == 2 || reward[index].trumpId > 0)
            {
                PTrump ptrump = null;
                if (reward[index].trumpId > 0)
                {
                    ptrump = TrumpLogic.CreatePTrump(reward[index].trumpId, 1, reward[index].star);
                }
                else
                {
                    ptrump = TrumpLogic.CreatePTrump(reward[index].id, 1, reward[index].star);
                }
                showCard(ptrump, callback, reward[index]);
            }
            else if (LuckDrawMode.Instance.isShowSpecial(id))
            {
                //特殊道具
                Singleton<CommonGetTreasureView>.Instance.OpenGetSpecialFromChoujiang(reward[index], reward[index].num, callback, false, true);
            }
            else
            {
                // Plain items just play a sound and move straight on to the next icon.
                if (callback != null)
                {
                    SoundMgr.Instance.PlayUIAudio("3005");
                    callback();
                }
            }
        }

        /// <summary>
        /// 判断是否是特殊道具
        /// </summary>
        private bool isShowSpecial(uint id)
        {
            bool isSpecial = false;

            var curEquip = BaseDataMgr.instance.getEquipVo(id);
            // An equipment row counts as special when its goods_price is 22 or more. Ids not found
            // as equipment never count.
            if (curEquip != null && curEquip.goods_price >= 22)
            {
                isSpecial = true;
            }

            return isSpecial;
        }

        private bool isRewardHaveTrump = false;

        /// <summary>
        /// 显示牌
        /// </summary>
        void showCard(PTrump ptrump, Action callBack, PGift gift)
        {
            // Recorded so the OK button can trigger the share after the draw.
            isRewardHaveTrump = true;
            Singleton<CommonGetTreasureView>.Instance.OpenGetTrump(ptrump, callBack);
        }

        /// <summary>
        /// 初始化装备
        /// </summary>
        private void InitItem(List<PGift> reward)
        {
            Singleton<EffectMgr>.Instance.CreateUIEffect("30056", Vector3.zero, null, true, delegate (GameObject obj)
            {
                obj.transform.position = Vector3.zero;
                NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
            });
            // Locks the buttons and hides the icons for the one-second gap before they appear.
            canClose = false;
            items.SetActive(false);
            pic2tr.duration = 0.5f;
            vp_Timer.In(1f, DelayInitItem);
        }

        private void DelayInitItem()
        {
            // Skips the reveal if the view closed during the delay.
            if (IsOpened)
            {
                items.SetActive(true);

                for (int i = 0; i < reward.Count; i++)
                {
                    GameObject icon = FindChild("icon/" + i);

                    // Only the last reward's icon starts visible. Every tween is restarted, but
                    // the hidden icons do not advance until a finish handler activates them, so
                    // rewards are revealed from the highest index down to 0.
                    icon.SetActive(i == reward.Count - 1);

                    var container = NGUITools.AddMissingComponent<ItemContainer>(icon).initContainer();

                    uint itemId = reward[i].id;
                    uint count = reward[i].num;

                    bool isTrump = GoodsConst.IsTrump(itemId);

                    // Cards show no count and get card tips in place of the container's own tips.
                    container.setTipsActive(!isTrump);

                    container.setGoods(itemId, 0);
                    container.SetBind(reward[i].bind);

                    if (GoodsConst.IsEquip(itemId))
                    {
                        container.SetElement(reward[i].elemType);
                    }

                    container.setItemCount(isTrump ? 0 : count);
                    container.updateGoodsSprite();
                    if (isTrump)
                    {
                        Singleton<TipsManager>.Instance.regisetTipsByTrump(itemId, container, PopupRule.A_AutoRule);
                    }

                    //奖励图表动画
                    TweenPosition tp = icon.GetComponent<TweenPosition>();
                    tp.ResetToBeginning();
                    tp.PlayForward();
                }
                // playing() adds the finish handlers once for this view's icons.
                playing();
            }
        }
        #endregion

        //打开界面会受到Tween动画影响
        public void OpenView(List<PGift> reward)
        {
            this.reward = reward;
            // An already open view gets no new HandleAfterOpenView, so the box effect and delayed
            // InitItem are started here. Otherwise opening the view starts them.
            if (IsOpened)
            {
                ShowBoxOpenEffect();
                vp_Timer.In(2f,()=> {
                    InitItem(reward);
                }, initItemTimer);
            }
            else
            {
                OpenView();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            if(_effectBoxControler != null)
            {
                _effectBoxControler.Clear();
                _effectBoxControler = null;
            }

            // Cancels the pending icon spawns so they do not run after the view closes.
            vp_Timer.CancelAll("DelayInitItem");
            initItemTimer.Cancel();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            
            // The box effect and the two-second delay both start on every open. The delay shares
            // initItemTimer so HandleBeforeCloseView can cancel it.
            ShowBoxOpenEffect();

            vp_Timer.In(2f, () =>
            {
                InitItem(reward);
            }, initItemTimer);
        }

        /// <summary>
        /// 注册更新回调
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            //抽卡类型更新
            LuckDrawMode.Instance.dataUpdated += UpdateLuckDrawTypeHandle;
        }

        /// <summary>
        /// 取消更新回调
        /// </summary>
        public override void CancelUpdateHandler()
        {
            //抽卡类型更新
            LuckDrawMode.Instance.dataUpdated -= UpdateLuckDrawTypeHandle;
        }

        void UpdateLuckDrawTypeHandle(object sender, int type)
        {
            // Only the discount label is refreshed, using the same rule as Init, and only for the
            // draw-type update event.
            if (LuckDrawMode.Instance.UPDATE_UPDATE_LUCKDRAW_TYPE == type)
            {
                //更新特惠价格
                if (LuckDrawMode.Instance.equiptenzhenbaoquan == 0 && LuckDrawMode.Instance.specialPriceCd > ServerTime.Instance.Timestamp)
                {
                    lab_specialPrice.text = (LuckDrawMode.Instance.DiamondNeedsForEquipTenth * 0.2f) + string.Empty;
                    lab_specialPrice.SetActive(true);
                }
                else
                {
                    lab_specialPrice.SetActive(false);
                }
            }
        }


        private void ShowBoxOpenEffect()
        {
            items.SetActive(false);

            Vector3 position = boxObj.transform.position;

            // Clears any earlier box effect so repeat draws don't stack looping effects.
            if (_effectBoxControler != null)
            {
                _effectBoxControler.Clear();
                _effectBoxControler = null;
            }

            EffectMgr.Instance.CreateUIEffect("800001", position, null, true, OpenEffectCreatedCallback);
        }

        private void OpenEffectCreatedCallback(GameObject effectObj)
        {
            _effectBoxControler = effectObj.GetComponent<EffectControler>();
            // The effect loops until the next ShowBoxOpenEffect or the view closing clears it.
            _effectBoxControler.SetLoop(true);

            // Effects load through a callback, so one that arrives after the view closed is
            // discarded here.
            if (!IsOpened)
            {
                _effectBoxControler.Clear();
                _effectBoxControler = null;

                return;
            }

            if (effectObj != null)
            {
                Vector3 localPosition = effectObj.transform.localPosition;
                // Only the local z changes, to -65; x and y stay at the box's position.
                localPosition.z = -65;
                effectObj.transform.localPosition = localPosition;
            }
        }

        public override void OnReConnect()
        {
            // A reconnect closes the view rather than resuming the sequence.
            CloseView();
        }

        #region playing

        private delegate void CallBack();
        /// <summary>
        /// 物品特效
        /// </summary>
        private void playing()
        {
            if (playingHooked) return;
            playingHooked = true;
            // Hooks icons rewardNum-1 down to 1, since Init hooked icon 0. When icon i's tween
            // finishes, reward i is shown, and its callback then activates icon i-1, passing the
            // chain down.
            for (int i = rewardNum - 1; i > 0; i--)
            {
                TweenPosition tp = FindInChild<TweenPosition>("icon/" + i);
                int iconIndex = i - 1;
                tp.AddOnFinished(new EventDelegate(() =>
                {
                    // Guards against handlers firing after the view object is gone.
                    if (gameObject != null)
                    {
                        Singleton<EffectMgr>.Instance.CreateUIEffect("30011", Vector3.zero, null, true, delegate (GameObject obj)
                        {
                            obj.transform.position = tp.transform.position;
                            NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                        });

                        CheckItem(iconIndex + 1, delegate ()
                        {
                            if (IsOpened)
                            {
                                // Activating the next icon lets its already restarted tween run,
                                // which continues the chain.
                                FindChild("icon/" + iconIndex).SetActive(true);
                            }

                            if (!Singleton<MoneyView>.Instance.gameObject.activeInHierarchy)
                            {
                                Singleton<MoneyView>.Instance.OpenView();
                            }
                        });
                    }
                }));
            }
        }
        #endregion
    };
}
