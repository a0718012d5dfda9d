/*
 * Runs a pick-one-of-four card reward screen. On opening it pauses map AI, places the entries of
 * the DrawGiftVo singleton's cardList behind the four cards in shuffled order, and marks
 * high-color items for the 30043 effect. After a delay the cards turn face-down and slide out and
 * back through their TweenPosition, and only once that shuffle ends can a card be turned. A click
 * opens one card and disables the rest, and outside gold and exp copies a countdown picks a random
 * card automatically. A further countdown then closes the view. All timed steps share
 * autoStepHandler, and closing calls GoodsControl.GetDrawGift.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.net;
using static com.game.AppNet;
using com.game.module.map;
using Proto;
using com.game.manager;
using com.game.data;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.game;
using com.game.module.test;
using com.game.module.effect;
using com.game.sound;
using com.net.debug;
using XLua;

/// <summary>
/// Hotfix is the XLua attribute that lets Lua patches replace this class's methods at runtime.
/// </summary>
[Hotfix]
public class DrawGiftView : BaseView<DrawGiftView>
{

    #region 模块成员
    
    /// <summary>
    /// Matches the child objects named 1 to 4 under "cards"; getRandomArr also hardcodes four
    /// indexes, so the two must change together.
    /// </summary>
    private const byte cardsCount = 4;
    private GameObject topMask;
    private GameObject cardsObj;
    /// <summary>
    /// How many cards the player may turn; the draw ends when openCardList reaches this count.
    /// </summary>
    private uint canDrawCount = 1;
    public int curGuideIndex;

    private UILabel ok_autoLabel, fan_autoLabel, quitLabel;
    public Button btn_ok;
    private List<Transform> cards = new List<Transform>();
    //牌按钮（正面）
    public List<Button> cardButtons = new List<Button>();
    /// <summary>
    /// Zero-based indexes of opened cards. They reject a second open of the same card, and the
    /// list's Count picks which reward the next open shows.
    /// </summary>
    private List<int> openCardList;
    /// <summary>
    /// hadShuffle blocks clicks until the shuffle tween has played back; hadDraw blocks further
    /// clicks once the draw limit is reached.
    /// </summary>
    private bool hadDraw, hadShuffle;
    private DrawGiftVo awards;

    private UILabel exp, gold;

    #endregion

    #region 默认函数

    public override string url
    {
        get
        {
            return "UI/DrawGift/DrawGiftView.assetbundle";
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
        get { return true; }
    }



    /// <summary>
    /// 初始化UI组件及变量
    /// </summary>
    protected override void Init()
    {


        openCardList = new List<int>();
        cards = new List<Transform>();
        cardButtons = new List<Button>();
        hadDraw = false;
        hadShuffle = false;
        topMask = FindChild("toppanel");
        cardsObj = FindChild("cards");

        ok_autoLabel = FindInChild<UILabel>("win/bottom/btn_close/autolabel");
        fan_autoLabel= FindInChild<UILabel>("win/autolabel");
        quitLabel = FindInChild<UILabel>("win/quit");

        btn_ok = FindInChild<Button>("win/bottom/btn_close");
        btn_ok.onClick = CloseOnClick;
        btn_ok.SetActive(false);
        
        awards = Singleton<DrawGiftVo>.Instance;

        // Cards are looked up by the names 1 to 4, so cards[i-1] is the card named i. The click
        // target is each card's Beimian child, which CardsOnClick maps back to its parent.
        for (int i = 1; i <= cardsCount; i++)
        {
            cards.Add(FindInChild<Transform>("cards/" + i));

            GameObject card = NGUITools.FindChild(cards[i - 1].gameObject, "Beimian");
            Button button = card.GetComponent<Button>();
            button.onClick = CardsOnClick;
            cardButtons.Add(button);
        }
    }





    /// <summary>
    /// 打开界面后
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        // Map AI stays paused while the view is open; HandleBeforeCloseView clears the flag again.
        MapMode.AIPause = true;
        base.HandleAfterOpenView();
        // showDrawItem fills all four faces first and returns one flag per card, which decides
        // whether that card's 30043 effect starts on; 30044 is hidden on every card here.
        bool[] hasEffect30043 = showDrawItem();
        for (int i = 0; i < cardsCount; i++)
        {
            NGUITools.FindChild(cardsObj, (i + 1) + "/effect/30044").SetActive(false);
            NGUITools.FindChild(cardsObj, (i + 1) + "/effect/30043").SetActive(hasEffect30043[i]);
        }
        // After a one-second delay the shuffle starts, but only if the view's gameObject still
        // exists.
        vp_Timer.In(1, () =>
        {
            if (gameObject == null)
            {
                return;
            }
            playCardsAnim();
        });
        SoundMgr.Instance.StopAll();
    }



    /// <summary>
    /// 关闭界面前的回调函数
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        EffectMgr.Instance.RemoveAllUIEffect();
        openCardList.Clear();
        cards.Clear();
        awards = null;
        if (MapMode.AIPause)
        {
            MapMode.AIPause = false;
        }
    }
    #endregion

    #region 自定义函数

    /// <summary>
    /// 是否满足自动跳转步骤的要求
    /// </summary>
    private bool canAutoStep()
    {
        // In gold and exp copies doAutoStep does nothing, so no automatic pick happens and the
        // card must be chosen by hand.
        if (MapParser.Instance.IsGoldCopy || MapParser.Instance.IsExpCopy)
        {
            return false;
        }
        return true;
    }

    private vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();
    private delegate void AutoStepDelegate();

    /// <summary>
    /// 自动执行步骤
    /// </summary>
    private void doAutoStep(int step, AutoStepDelegate callback)
    {
        if (!canAutoStep())
        {
            return;
        }
        // Any countdown still running on the shared handle is stopped before a new one starts.
        autoStepHandler.Cancel();
        if (step == 1 || step == 3)//step==3 翻牌后确定界面
        {
            ok_autoLabel.gameObject.SetActive(true);
            // Trace: the label first shows 5. The timer then fires five times, a second apart,
            // showing 4, 3, 2, 1 and 0. On the fifth tick timeleft drops to -1 and the callback
            // runs.
            int timeleft = 4;
            okAutoHandler(ok_autoLabel, timeleft + 1);
            vp_Timer.In(1, () =>
            {
                okAutoHandler(ok_autoLabel, timeleft);
                timeleft--;
                if (timeleft < 0)
                {
                    callback();
                }
            }, 5, autoStepHandler);
        }
        else if (step == 2)
        {
            fan_autoLabel.gameObject.SetActive(true);
            int timeleft = 4;
            okAutoHandler(fan_autoLabel, timeleft + 1);
            vp_Timer.In(1, () =>
            {
                okAutoHandler(fan_autoLabel, timeleft);
                timeleft--;
                if (timeleft < 0)
                {
                    callback();
                    // After the automatic pick, a second countdown reuses timeleft and the same
                    // handle. The label shows 3, then 2, 1 and 0 over three ticks, and the view
                    // closes on the last tick.
                    quitLabel.SetActive(true);
                    timeleft = 2;
                    quitLabel.text = string.Format(LanguageManager.GetWord("DrawGiftView_100"), timeleft + 1);
                    vp_Timer.In(1, () =>
                    {
                        quitLabel.text = string.Format(LanguageManager.GetWord("DrawGiftView_200"), timeleft);
                        timeleft--;
                        if (timeleft < 0)
                        {
                            CloseOnClick(null);
                        }
                    }, 3, autoStepHandler);
                }

            }, 5, autoStepHandler);
        }

    }


    /// <summary>
    /// 处理自动确定按钮剩余时间
    /// </summary>
    private void okAutoHandler(UILabel label, int iterator)
    {

        // The format string is chosen by which label is passed: ok_autoLabel gets one text key and
        // any other label gets the other.
        string a = label == ok_autoLabel ? LanguageManager.GetWord("CopyAwardView_810") :
                                            LanguageManager.GetWord("CopyAwardView_820");
        label.text = string.Format(a, iterator);
    }



    #region 事件处理
    /// <summary>
    /// 关闭窗口
    /// </summary>
    private void CloseOnClick(GameObject go)
    {
        // Pending countdowns and the timers named ShowDrogItem are cancelled first, so none of
        // them fire after the view is gone.
        autoStepHandler.Cancel();
        vp_Timer.CancelAll("ShowDrogItem");
        Singleton<Com.Game.Module.Role.GoodsControl>.Instance.GetDrawGift();
        CloseView();
    }


    private void CardsOnClick(GameObject go)
    {
        // Any call, including the automatic pick and clicks that the guards below ignore, stops
        // the running countdown.
        autoStepHandler.Cancel();
        //洗牌完成后才可翻牌
        if (!hadShuffle) return;
        //翻牌已经结束直接返回
        if (hadDraw) return;

        quitLabel.SetActive(false);
        if (openCardList.Count < canDrawCount)
        {
            Transform cardObj = go.transform.parent; //点击牌的时候传参的是（牌反面里的“Beimian”） 用其父级物体
            openOneCards(cardObj.gameObject, true);
            StatisLog.SendNewbieStep(10170);
            // With canDrawCount at 1, this branch is reached on the first card opened.
            if (openCardList.Count >= canDrawCount)
            {
                //禁用还没翻开的牌
                for (int i = 0; i < cardButtons.Count; i++)
                {
                    cardButtons[i].onClick = null;
                }
                hadDraw = true;
                autoStepHandler.Cancel();
                btn_ok.SetActive(true);
                quitLabel.SetActive(true);
                // Uses the same pattern as doAutoStep: the label shows 3, then 2, 1 and 0 on three
                // one-second ticks, and the view closes after the last tick.
                int timeleft = 2;
                quitLabel.text = string.Format(LanguageManager.GetWord("DrawGiftView_300"), timeleft + 1);
                vp_Timer.In(1, () =>
                {
                    if (gameObject == null)
                    {
                        return;
                    }
                    quitLabel.text = string.Format(LanguageManager.GetWord("DrawGiftView_400"), timeleft);
                    timeleft--;
                    if (timeleft < 0)
                    {
                        CloseOnClick(null);
                    }
                }, 3, autoStepHandler);
            }
        }
    }

    #endregion

    /// <summary>
    /// 翻开单张牌
    /// </summary>
    private void openOneCards(GameObject card, bool playEffect43 = false, bool playEffect44 = true)
    {
        // Card names run from 1 to 4, so the card named "3" gives index 2.
        int index = int.Parse(card.name) - 1;
        //如果该牌已被翻开则直接返回
        if (openCardList.IndexOf(index) != -1)
        {
            return;
        }
        curGuideIndex++;
        // The reward comes from cardList in opening order, not from the card's position. The first
        // card opened, whichever it is, shows cardList[0], which replaces what showDrawItem put on
        // that face.
        uint id = awards.cardList[openCardList.Count].id;
        uint count = awards.cardList[openCardList.Count].count;

        Color color;
        var a = FindChild("cards/" + card.name + "/kapai/item");
        var b = FindInChild<UILabel>("cards/" + card.name + "/kapai/itemName");
        var itemC = a.GetComponent<ItemContainer>();
        itemC.setGoods(id, 0, true);
        itemC.setItemCount(count, true, false);
        itemC.SetBind(awards.cardList[openCardList.Count].bind);
        itemC.updateGoodsSprite();
        string n; GoodsConst.GetNameColor(id,out n, out color);
        b.text = n;
        b.color = color;
        openCardList.Add(index);


        // Color comes from the equip table for equipment and from the item table otherwise. Item
        // 900003 is forced to 0 so it never gets the 30043 effect.
        int colorCode = 0;
        if (GoodsConst.IsEquip(id))
        {
            colorCode = BaseDataMgr.instance.getEquipVo(id).color;
        }
        else
        {
            colorCode = BaseDataMgr.instance.GetDataById<SysItemVo>(id).color;
            if (id == 900003u) colorCode = 0;   //技能抽卡翻牌 不播放30043特效
        }

        // The playEffect43 argument is replaced here: the effect plays only for color 5 or higher.
        playEffect43 = colorCode >= 5;
        
        playCardOpenOrCloseAnim(cards[index].gameObject, true, playEffect43, playEffect44);
        SoundMgr.Instance.PlayUIAudio("3014", 0, false);
    }

    /// <summary>
    /// 洗牌动画
    /// </summary>
    private void playCardsAnim()
    {
        vp_Timer.In(1, () =>
        {
            if (gameObject == null)
            {
                return;
            }
            doAutoStep(2, () =>
            {
                for (int i = 0; i < canDrawCount; i++)
                {
                    // The automatic pick clicks a random card's Beimian button canDrawCount times.
                    // Range with int bounds excludes the upper bound, so the index runs from 0 to
                    // 3.
                    CardsOnClick(cardButtons[UnityEngine.Random.Range(0, cardsCount)].gameObject);
                }
            });
            for (int i = 0; i < cardsCount; i++)
            {
                // Each card's tween plays forward, then plays in reverse after its duration plus
                // 0.2 seconds. hadShuffle is set when a reverse has had its full duration, so
                // clicks count only after the cards slide back.
                TweenPosition twPosition = cards[i].GetComponent<TweenPosition>();
                vp_Timer.In(twPosition.duration + 0.2f, () =>
                {
                    if (gameObject == null)
                    {
                        return;
                    }
                    twPosition.PlayReverse();
                    vp_Timer.In(twPosition.duration, () =>
                    {
                        if (gameObject == null)
                        {
                            return;
                        }
                        hadShuffle = true;

                    });
                });
                // Each card is turned face-down as its slide starts.
                playCardOpenOrCloseAnim(cards[i].gameObject, false);
                twPosition.PlayForward();
            }
            //播放翻牌的音效
            SoundMgr.Instance.PlayUIAudio("3014", 0, false);
        });
    }

    /// <summary>
    /// 翻牌动画
    /// playEffect43、playEffect44指定是否播放特效，30043是卡牌出现时候的特效 30044是卡牌翻牌时候的特效
    /// </summary>
    private void playCardOpenOrCloseAnim(GameObject card, bool isOpen, bool playEffect43 = false, bool playEffect44 = false)
    {
        //正面
        GameObject card_face = NGUITools.FindChild(card, "Beimian");
        //反面
        GameObject card_beimian = NGUITools.FindChild(card, "kapai");
        TweenScale ts1 = card_face.GetComponent<TweenScale>();
        TweenScale ts2 = card_beimian.GetComponent<TweenScale>();
        //翻牌特效
        TweenScale ts3 = NGUITools.FindInChild<TweenScale>(card, "effect");


        //牌转动一半时的缩放 0 1 1
        Vector3 t = new Vector3(0, 1, 1);
        ts1.ResetToBeginning();
        ts2.ResetToBeginning();
        ts3.ResetToBeginning();

        // A flip is made of two half-turns. One side scales x from 1 to 0, and when that finishes
        // the other side scales from 0 to 1. Opening shrinks Beimian and grows kapai, and closing
        // does the reverse. The effect tween ts3 plays forward with the first half and back with
        // the second.
        if (isOpen)
        {
            NGUITools.SetActive(fan_autoLabel, false);
            ts1.from = ts1.transform.localScale = Vector3.one;
            ts1.to = t;
            ts2.from = ts2.transform.localScale = t;
            ts2.to = Vector3.one;
            // The final true registers the finish callback as one-shot, so repeated flips do not
            // stack callbacks on the same tween.
            EventDelegate.Add(ts1.onFinished, () =>
            {

                ts2.PlayForward();
                ts3.PlayReverse();
                //为翻牌特效添加
                NGUITools.FindChild(card,"effect/30043").SetActive(playEffect43); //出现时候的特效
                NGUITools.FindChild(card, "effect/30044").SetActive(playEffect44);
            }, true);
            ts1.PlayForward();
            ts3.PlayForward();

        }
        else
        {

            ts1.from = ts1.transform.localScale = t;
            ts1.to = Vector3.one;
            ts2.from = ts2.transform.localScale = Vector3.one;
            ts2.to = t;
            EventDelegate.Add(ts2.onFinished, () =>
            {

                ts1.PlayForward();
                ts3.PlayReverse();
                NGUITools.FindChild(card, "effect/30043").SetActive(false);
                NGUITools.FindChild(card, "effect/30044").SetActive(false);
            }, true);
            ts2.PlayForward();
            ts3.PlayForward();
        }
    }


    /// <summary>
    /// 在牌后面展示抽中的物品
    /// </summary>
    private bool[] showDrawItem()
    {
        // Index i selects the card named i+1, and randomarr[i] selects which reward it shows.
        // cardList needs exactly four entries, because randomarr has four indexes and
        // HandleAfterOpenView reads four flags.
        int[] randomarr = getRandomArr();
        //是否播放特效
        bool[] drawItemEffect = new bool[awards.cardList.Count];
        for (int i = 0; i < awards.cardList.Count; i++)
        {
            uint id = awards.cardList[randomarr[i]].id;
            uint count = awards.cardList[randomarr[i]].count;

            var a = FindChild("cards/" + (i + 1) + "/kapai/item");
            var itemC = NGUITools.AddMissingComponent<ItemContainer>(a).initContainer();
            itemC.setGoods(id, 0, true); //显示抽取的物品的图片
            itemC.setItemCount(count, true, false); //显示抽取的物品的数量
            itemC.setItemCount(awards.cardList[randomarr[i]].bind, true, false); //显示物品的绑定标记
            itemC.updateGoodsSprite();

            var b = FindInChild<UILabel>("cards/" + (i + 1) + "/kapai/itemName");
            bool isSpecial;
            // The 30043 flag is set for color 5 or higher, except for item 900003 among base
            // goods.
            if (GoodsConst.IsBaseGoods(id))
            {
                SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
                b.text = item.name;
                isSpecial = item.color >= 5;
                if (id == 900003u)  //技能抽卡需要不显示抽中的牌特效 30043
                    isSpecial = false;
            }
            else
            {
                SysEquipVo eq = BaseDataMgr.instance.GetDataById<SysEquipVo>(id);
                b.text = eq.name;
                isSpecial = eq.color >= 5;
            }

            drawItemEffect[i] = isSpecial;
            // The name written above is replaced by the name and color from
            // GoodsConst.GetNameColor.
            string name;Color color;
            GoodsConst.GetNameColor(id, out name, out color);
            b.text = name;
            b.color = color;
        }

        return drawItemEffect;
    }

    //生成乱序的0~3整数数组
    public int[] getRandomArr()
    {
        // Each position from 3 down to 1 is swapped with a position drawn from the whole array, 0
        // to 3, since Range excludes its int upper bound. The result is a permutation of 0 to 3.
        int[] arr = new int[] { 0, 1, 2, 3 };

        int random;
        int temp;
        //从末尾开始，与数组中任意一个数进行交换，从而实现打乱数组
        for (int i = arr.Length - 1; i > 0; i--)
        {
            //在整个数组中随机选取一个位置
            random = UnityEngine.Random.Range(0, arr.Length);
            temp = arr[i];
            arr[i] = arr[random];
            arr[random] = temp;
        }
        return arr;
    }

    #endregion

}

/// <summary>
/// Holds the draw result that DrawGiftView reads through its Singleton instance; cardList holds the
/// rewards behind the cards.
/// </summary>
public class DrawGiftVo
{
    public List<PCustomDataType.PGoodsSimple> cardList = new List<PCustomDataType.PGoodsSimple>();
    

    public DrawGiftVo()
    {
    }

}
