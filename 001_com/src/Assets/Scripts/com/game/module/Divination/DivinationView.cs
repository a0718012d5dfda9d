/*
 * Runs a twelve-card draw panel. On open it requests state from DivinationControl and stays hidden
 * behind a waiting view until the first update from DivinationMode. After that, each
 * dataUpdatedWithParam event redraws the cards, the bonus-pool counter, the winner line and the
 * draw log. Clicking a face-down card asks the control to reveal that position; the code-2 reply
 * flips the card and flies its icon toward the main bag button. The start button closes every
 * card, drops the cards and brings them back through chained coroutines, and the refresh and reset
 * buttons each send their request only after a priced confirm dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.consts;
using com.game.manager;
using com.game;
using System;
using com.game.Public.Confirm;
using com.game.module.effect;
using com.game.Public.Rules;
using com.game.data;
using com.game.utils;
using com.game.sound;
using com.game.module.main;
using Com.Game.Module.Waiting;
using UnityEngine.Profiling;
using Random = UnityEngine.Random;

namespace Assets.Scripts.com.game.module.Divination
{
    /// <summary>
    /// Card objects are named "1" to "12", and that name is the 1-based position used in requests,
    /// in the model's lists and in the lookups cards[pos - 1].
    /// </summary>
    public class DivinationView : BaseView<DivinationView>
    {
        // 财神奖池
        UILabel lbl_bonous_pool;

        // 左侧文字
        UILabel lbl_log;

        // 左侧最大奖励领取者
        UILabel lbl_winner;

        // 右侧文字
        UILabel lbl_diam;

        // 右侧底部文字
        UILabel lbl_bottomDesc;

        // 次数
        UILabel lbl_diamNum;

        // 刷新次数
        UILabel labl_count;

        // 开始按钮
        Button btn_start;

        // 刷新按钮
        Button btn_flash;

        //  重新配置按钮
        Button btn_reset;




        // 所有翻转卡片的父层
        GameObject cardsObj;

        // 生成卡片的克隆体
        GameObject _cardItem;

        // 消耗钻石小图标
        GameObject diamIcon;

        // 克隆体的父层
        GameObject cloneParent;

        // 滚动条
        UIScrollView scrollView;

        // 占卜卡片的个数
        const int cardsItemCount = 12;

        // 卡片的坐标,保存初始值
        List<Vector3> list_cardItemPos = new List<Vector3>();

        // 所有卡片
        List<GameObject> cards = new List<GameObject>();

        // 是否播放开始动画,开始动画播放时可能会收到数据更新,根据这个变量与收到数据的次数,判断是否刷新当前视图
        bool isPlayStartAnima = false;

        // 是否首次数据更新,首次更新置为false,后续数据更新时需要刷新右侧部分
        bool isFirstUpdate = true;

        // 左侧已翻卡片信息每行最大值
        int rowMaxValue = 15;

        // 开始动画播放任务
        CoroutineTask playTask;

        // 卡片下落任务
        CoroutineTask task1;

        // 卡片上升任务
        CoroutineTask task2;

        // 财神奖池动效任务
        CoroutineTask effectTask;

        public override string url
        {
            get { return "UI/Divination/DivinationView.assetbundle"; }
        }

        public override int panelID
        {
            // The same id is passed to RulesView when the rule area is clicked in Init.
            get { return 170; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        /// <summary>
        /// 初始化界面控件
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) => { CloseView(); };
            FindInChild<UIWidgetContainer>("rule").onClick = (go) => { RulesView.instance.ShowWindow(170, null); };
            lbl_bonous_pool = FindInChild<UILabel>("left/num");
            lbl_log = FindInChild<UILabel>("left/desc");
            lbl_winner = FindInChild<UILabel>("left/maxRewardBg/desc");
            lbl_diam = FindInChild<UILabel>("right/icon/num");
            lbl_bottomDesc = FindInChild<UILabel>("right/desc");
            // This text is set once here; updateDiam only toggles whether it is visible.
            lbl_bottomDesc.text = "[ffffff]" + LanguageManager.GetWord("DivinationView_100") + "[-]";
            FindInChild<UILabel>("left/lblRewardName").text = LanguageManager.GetWord("DivinationView_300") + "[-]";

            // It resolves the same "right/icon/num" label as lbl_diam; the cost text is written
            // through this field.
            lbl_diamNum = FindInChild<UILabel>("right/icon/num");
            btn_start = FindInChild<Button>("right/btn_start");
            btn_flash = FindInChild<Button>("right/btn_flash");
            btn_reset = FindInChild<Button>("right/btn_reset");
            labl_count = FindInChild<UILabel>("right/btn_flash/count");
            diamIcon = FindChild("right/icon");

            cardsObj = FindChild("scrollview/cards");
            // The existing child "1" is the template, and it is kept as the first card instead of
            // being cloned.
            _cardItem = FindChild("scrollview/cards/1");
            scrollView = FindInChild<UIScrollView>("scrollview");

            btn_start.onClick = onClickBtnStart;
            btn_flash.onClick = onClickBtnFlash;
            btn_reset.onClick = onClickBtnReset;

            cloneParent = FindChild("cloneParent");

            // Cards are added in name order, so cards[i] is the object named i + 1. This lets
            // server positions, which start at 1, index the list as pos - 1.
            for (int i = 1; i <= cardsItemCount; i++)
            {
                GameObject card;
                if (i == 1)
                {
                    card = _cardItem;
                }
                else
                {
                    card = NGUITools.AddChild(cardsObj, _cardItem);
                    card.name = i.ToString();
                }
                cards.Add(card);

                // The clickable part is the back face "Beimian". CardsOnClick reads the position
                // from the name of its parent card.
                GameObject topImage = NGUITools.FindChild(card, "Beimian");
                Button btn = topImage.GetComponent<Button>();
                btn.onClick = CardsOnClick;
            }
            // Realigns the scroll view after the eleven clones are added under cardsObj.
            scrollView.ResetPosition();
        }

        protected override void HandleAfterOpenView()
        {
            // The panel is deactivated until the first code-1 update reactivates it, so no stale
            // cards show while the request is pending.
            Singleton<DivinationControl>.Instance.request_79_1();
            isFirstUpdate = true;
            gameObject.SetActive(false);
            Singleton<WaitingView>.Instance.OpenView(true, null);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<DivinationMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DivinationMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>  
        /// 浏览数据更新方法  
        /// </summary>  
        /// <param name="sender">发送者</param>  
        /// <param name="code">数据更新代号标识</param>  
        /// <param name="param">参数对象</param>  
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            //响应第一次数据下发更新
            switch (code)
            {
                // Code 1 refreshes the left panel and the cost area every time; only the first one
                // after opening also closes the waiting view and redraws the cards.
                case 1:
                    if (isFirstUpdate)
                    {
                        Singleton<WaitingView>.Instance.CloseView();
                        gameObject.SetActive(true);

                        showAllCardItem();

                        isFirstUpdate = false;
                    }
                    updateLeftInfo();
                    updateDiam();
                    break;

                // Code 3 redraws the card faces and the refresh counter, but leaves the left panel
                // and the cost area alone.
                case 3:
                    showAllCardItem();
                    break;

                case 2:
                    // Code 2 expects param to be a PDivineItem carrying the revealed position, the
                    // goods id and the count.
                    PCustomDataType.PDivineItem item = param as PCustomDataType.PDivineItem;
                    openOneCard(item.pos, item.goodsId, item.num);
                    break;
            }
        }

        /// <summary>  
        /// 更新钻石消耗数量  
        /// </summary>  
        private void updateDiam()
        {
            // Three states. With no draws and no start animation, only start and refresh show.
            // After some draws, the cost icon shows the price of the next draw. At 12 draws, only
            // reset shows. For example, with a draw count of 5 the icon shows diam[5] from price
            // row 4709.
            if (Singleton<DivinationMode>.Instance.hadDrawCount > 0 || isPlayStartAnima)
            {
                if (Singleton<DivinationMode>.Instance.hadDrawCount == cardsItemCount) // 12
                {
                    diamIcon.SetActive(false);
                    btn_reset.SetActive(true);
                    NGUITools.SetActive(lbl_bottomDesc, false);
                }
                else
                {
                    diamIcon.SetActive(true);
                    btn_reset.SetActive(false);
                    // getDiamString indexes the price array by the current draw count. Called from
                    // here, the count ranges from 1 to 11.
                    lbl_diamNum.text = getDiamString();
                    NGUITools.SetActive(lbl_bottomDesc, true);
                }
                btn_start.SetActive(false);
                btn_flash.SetActive(false);
            }
            else
            {
                btn_start.SetActive(true);
                btn_flash.SetActive(true);
                diamIcon.SetActive(false);
                NGUITools.SetActive(lbl_bottomDesc, false);
                btn_reset.SetActive(false);
            }
        }

        /// <summary>
        /// 获取钻石消耗的数量
        /// </summary>
        /// <returns></returns>
        private string getDiamString()
        {
            // The diam array in this price row is indexed by how many draws are already done. The
            // cost of the next draw is the entry at that count.
            SysPriceVo sys_priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4709);
            int hadNum = Singleton<DivinationMode>.Instance.hadDrawCount;
            string diamNum = string.Empty;
            // Draw counts 0 and 1 show the free word instead of a number, which matches
            // CardsOnClick skipping the purchase dialog for those counts. A count of 3 shows
            // diam[3].
            if (hadNum <= 1)
            {
                diamNum = LanguageManager.GetWord("DivinationView_400"); // 免费
            }
            else
            {
                diamNum = sys_priceVo.diam[hadNum].ToString();
            }

            return diamNum;
        }

        /// <summary>  
        /// 更新左侧信息  
        /// </summary>  
        private void updateLeftInfo()
        {
            // The previous pool value is read back from the label. uint.Parse needs that text to
            // be a plain unsigned number, and every write to this label keeps it numeric.
            uint lastValue = uint.Parse(lbl_bonous_pool.text);

            // This is an unsigned subtraction, so it is only meaningful when the pool grew. The
            // check below starts the animation only in that case, and a shrunk pool is written to
            // the label directly.
            uint addsumValue = Singleton<DivinationMode>.Instance.bonous_pool - lastValue;

            // Only growth is animated; equal or smaller values are written to the label directly.
            if (Singleton<DivinationMode>.Instance.bonous_pool > lastValue)
            {
                effectTask = CoroutineManager.StartCoroutine(bonous_poolEffect(lastValue, addsumValue), true);
            }
            else
            {
                lbl_bonous_pool.text = Singleton<DivinationMode>.Instance.bonous_pool.ToString();
            }

            //添加玩家名字
            if (Singleton<DivinationMode>.Instance.list_lastWinner.Count > 0)
                lbl_winner.text = "[ffffff]" + Singleton<DivinationMode>.Instance.list_lastWinner[0].roleName + LanguageManager.GetWord("DivinationView_600") + LanguageManager.GetWord("DivinationView_700") + Singleton<DivinationMode>.Instance.list_lastWinner[0].num.ToString() + LanguageManager.GetWord("DivinationView_800");
            else
                lbl_winner.text = LanguageManager.GetWord("DivinationView_900");



            // This also trims and reorders the model's log list in place.
            setDivinationLog();
        }

        /// <summary>  
        /// 财神滚轮动画  
        /// </summary>  
        /// <param name="lastValue">上次更新的值</param>  
        /// <param name="addSumValue">本次更新的差值</param>  
        /// <returns></returns>  
        private IEnumerator bonous_poolEffect(uint lastValue, uint addSumValue)
        {
            // The counter climbs over 30 frames. Integer division drops the remainder: from 1000
            // to 1100 each frame adds 3, so frame 29 shows 1087.
            uint step_time = 30;

            uint addValue = addSumValue / step_time;

            for (int i = 1; i <= step_time; i++)
            {
                lastValue = lastValue + addValue;
                // The yield comes before the write, so the first visible change appears one frame
                // after the coroutine starts.
                yield return null;
                lbl_bonous_pool.text = lastValue.ToString();
                if (i == step_time)
                {
                    // The last frame shows the model's current value, which covers the dropped
                    // remainder and any change made during the animation. If the growth is under
                    // 30, each step is 0 and the label jumps straight to the new value here.
                    lbl_bonous_pool.text = Singleton<DivinationMode>.Instance.bonous_pool.ToString();
                }
            }
        }

        /// <summary>
        /// Estimates the rows the log will take and returns how many entries to keep. If the
        /// running row count passes 10, it returns the current index, so that entry and every later
        /// one are cut. For example, eleven short entries return 10. If the loop finishes, the row
        /// count is at least the entry count, so the caller trims nothing.
        /// </summary>
        private int getLogRowCount(List<PCustomDataType.PDivineLog> list_log)
        {
            int count = 0;
            string color1, color2;
            for (int i = 0; i < list_log.Count; i++)
            {
                GoodsConst.GetNameColor(list_log[i].goodsId, out color1, out color2);

                // Long entries may wrap, so they count as two rows. Length is the role name, plus
                // the first out string, plus the digits of num, plus one.
                if (list_log[i].roleName.Length + color1.Length + list_log[i].num.ToString().Length + 1 >= rowMaxValue) count++;
                count++;

                if (count > 10) return i;
            }
            return count;
        }


        /// <summary>
        /// 获取占卜记录
        /// </summary>
        private void setDivinationLog()
        {
            string text = string.Empty;
            string breakText = string.Empty;
            // This is the model's own list, not a copy, so the RemoveRange and Reverse below
            // change the data DivinationMode holds.
            List<PCustomDataType.PDivineLog> list_log = Singleton<DivinationMode>.Instance.list_log;
            int rowCount = getLogRowCount(list_log);
            if (list_log.Count > rowCount)
            {
                list_log.RemoveRange(rowCount, list_log.Count - rowCount);
            }
            // Reverses the kept entries in place, so they display in the opposite of their stored
            // order.
            list_log.Reverse();
            for (int i = 0; i < list_log.Count; i++)
            {
                string color1, color2;
                GoodsConst.GetNameColor(list_log[i].goodsId, out color1, out color2);
                // The newline goes only between entries, so the text has no leading blank line.
                if (i > 0) breakText = "\n";
                // Each line has the colored role name, a fixed word, the color2 string, the item
                // name from color1 with " X" and the count, and then a closing [-] tag.
                text = text + breakText + ColorConst.Color1Text(list_log[i].roleName) +
                    ColorConst.Color4Text(LanguageManager.GetWord("DivinationView_1000")) +
                    color2 +
                    color1 + " X" + list_log[i].num + "[-]";
            }
            lbl_log.text = text;
        }

        /// <summary>
        /// 显示所有卡片的物品
        /// </summary>
        private void showAllCardItem()
        {
            // The refresh counter label is updated on every redraw, including the preview case.
            labl_count.text = Singleton<DivinationMode>.Instance.refreshCount.ToString();
            List<PCustomDataType.PDivineItem> list_items = null;

            // With draws made, list_items holds opened and closed entries. With none,
            // GetShowlistItems gives a preview list, shown face up in card order.
            if (Singleton<DivinationMode>.Instance.hadDrawCount > 0)
            {
                list_items = Singleton<DivinationMode>.Instance.list_items;
            }
            else
            {
                list_items = Singleton<DivinationMode>.Instance.GetShowlistItems();
            }
            // A null list leaves every card as it was.
            if (list_items == null)
            {
                return;
            }
            if (Singleton<DivinationMode>.Instance.hadDrawCount > 0)
            {
                // Opened entries (pos > 0) go to card pos - 1. Each closed entry (pos 0) takes the
                // next number from list_closePos and is shown face down. For example, with
                // list_closePos {4, 9}, the first closed entry resets cards[3] and the second
                // resets cards[8].
                byte no_open_index = 0;
                for (int i = 0; i < list_items.Count; i++)
                {
                    if (list_items[i].pos > 0)
                    {
                        uint goodsId = list_items[i].goodsId;
                        uint num = list_items[i].num;
                        setCardItem(cards[list_items[i].pos - 1], goodsId, num);
                    }
                    else
                    {
                        setCardItem(cards[Singleton<DivinationMode>.Instance.list_closePos[no_open_index] - 1], 0, 0);
                        no_open_index++;
                    }
                }
            }
            else
            {
                // Preview mode: entry i is shown face up on cards[i] with its goods and count.
                for (int i = 0; i < list_items.Count; i++)
                {
                    uint goodsId = list_items[i].goodsId;
                    uint num = list_items[i].num;
                    setCardItem(cards[i], goodsId, num);
                }
            }
        }

        /// <summary>
        /// 设置某个卡片信息
        /// </summary>
        /// <param name="cardObj"></param>
        /// <param name="goodsId"></param>
        /// <param name="num"></param>
        private void setCardItem(GameObject cardObj, uint goodsId, uint num)
        {
            GameObject topImage = NGUITools.FindChild(cardObj, "Beimian");
            // The open tween shrinks the back face to zero width, so its scale is restored before
            // deciding which side to show.
            topImage.transform.localScale = Vector3.one;
            GameObject item = NGUITools.FindChild(cardObj, "item");
            // A goods id of 0 means face down: the back is shown and the item hidden.
            if (item != null && goodsId != 0)
            {
                // AddMissingComponent reuses an existing container, so repeated redraws of a card
                // do not stack components.
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
                ic.setGoods(goodsId);
                if (goodsId == 900160) num = 0;
                ic.setItemCount(num);
                ic.updateGoodsSprite();
                // Every other goods id clears the effect, so a reused card does not keep the
                // effect from an earlier item.
                if (goodsId == 900002) setEffect(ic, 30054);
                else setEffect(ic, 0);

                UILabel lblItemName = NGUITools.FindInChild<UILabel>(item, "itemName");
                string color;
                Color fontColor;
                // This overload gives the item name as the string and its font color as the Color.
                GoodsConst.GetNameColor(goodsId, out color, out fontColor);
                lblItemName.text = color;
                lblItemName.color = fontColor;

                topImage.SetActive(false);
                item.SetActive(true);
            }
            else
            {
                topImage.SetActive(true);
                item.SetActive(false);
            }
            // Both branches leave the item at 0.8, the same scale the open tween ends on.
            item.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        }

        private void setEffect(ItemContainer ic, int effectid)
        {
            // The old effect is removed first, so a card holds at most the one effect being
            // loaded.
            ClearEffect(ic);
            if (effectid != 0)
            {
                string str_effectid = effectid.ToString();
                string url = UrlUtils.GetUIEffectUrl(str_effectid);
                // The load is asynchronous. If the view closed before it finishes, the callback
                // only clears the container and drops the loaded asset.
                AssetManager.Instance.LoadAsset<GameObject>(url, (obj1) =>
                {
                    if (!IsOpened)
                    {
                        ClearEffect(ic);
                        return;
                    }
                    if (obj1 != null)
                    {
                        GameObject go = UnityEngine.Object.Instantiate(obj1) as GameObject;
                        CommonEffectControler.DoGameObject(go, url);

                        // The effect's layer follows the layer this view is on, so it renders with
                        // the panel.
                        switch (LayerMask.LayerToName(gameObject.layer))
                        {
                            case "NGUI":
                                NGUITools.SetLayer(go, LayerMask.NameToLayer("Viewport"));
                                break;
                            default:
                                NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
                                break;
                        }

                        // Kept inactive while it is renamed and reparented, with the prefab's own
                        // scale put back after the parent change.
                        go.SetActive(false);
                        // ClearEffect finds the effect by this name.
                        go.name = "D_effect";
                        Vector3 localScale = go.transform.localScale;
                        go.transform.parent = ic.gameObject.transform;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localScale = localScale;
                        go.transform.localEulerAngles = Vector3.zero;

                        go.SetActive(true);
                    }

                }, null, true, true, false);
            }
        }

        private void ClearEffect(ItemContainer ic)
        {
            if (ic != null)
            {
                // Finds and destroys at most one child named "D_effect" per call.
                GameObject effectObj = NGUITools.FindChild(ic.gameObject, "D_effect");
                if (effectObj != null)
                {
                    UnityEngine.Object.Destroy(effectObj);
                }
            }
        }

        /// <summary>
        /// 卡片点击事件
        /// </summary>
        /// <param name="go"></param>
        private void CardsOnClick(GameObject go)
        {
            int hadNum = Singleton<DivinationMode>.Instance.hadDrawCount;
            // With 0 or 1 draws done, the reveal request goes straight out; later draws first need
            // the purchase confirm.
            if (hadNum <= 1)
            {
                Transform parent = go.transform.parent;
                // go is the back face, and its parent card is named by its 1-based position.
                byte pos = byte.Parse(parent.name);
                // Positions already in list_openPos are skipped, so an opened card does not send a
                // second request.
                if (!Singleton<DivinationMode>.Instance.list_openPos.Contains(pos))
                {
                    Singleton<DivinationControl>.Instance.request_79_2(pos);
                }
            }
            else
            {
                ShowBuyView("TRUMP_ADVANCED",
                    () =>
                    {
                        Transform parent = go.transform.parent;
                        byte pos = byte.Parse(parent.name);
                        if (!Singleton<DivinationMode>.Instance.list_openPos.Contains(pos))
                        {
                            Singleton<DivinationControl>.Instance.request_79_2(pos);
                        }
                    },
                    () =>
                    {
                    }
                    );
            }

        }

        /// <summary>
        /// 显示打折购买物品窗口
        /// </summary>
        /// <param name="confirmCommand"></param>
        /// <param name="okFun"></param>
        /// <param name="cancelFun"></param>
        private void ShowBuyView(string confirmCommand, ClickCallback okFun, ClickCallback cancelFun = null)
        {
            string text = null;
            // The price in the message comes from getDiamString, indexed by the current draw
            // count.
            text = string.Format(LanguageManager.GetWord("DivinationView_1300"), getDiamString());
            ConfirmMgr.Instance.ShowSelectOneAlert2(text, confirmCommand, okFun, LanguageManager.GetWord("ConfirmView.Ok"), cancelFun, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        /// <summary>
        /// 打开一张卡片
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="goodsId"></param>
        /// <param name="num"></param>
        private void openOneCard(byte pos, uint goodsId, uint num)
        {
            // pos is 1-based, matching the card names.
            GameObject cardObj = cards[pos - 1];
            // The face is set before the flip, so the tween reveals the new item.
            setCardItem(cardObj, goodsId, num);
            playCardOpenOrCloseAnim(cardObj, true);
            SoundMgr.Instance.PlayUIAudio("3014");
        }

        // 关闭一张卡片
        private void closeOneCard(GameObject cardItem)
        {
            // The name gives the index, so cards[i] is the same object as cardItem.
            int i = int.Parse(cardItem.name) - 1;
            // The face is hidden before the close tween, so the item cannot be seen once the back
            // returns.
            setCardItem(cards[i].gameObject, 0, 0);
            playCardOpenOrCloseAnim(cards[i], false);
        }

        /// <summary>
        /// 播放卡片翻牌动画
        /// </summary>
        /// <param name="cardObj"></param>
        /// <param name="isOpen"></param>
        private void playCardOpenOrCloseAnim(GameObject cardObj, bool isOpen)
        {
            int index = int.Parse(cardObj.name);
            GameObject topCard = NGUITools.FindChild(cardObj, "Beimian");
            // Both sides are made active so both tweens can run, whatever state setCardItem left
            // them in.
            topCard.SetActive(true);
            GameObject cardItem = NGUITools.FindChild(cardObj, "item");
            cardItem.SetActive(true);
            TweenScale ts1 = topCard.GetComponent<TweenScale>();
            TweenScale ts2 = cardItem.GetComponent<TweenScale>();
            // A scale of (0,1,1) is the edge-on pose. Cards flip by scaling x, and one side hands
            // over to the other at zero width.
            var to1 = new Vector3(0f, 1f, 1f);
            var to2 = new Vector3(0.8f, 0.8f, 1f);
            ts1.ResetToBeginning();
            ts2.ResetToBeginning();
            if (isOpen)
            {
                // Opening shrinks the back from 1 to edge-on, then grows the item from edge-on to
                // 0.8, hides the back and sends a copy of the icon to the bag.
                topCard.transform.localScale = ts1.from = Vector3.one;
                ts1.to = to1;
                cardItem.transform.localScale = ts2.from = to1;
                ts2.to = to2;
                // The final true makes the handler one-shot, so repeated flips of a card do not
                // pile up callbacks on the tween.
                EventDelegate.Add(ts1.onFinished, () =>
                {
                    ts2.PlayForward();
                    topCard.SetActive(false);
                    moveItemToBag(NGUITools.FindInChild<UISprite>(cardItem, "icon"), index);
                }, true);
                ts1.PlayForward();
            }
            else
            {
                // Closing runs in reverse: the item shrinks from 1 to edge-on, and then the back
                // grows from edge-on to 1.
                topCard.transform.localScale = ts1.from = to1;
                ts1.to = Vector3.one;
                cardItem.transform.localScale = ts2.from = Vector3.one;
                ts2.to = to1;
                EventDelegate.Add(ts2.onFinished, () =>
                {
                    ts1.PlayForward();
                }, true);
                ts2.PlayForward();
            }
        }

        private void onClickBtnStart(GameObject go)
        {
            for (int i = 0; i < cardsItemCount; i++)
            {
                // The resting positions are saved before anything moves, so the rise coroutine can
                // send each card back to its own spot by index.
                list_cardItemPos.Add(cards[i].transform.localPosition);
            }
            isPlayStartAnima = true;
            btn_start.isEnabled = false;
            btn_flash.isEnabled = false;
            playTask = CoroutineManager.StartCoroutine(playStartAnimation(), true);
        }

        private void onClickBtnFlash(GameObject go)
        {
            // The refresh price is the first diam entry of row 4794. The request is only sent
            // after the player confirms.
            SysPriceVo sys_priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4794);
            ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("DivinationView_1100"), sys_priceVo.diam[0]),
                "DIVINATION_FLASH", () =>
                    {
                        Singleton<DivinationControl>.Instance.request_79_3();
                    });
        }
        private void onClickBtnReset(GameObject go)
        {
            // The reset price is the first diam entry of row 4795; its request is likewise gated
            // by confirm.
            SysPriceVo sys_priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4795);
            ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("DivinationView_1200"), sys_priceVo.diam[0]),
                "DIVINATION_RESET", () =>
                {
                    Singleton<DivinationControl>.Instance.request_79_4();
                });
        }

        /// <summary>
        /// 显示卡片开始动画
        /// </summary>
        /// <returns></returns>
        IEnumerator playStartAnimation()
        {
            // All cards are closed first, and a one-second wait lets the close tweens finish.
            for (var i = 0; i < cardsItemCount; i++)
            {
                closeOneCard(cards[i]);
            }
            yield return new WaitForSeconds(1);//待卡片关闭后进行播放
            // The rise starts 1.8 s after the drop begins. The drop delays add up to 0.78 s, plus
            // a final 0.1 s tween, so every card has landed by then.
            task1 = CoroutineManager.StartCoroutine(playCardsAnimation(true), true);
            yield return new WaitForSeconds(1.8f);
            task2 = CoroutineManager.StartCoroutine(playCardsAnimation(false), true);
            // With isPlayStartAnima now true, updateDiam hides start and refresh even while the
            // draw count is still 0.
            updateDiam();
        }

        /// <summary>
        /// 播放卡片的下降或上升动画
        /// </summary>
        /// <param name="isSendCard"></param>
        /// <returns></returns>
        IEnumerator playCardsAnimation(bool isSendCard)
        {
            float time = 0.13f;
            for (int index = 0; index < cardsItemCount; index++)
            {
                // The delay drops by 0.01 before each card: 0.12 s for the first and 0.01 s for
                // the twelfth, so later cards follow faster.
                time = time - 0.01f;
                yield return new WaitForSeconds(time);
                Vector3 pos;
                if (isSendCard)
                {
                    // All cards drop to the same point. On the way back, each goes to the position
                    // saved for its index in onClickBtnStart.
                    pos = new Vector3(0, -240, 0);
                }
                else
                {
                    pos = list_cardItemPos[index];
                }
                TweenPosition.Begin(cards[index], 0.1f, pos);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            cards.Clear();
            list_cardItemPos.Clear();

            // Stops any running task, so no coroutine keeps driving tweens or labels after the
            // view closes.
            if (playTask != null) CoroutineManager.StopCoroutine(playTask);
            if (task1 != null) CoroutineManager.StopCoroutine(task1);
            if (task2 != null) CoroutineManager.StopCoroutine(task2);
            if (effectTask != null) CoroutineManager.StopCoroutine(effectTask);
        }

        /// <summary>
        /// 物品移动到背包位置
        /// </summary>
        /// <param name="icon"></param>
        /// <param name="index"></param>
        private void moveItemToBag(UISprite icon, int index)
        {
            // The icon is copied so the card keeps its own icon while the copy flies away.
            UISprite tempIcon = UnityEngine.Object.Instantiate(icon, icon.transform.localPosition, icon.transform.localRotation) as UISprite;
            tempIcon.transform.parent = cloneParent.transform;
            tempIcon.transform.localScale = Vector3.one;
            // The world position is set after reparenting, so the copy starts exactly over the
            // card icon.
            tempIcon.transform.position = icon.transform.position;
            TweenPosition tpos = tempIcon.gameObject.AddComponent<TweenPosition>();
            tpos.from = tempIcon.transform.localPosition;
            // The bag button's world position is converted into cloneParent's local space, because
            // TweenPosition works in local coordinates.
            Vector3 to = cloneParent.transform.InverseTransformPoint(Singleton<MainTopRightView>.Instance.btnBeibao.transform.position);
            tpos.to = to;
            TweenScale ts = tempIcon.gameObject.AddComponent<TweenScale>();
            ts.from = Vector3.one;
            ts.to = new Vector3(0.4f, 0.4f, 0);
            tpos.PlayForward();
            EventDelegate.Add(tpos.onFinished, () =>
            {
                UnityEngine.Object.Destroy(tempIcon);
            });
        }

        public override void OnReConnect()
        {
            // A reconnect closes the panel instead of reconciling the card state in place.
            CloseView();
        }
    }
}
