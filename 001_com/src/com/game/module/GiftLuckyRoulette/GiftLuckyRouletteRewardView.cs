/*
 * Shows the result of a ten-spin roulette draw: rewards arrive through OpenView(reward), and a
 * coroutine reveals them one by one on a ring of ten icons. Init builds the ring tweens and
 * buttons. It replays the reveal if a reward list was stored before the view opened. The again
 * button spends the count locally, sends a new ten-spin request, and waits for the next
 * OpenView(reward) to replay the reveal in the same view. The canClose flag stays false while a
 * reveal runs, so neither button acts until the last item has appeared.
 */
using com.game.Public.Confirm;
using com.game.consts;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.module.TurnPlate;
using com.game.sound;
using com.game.utils;
using Com.Game.Module.Tips;
using com.game.vo;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace com.game.module.GiftLuckyRoulette
{
    public class GiftLuckyRouletteRewardView : BaseView<GiftLuckyRouletteRewardView>
    {
        /// <summary>
        /// Holds the nodes icon/0 to icon/9 in index order, so list_items[i] shows reward[i].
        /// </summary>
        private List<GameObject> list_items = new List<GameObject>();
        private GameObject items;
        private TweenRotation pic2tr;
        /// <summary>
        /// Set false when a reveal starts and true after item 0 is shown; both button handlers
        /// check it.
        /// </summary>
        private bool canClose;

        //数据们
        private List<PGoodsSimple> reward;
        /// <summary>
        /// The roulette record shared with GiftLuckyRouletteMode; the again button decrements its
        /// count directly.
        /// </summary>
        private PLuckyRoulette pvo;
        private UILabel rouletteNum;
        private UILabel linshiNum;
        private Button btn_again;
        private const int ItemCount = 10;
        private EffectControler _effectBgControler = null;
        /// <summary>
        /// Handle of the running reveal coroutine, stopped when the view closes.
        /// </summary>
        private CoroutineTask task1;
        public override string url
        {
            get { return "UI/GiftLuckyRoulette/GiftLuckyRouletteRewardView.assetbundle"; }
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

        protected override void Init()
        {
            pvo = Singleton<GiftLuckyRouletteMode>.Instance.currRouletteVO;
            items = FindChild("icon");
            pic2tr = FindInChild<TweenRotation>("pic2");
            var item = FindChild("icon");
            rouletteNum = FindInChild<UILabel>("price");
            updateTimes();

            // The time-limited cost label is hidden by default and shown only for type 4, as price
            // times ten.
            linshiNum = FindInChild<UILabel>("linshi");
            NGUITools.SetActive(linshiNum, false);
            //消耗限时时光数量
            if (pvo.type == 4)
            {
                NGUITools.SetActive(linshiNum, true);
                linshiNum.text = LanguageManager.GetWord("GiftLuckyRouletteRewardView_100") + pvo.price * ItemCount;
            }

            for (int i = 0; i < ItemCount; i++)
            {
                // Reverses the index, so node icon/9 gets angle slot 0 and icon/0 gets slot 9; the
                // reveal, which runs from 9 down, therefore starts at slot 0 and steps through the
                // slots in order.
                int reti = ItemCount - i - 1;

                var tp = NGUITools.AddMissingComponent<TweenPosition>(FindChild("icon/" + reti));
                tp.transform.localScale = new Vector3(0.7f, 0.7f);
                // Slot angles start on the y axis: slot 0 targets (0, 165), and slot 1 (36°)
                // targets about (97, 133).
                float rot = 2 * Mathf.PI * i / 10;
                tp.to.x = 165 * Mathf.Sin(rot);
                tp.to.y = 165 * Mathf.Cos(rot);
                tp.method = UITweener.Method.EaseIn;
                tp.duration = 0.2f;
            }
            FindInChild<Button>("btn_ok").onClick = (GameObject obj) => {
                if (canClose)
                {
                    CloseView();
                }
            };


            btn_again = FindInChild<Button>("btn_again");
            // Ten spins are allowed when limit is 0 (unlimited) or at least ten spins remain.
            btn_again.isEnabled = (pvo.limit == 0) || (pvo.count >= 10);
            btn_again.onClick = (obj) =>
            {
                if (canClose)
                {
                    // Checks diamonds for price × 10. If there are too few, the callback closes
                    // this view and the main roulette view, and no request is sent.
                    if (!GoodsConst.isDiamEnough((ulong)(pvo.price * 10), (() =>
                     {
                         //返回按钮前往充值界面的时候  需要关闭界面
                         CloseView();
                         Singleton<GiftLuckyRouletteView>.Instance.CloseView();
                     }), StoreShopConst.MoneyType.Diamond))
                    {
                        return;
                    }


                    // Spends the ten spins locally before the request, so the label and button
                    // state update at once.
                    pvo.count -= 10;
                    btn_again.isEnabled = (pvo.limit == 0) || (pvo.count >= 10);
                    Singleton<GiftLuckyRouletteControl>.Instance.SendOpenTenRoulette(pvo.id);

                    updateTimes();
                }
            };

            for (int i = 0; i < ItemCount; i++)
            {
                var node = FindChild("icon/" + i);
                node.SetActive(false);
                list_items.Add(node);
            }


            //转盘结果已经获得，在打开界面的时候，会调用OpenView
            if (this.reward != null)
            {
                // Covers the case where OpenView(reward) stored the list before Init ran.
                InitItem(reward);
            }
        }


        void updateTimes()
        {
            // A limit of 0 means unlimited, so no remaining count is shown.
            if (pvo.limit == 0)
            {
                rouletteNum.text = LanguageManager.GetWord("GiftLuckyRouletteRewardView_200");
            }
            else
            {
                rouletteNum.text = string.Format(LanguageManager.GetWord("GiftLuckyRouletteView_300"),pvo.count, pvo.sum);
            }
        }

        /// <summary>
        /// Plays UI sound 3005 and runs the callback; does nothing when callback is null.
        /// </summary>
        void CheckItem(int index, Action callback)
        {
            if (callback != null)
            {
                SoundMgr.Instance.PlayUIAudio("3005", 0f, true);
                callback();
            }

        }

        /// <summary>
        /// Resets the view for a new reveal: it locks the buttons, hides all ten items and starts
        /// startPlaying.
        /// </summary>
        void InitItem(List<PGoodsSimple> reward)
        {
            canClose = false;
            pic2tr.duration = 0.5f;
            items.SetActive(true);

            if (list_items.Count > 0)
            {
                foreach (var go in list_items)
                {
                    go.SetActive(false);
                }
            }
            task1 = CoroutineManager.StartCoroutine(startPlaying(), true);
        }
        /// <summary>
        /// Hides the seven star nodes stars/1 to stars/7 under the given item.
        /// </summary>
        private void SetTrumpStar(GameObject pet, uint starnum)
        {
            var gs = new List<GameObject>();
            for (int i = 0; i < 7; i++)
            {
                gs.Add(NGUITools.FindChild(pet, "stars/" + (i + 1)));
                gs[i].SetActive(false);
            }
        }

        /// <summary>
        /// When the view is already open, the reveal is replayed in place. Otherwise opening the
        /// view runs Init, which starts the reveal from the stored list.
        /// </summary>
        public void OpenView(List<PGoodsSimple> reward)
        {
            this.reward = reward;
            if (IsOpened)
            {
                InitItem(reward);
            }
            else
            {
                OpenView();
            }
        }

        protected override void HandleBeforeCloseView()
        {

            if (_effectBgControler != null)
            {
                _effectBgControler.Clear(true);//上一个默认立刻消灭
                _effectBgControler = null;
            }
            if (task1 != null)
            {
                CoroutineManager.StopCoroutine(task1);
            }
            // Cancels any vp_Timer entries registered under DelayInitItem.
            vp_Timer.CancelAll("DelayInitItem");

            //池子里最后一个物品根本没有播放动画，直接跳过了，放到查看记录中的时候还要特殊处理一遍
            for (int i = reward.Count - 1; i > 0; i--)
            {
                Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, reward[i].id, reward[i].count);
            }

            // Refreshes the main roulette view's record list after the entries above are added.
            Singleton<GiftLuckyRouletteView>.Instance.UpdateRewardLog();
        }

        public override void OnReConnect()
        {
            CloseView();
        }

        private IEnumerator startPlaying()
        {
            // The loop reads reward[9] to reward[0], so it needs at least ten entries.
            if (IsOpened)
            {
                for (int i = 9; i >= 0; i--)
                {
                    // Waits one frame per item before building it. Each item therefore takes about
                    // one frame plus 0.15 s, roughly 1.5 s for all ten.
                    yield return null;
                    var node = list_items[i];
                    var item = NGUITools.AddMissingComponent<ItemContainer>(node).initContainer();
                    item.spriteIcon.depth = 1003;


                    uint id = reward[i].id;
                    uint count = reward[i].count;
                    // Trump items hide the normal tip and count; their count goes to SetTrumpStar,
                    // and they get a trump tip instead.
                    bool isTrump = GoodsConst.IsTrump(id);
                    item.setTipsActive(!isTrump);
                    //设置物品类型
                    item.setGoods(id, 0u, true, 0);
                    //设置物品显示数量
                    item.setItemCount(isTrump ? 0 : count, false, false);
                    item.updateGoodsSprite(true);
                    if (isTrump)
                    {
                        SetTrumpStar(item.gameObject, count);
                        Singleton<TipsManager>.Instance.regisetTipsByTrump(id, item, PopupRule.A_AutoRule);
                    }
                    else
                    {
                        SetTrumpStar(item.gameObject, 0);
                    }

                    var tp = node.GetComponent<TweenPosition>();
                    // Restarts the ring tween from its start value so a repeated reveal animates
                    // again.
                    tp.ResetToBeginning();
                    tp.PlayForward();
                    node.SetActive(true);
                    yield return new WaitForSeconds(0.15f);
                    {
                        Effect.EffectCreateCallback moveEffectLayer = (o) =>
                        {                        
                            // The effect is created at the origin, and this callback moves it to
                            // the item's current position on the TopUI layer.
                            o.transform.position = tp.transform.position;
                            NGUITools.SetLayer(o, LayerMask.NameToLayer("TopUI"));
                        };
                        EffectMgr.Instance.CreateUIEffect("30011", Vector3.zero, null, true, moveEffectLayer, false, false, false);
                    }

                    // Index 0 is the last item revealed, so the buttons unlock only after the full
                    // sequence.
                    if (i == 0)
                    {
                        canClose = true;
                    }
                }

            }
        }

        private delegate void CallBack();
    }
}
