/*
 * Shows the result of a fortune-cat draw of up to ten rewards and offers another draw. Init wires
 * both buttons, copies the ten Grid10 slot positions onto tweens on the icon children, and hooks
 * the landing chain in playing() once. OpenView(reward) stores the list, then either opens the
 * view (Init fills it) or refills it in place through InitItem. InitItem prices the next draws,
 * hides the icons and defers DelayInitItem, which fills each icon and starts its tween; each
 * finished tween reveals the next icon, so rewards land one after another. canClose is shared by
 * both buttons and the countdown, and every count and price is read from the first entry of
 * m_LuckyGoldLoglist.
 */
using com.game.data;
using com.game.module.test;
using PCustomDataType;
using System;
using UnityEngine;
using com.game.consts;
using System.Collections.Generic;
using com.game.module.main;
using com.game.module.effect;
using com.game.utils;
using System.Collections;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.module.Mall;
using com.game.manager;


namespace com.game.module.Fortunecat
{
    public class FortunecatRewardView : BaseView<FortunecatRewardView>
    {
        /// <summary>
        /// Parent "icon" with children named "0" to "9". It is hidden while pricing and shown again
        /// in DelayInitItem.
        /// </summary>
        private GameObject items;
        /// <summary>
        /// Rotation tween whose duration is set to 0.5 while icons are filled and to 1 afterwards.
        /// </summary>
        private TweenRotation pic2tr;
        /// <summary>
        /// Gates btn_ok, btn_again and the countdown close. It is cleared by OpenView and InitItem
        /// and set again by the landing timer in playing().
        /// </summary>
        private bool canClose;
        /// <summary>
        /// Set by OpenView and cleared by OnDivine, so a second tap on "again" before new rewards
        /// arrive does nothing.
        /// </summary>
        private bool isAgain;
        private List<PGoodsSimple> reward;
        /// <summary>
        /// Slot count. The loops expect children "icon/0" to "icon/9" and Grid10 children "0" to
        /// "9".
        /// </summary>
        private int rewardNum = 10;
        private List<Vector3> list10;
        private GameObject grid10;
        public GameObject _effectBackgroundGo;
        private UILabel autoLabel;
        /// <summary>
        /// Destroyed and cleared when closing unlocks.
        /// </summary>
        private List<GameObject> effectobjects;
        /// <summary>
        /// Seconds left in the countdown. OpenView resets it to 15, and each autoClose run lowers
        /// it by one.
        /// </summary>
        private int iteratorNew = 15;
        private List<PGift> specialreward;
        private bool isRewardHaveTrump;
        /// <summary>
        /// Current countdown coroutine. It is stopped before each restart so only one countdown
        /// runs.
        /// </summary>
        private CoroutineTask task1;
        private float nextShowTipsTimeVip;
        private float canCloseTime = 1f;
        /// <summary>
        /// playing() adds finish handlers with AddOnFinished, and Init and DelayInitItem both call
        /// it, so this flag stops the handlers from stacking.
        /// </summary>
        private bool playingHooked;

        public override string url
        {
            get
            {
                 return "UI/Fortunecat/FortunecatRewardView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override bool IsFullUI
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Requires reward to be stored before the view opens, because icon setup reads
        /// reward.Count.
        /// </summary>
        protected override void Init()
        {
            isAgain = true;
            // Draws again only after closing is unlocked and while no earlier draw request is
            // waiting for its reply.
            FindInChild<Button>("btn_again").onClick=(g=>
            {
                if (!isAgain || !canClose)
                {
                    return;
                }

                // Available draws are free + first + paid times, capped at ten. For example, 3 + 0
                // + 12 = 15 becomes 10.
                int num = Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].freeTimes + Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstTimes + Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times;
                num = num >= 10 ? 10 : num;
                int num2 = num;
                //初步计算
                if (num <= 0)
                {
                    // With no draws left, the confirm closes every view and opens the mall.
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("FortunecatRewardView_100"), "OK_CANCEL",
                    delegate()
                    {
                        ViewManager.CloseAllView();
                        Singleton<MallMainView>.Instance.OpenView();

                    }, LanguageManager.GetWord("FortunecatRewardView_200"));

                    return;
                }

                // count stays 0, so only count2 decides whether the confirm is shown below.
                int count = 0;
                int count2 = 0;
                // The message is built from language keys: a base text, the number of draws, then
                // the price total with its currency name.
                string mag = LanguageManager.GetWord("FortunecatRewardView_300");
                bool isShow2 = false;
                count2 = num2;
                //计算购买次数并提醒
                if (count2 > 0)
                {
                    isShow2 = true;
                    mag = mag + string.Format(LanguageManager.GetWord("FortunecatRewardView_600"), count2);
                }
                if (isShow2) 	  { mag = mag + LanguageManager.GetWord("FortunecatRewardView_700"); }

                //精细计算
                isShow2 = false;
                // The price is summed over the draws asked, at most ten. Each draw is
                // capped at 50. The price rises by 2 after every draw whose running index
                // (maxTimes - times + k + 1) is even. Example: start price 10 and maxTimes - times
                // = 0 gives 10+10+12+12+14+14+16+16+18+18 = 140.
                if (count2 > 0)
                {
                    int lastcost = 0;
                    // The starting price comes from FortunecatGoldView.Cost, given the draws
                    // already used (maxTimes - times) and the price list.
                    int count3 = (int)Singleton<FortunecatGoldView>.Instance.Cost(Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].maxTimes - Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times, Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].priceList);
                    for (int k = 0; k < count2; k++)
                    {
                        lastcost += count3 > 50 ? 50 : count3;
                        if ((Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].maxTimes - Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times + k + 1) % 2 == 0)
                        {
                            count3 += 2;
                        }
                    }
                    mag = mag + string.Format("{0}{1}", lastcost, StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].moneyType));
                }
                mag = mag + LanguageManager.GetWord("FortunecatRewardView_800");
                if (count > 0 || count2 > 0)
                {
                    // The confirm is keyed by the log id, and accepting it calls OnDivine with 3.
                    ConfirmMgr.Instance.ShowCommonAlert2(mag, "GoldView100" + Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].id,
                        delegate()
                        {
                            OnDivine(3);
                        },
                        string.Empty);
                }
                else
                {
                    OnDivine(3);
                }
            });

            // The countdown label starts empty and is filled by autoClose.
            autoLabel = FindInChild<UILabel>("btn_ok/autolabel");
            autoLabel.text = string.Empty;

            effectobjects = new List<GameObject>();

            specialreward = new List<PCustomDataType.PGift>();

            list10 = new List<Vector3>();
            grid10 = FindChild("Grid10");
            // Copies each Grid10 slot's local position by index. These become the icons' tween
            // targets.
            for (int j = 0; j < 10; j++)
            {
                list10.Add(NGUITools.FindChild(grid10.gameObject, j.ToString()).transform.localPosition);
            }
            items = FindChild("icon");
            pic2tr = FindInChild<TweenRotation>("pic2");
            items = FindChild("icon");
            for (int i = 0; i < this.rewardNum; i++)
            {
                int num3 = this.rewardNum - i - 1;
                GameObject gameObject = FindChild("icon/" + i);
                // Each icon gets a 0.2 second ease-in tween to its grid slot. Only the target is
                // set here; the start keeps the component's own value.
                TweenPosition tweenPosition = gameObject.AddMissingComponent<TweenPosition>();
                tweenPosition.to.x = list10[i].x;
                tweenPosition.to.y = list10[i].y;
                tweenPosition.method = UITweener.Method.EaseIn;
                tweenPosition.duration = 0.2f;
                // The icon at the last reward index also spawns a landing effect and runs the
                // CheckItem callback when its tween ends.
                if (i == reward.Count - 1)
                {
                    tweenPosition.AddOnFinished(new EventDelegate(delegate
                    {
                        EffectMgr.Instance.CreateUIEffect("30011", Vector3.zero, null, true, delegate (GameObject obj)
                        {
                            // If the tween is gone by the time the effect callback runs, the
                            // effect is cleared instead of being placed.
                            if (tweenPosition == null)
                            {
                                var effectControler = obj.GetComponent<EffectControler>();
                                if (effectControler != null) effectControler.Clear(true);
                                return;
                            }
                            obj.transform.position = tweenPosition.transform.position;
                            NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                        });

                        CheckItem(0, delegate
                        {
                            if (!Singleton<MoneyView>.Instance.gameObject.activeInHierarchy)
                            {
                                Singleton<MoneyView>.Instance.OpenView();
                            }
                            canClose = true;
                            pic2tr.duration = 1f;
                        });
                    }));
                }
            }
            // OK closes the view only once closing is unlocked.
            FindInChild<Button>("btn_ok").onClick = delegate(GameObject obj)
            {
                if (canClose)
                {
                    CloseView();
                }
            };      

            // Resets the flag so this instance hooks its tweens exactly once.
            playingHooked = false;
            playing();

            if (reward != null)
            {
                InitItem(reward);
            }
        }
        /// <summary>
        /// Clears isAgain until OpenView(reward) delivers new rewards, then sends the log id and
        /// the draw argument n to the controller.
        /// </summary>
        private void OnDivine(byte n = 1)
        {
            isAgain = false;
            Singleton<FortunecatControl>.Instance.Send_79_6(Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].id, n);
        }
        /// <summary>
        /// Each run waits one second, lowers iteratorNew, shows it, and starts the next run. When
        /// the count reaches 0 (after 15 runs from 15), the view closes if canClose is set and a
        /// share is made when the trump flag is on. If canClose is still false, the countdown ends
        /// and the view stays open.
        /// </summary>
        private IEnumerator autoClose()
        {
            autoLabel.gameObject.SetActive(true);
            yield return new WaitForSeconds(1);
            iteratorNew--;
            autoLabel.text = string.Format(LanguageManager.GetWord("CopyAwardView_810"), iteratorNew);
            if (iteratorNew > 0)
            {
                //如果在倒计时时点击了再来一次，就终止之前的等待协程，重开一个
                CoroutineManager.StopCoroutine(task1);
                task1 = CoroutineManager.StartCoroutine(autoClose(), true);
            }
            else
            {
                if (canClose)
                {
                    if (isRewardHaveTrump)
                    {
                        DifferentManager.instance.FacebookShare(FacebookShareType.TRUMP);
                    }
                    isRewardHaveTrump = false;
                    CloseView();
                }
            }
        }



        private void CheckItem(int index, Action callback)
        {
        }
        /// <summary>
        /// Returns the first positive of the free, first and paid counts in that order, or 0 if all
        /// three are zero.
        /// </summary>
        private uint GetTime()
        {
            if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].freeTimes > 0)
            {
                return Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].freeTimes;
            }
            if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstTimes > 0)
            {
                return Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstTimes;
            }
            if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times > 0)
            {
                return Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times;
            }
            return 0;
        }

        /// <summary>
        /// Total of free, first and paid draws, with each term cast to uint.
        /// </summary>
        private uint GetCountTime()
        {
            return (uint)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].freeTimes + (uint)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstTimes + (uint)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times;
        }

        /// <summary>
        /// Returns true only when equipment data exists for id and its goods_price is at least 22.
        /// A missing record gives false.
        /// </summary>
        private bool isShowSpecial(uint id)
        {
            bool result = false;
            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(id);
            if (null != equipVo && equipVo.goods_price >= 22)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Refreshes the price labels, spawns the background effect, locks closing and hides the
        /// icons, then schedules the icon fill.
        /// </summary>
        private void InitItem(List<PGoodsSimple> reward)
        {
            // desc2 gets the first-draw currency icon but is hidden. desc1 shows the normal
            // currency and the total.
            this.FindInChild<UISprite>("desc2/Sprite").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstMoneyType);
            FindChild("desc2").SetActive(false); 
            FindInChild<UISprite>("desc1/Sprite").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].moneyType);
            // Same price sum as the "again" confirm (the draws left, at most ten), so the label
            // matches the total the confirm shows.
            int lastcost = 0;
            int count3 = (int)Singleton<FortunecatGoldView>.Instance.Cost(Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].maxTimes - Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times, Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].priceList);
            // Draws left are capped at ten here as well. For example, a total of 4 prices only
            // four draws.
            for (int k = 0; k < Math.Min(GetCountTime(), 10u); k++)
            {
                lastcost += count3 > 50 ? 50 : count3;
                if ((Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].maxTimes - Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times + k + 1) % 2 == 0)
                {
                    count3 += 2;
                }
            }
            FindInChild<UILabel>("desc1").text =lastcost+"";
            FindInChild<UISprite>("desc1/Sprite").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].moneyType);

            for (int i = 0; i < rewardNum; i++)
            {
                int num = rewardNum - i - 1;
            }
            // The effect is placed at a fixed world position on the Viewport layer.
            EffectMgr.Instance.CreateUIEffect("30056", Vector3.zero, null, true, delegate (GameObject obj)
            {
                obj.transform.position = new Vector3(0,-0.08f,0);
                NGUITools.SetLayer(obj, LayerMask.NameToLayer("Viewport"));
            });
            canClose = false;
            items.SetActive(false);
            pic2tr.duration = 0.5f;
            // A zero-delay vp_Timer defers the fill to the timer's next run instead of doing it
            // inside this call.
            vp_Timer.In(0f, new vp_Timer.Callback(DelayInitItem));
        }

        /// <summary>
        /// Does nothing if the view closed before the deferred call ran.
        /// </summary>
        private void DelayInitItem()
        {
            if (IsOpened)
            {

                uint num = 0;
                uint num3 = 0;

                items.SetActive(true);
                int num2;
                for (num2 = 0; num2 < reward.Count; num2++)
                {
                    // num sums all reward counts for the summary label.
                    num += reward[num2].count;
                    GameObject game = FindChild("icon/" + num2);
                    // Only icon 0 starts visible. The landing chain in playing() turns on each
                    // later icon.
                    game.SetActive(num2 == 0);

                    ItemContainer ItemContainer = game.AddMissingComponent<ItemContainer>().initContainer();
                    uint num4 = reward[num2].id;
                    uint num5 = reward[num2].count;
                    // Trump goods show no tips and a count of 0. Other goods show their real
                    // count.
                    bool isTrump = GoodsConst.IsTrump(num4);
                    ItemContainer.setTipsActive(!isTrump);
                    ItemContainer.setGoods(num4, 0u, true, 0);
                    ItemContainer.SetBind(reward[num2].bind);
                    ItemContainer.setItemCount(((!isTrump) ? num5 : 0u), false, false);
                    ItemContainer.updateGoodsSprite(true);
                    TweenPosition component2 = game.GetComponent<TweenPosition>();
                    // Restarts each tween from its beginning, so refilling in place replays the
                    // landing.
                    component2.ResetToBeginning();
                    component2.PlayForward();
                }

                // Hides the unused slots after the last reward, up to ten.
                for (; num2 < 10; num2++)
                {
                    GameObject game = FindChild("icon/" + num2);

                    game.SetActive(false);
                }
                playing();
                foreach (PGoodsSimple blessGoods in Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.blessReward)
                {
                    num3 += blessGoods.count;
                }
                // Both totals use integer division by 10000. For example, 25000 is shown as 2.
                // num3 sums the roulette's blessReward counts.
                this.FindInChild<UILabel>("lab_txt").text = string.Format(LanguageManager.GetWord("FortunecatRewardView_1000"), num / 10000u, num3 / 10000u);
                this.FindInChild<UILabel>("lab_desc").text = string.Format(LanguageManager.GetWord("FortunecatRewardView_1100"), GetCountTime());//抽奖次数
            }
        }

        /// <summary>
        /// Used by the "again" reply as well as the first open. An open view is refilled in place;
        /// otherwise opening runs Init, which calls InitItem.
        /// </summary>
        public void OpenView(List<PGoodsSimple> reward)
        {
            //再来一次的时候重置数据
            canClose = false;
            isAgain = true;

            this.reward = reward;
            if (IsOpened)
            {
                InitItem(reward);
            }
            else
            {
                OpenView();
            }
            iteratorNew = 15;
        }
        /// <summary>
        /// Starts the countdown and stores the task so autoClose can stop and replace it.
        /// </summary>
        private void TimeEventHunxiaRewardView()
        {
            task1 = CoroutineManager.StartCoroutine(autoClose(), true);
        }

        public override void Update()
        {
            base.Update();
        }

        protected override void HandleBeforeCloseView()
        {
            // Passes the method name to vp_Timer.CancelAll so the fill scheduled in InitItem is
            // dropped when the view closes.
            vp_Timer.CancelAll("DelayInitItem");
        }

        public override void OnReConnect()
        {
            // Closes the view on reconnect.
            CloseView();
        }

        #region oprate
        private delegate void CallBack();
        #endregion
        /// <summary>
        /// Each icon i, when its tween finishes, spawns an effect at its position and reveals icon
        /// i+1 if a reward exists for it. With 3 rewards: icon 0 lands and icon 1 is shown; icon 1
        /// lands and icon 2 is shown, and num = 2 equals Max(2, 1), which starts the unlock timer.
        /// </summary>
        private void playing()
        {
            if (playingHooked) return;
            playingHooked = true;
            for (int i = 0; i < rewardNum; i++)
            {
                TweenPosition tp = this.FindInChild<TweenPosition>("icon/" + i);
                int num = i + 1;
                tp.AddOnFinished(new EventDelegate(delegate
                {
                    // Skips the work if the view's GameObject is gone when a tween finishes.
                    if (gameObject != null)
                    {
                        EffectMgr.Instance.CreateUIEffect("30011", Vector3.zero, null, true, delegate (GameObject obj)
                        {
                            obj.transform.position = tp.transform.position;
                            NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                        });
                        // num is one past the finished index, so this shows the next icon only
                        // while rewards remain.
                        if (num < reward.Count)
                        {
                            FindChild("icon/" + num).SetActive(true);
                        }
                        CheckItem(num + 1, delegate
                        {
                            FindChild("icon/" + num).SetActive(true);
                            if (!Singleton<MoneyView>.Instance.gameObject.activeInHierarchy)
                            {
                                Singleton<MoneyView>.Instance.OpenView();
                            }
                        });

                        // After the second-to-last (or only) icon lands (num is one past the finished
                        // index), closing unlocks canCloseTime seconds later and any leftover
                        // effects are destroyed.
                        if (num == Math.Max(reward.Count - 1, 1))
                        {
                            vp_Timer.In(canCloseTime, delegate
                            {
                                for (int j = 0; j < effectobjects.Count; j++)
                                {
                                    UnityEngine.Object.Destroy(effectobjects[j]);
                                }
                                effectobjects.Clear();
                                canClose = true;

                                if (!Singleton<MoneyView>.Instance.gameObject.activeInHierarchy)
                                {
                                    Singleton<MoneyView>.Instance.OpenView();
                                }
                            });
                        }
                    }
                }));
            }
        }
    }
}
