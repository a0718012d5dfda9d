/*
 * Drives a panel that lists configured loops; each loop has numbered points the player opens,
 * levels up, and awakens at full level, and a locked loop can be unlocked as a whole. Opening the
 * panel asks the control singleton for loop data and shows a waiting view. When the loop model
 * raises dataUpdated with code 1, the panel draws the loop (ShowCriclePoint) and then the selected
 * point (ShowPointInfo); goods updates redraw the point so cost counts stay current. The selection
 * lives in selectLoopId and selectPointId, and every navigation path changes them and then
 * redraws. Before an upgrade is sent, CheckGoodsEnough walks the cost rows one at a time, with
 * optional auto-buy; in every member a set static XLua DelegateBridge runs in place of the C#
 * body.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using com.game.manager;
using com.game.utils;
using com.game.consts;
using com.game.vo;
using com.game.data;
using Com.Game.Module.Role;
using Proto;
using com.game.module.test;
using com.game.module.Mall;
using Com.Game.Module.Waiting;
using com.game.module.Achievement;
using com.game.Public.Confirm;
using com.game.module.effect;
using Com.Game.Module.Manager;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.game.module.MagicLoop
{
    class MagicLoopView : BaseView<MagicLoopView>
    {
        public MagicLoopView()
        {
            // The bridge check runs on construction, before Init, so a Lua delegate can act on the
            // new instance.
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
            }
        }

        private Button btnUpgrade;
        private Button btnUnlock;
        private UIWidgetContainer moreLab;
        private Button btnLeft;
        private Button btnRight;
        private UILabel txtName;
        private UIProgressBar progressBar;
        private UILabel txtProgress;
        /// <summary>
        /// Its sprite name comes from the loop config's patern field in ShowCriclePoint.
        /// </summary>
        private UISprite sprLoop;  //灵之循，用于服饰图形

        /// <summary>
        /// 属性说明
        /// </summary>
        private UILabel txtCurProp;
        private UILabel txtNextProp;
        private UILabel txtAwakeSuccess;
        private UILabel txtAwakeattr;

        /// <summary>
        /// Four rows found in Init under children named 1 to 4; a row's position matches both the
        /// cost row index and the AutoBuyItems index.
        /// </summary>
        private List<GameObject> costItems;
        /// <summary>
        /// Held in id order, so points[k-1] is point id k; ids start at 1 to match selectPointId.
        /// </summary>
        private List<GameObject> points;

        private GameObject costObj;//升级大花费区域（包含标题）

        /// <summary>
        /// Stays 0 until the first loop data arrives, when DataUpdated sets it to 1; list toggle k
        /// maps to loop k+1.
        /// </summary>
        private ushort selectLoopId;//选中的灵之循
        /// <summary>
        /// 1-based and reset to 1 whenever the loop changes.
        /// </summary>
        private byte selectPointId = 1;//选中的灵之点

        private GameObject infoObj;//属性区域
        private GameObject unlockObj;//未开放区域
        private GameObject unopenObj;//点的未开放区域(点在，但未开发)
        private GameObject awakenObj;//觉醒区域

        /// <summary>
        /// Both effects are created lazily on open and destroyed and nulled on close, so each open
        /// creates them again.
        /// </summary>
        private GameObject _bgEffect;
        private GameObject _selectEff;

        private GameObject _background; //按钮背景底图
        private GameObject _selectEffect; //选中特效容器
        private UIToggle awakeAutoBuy;

        //神索栏
        private GameObject shensuolan;
        private Button btn_shensuo;
        private UIGrid shensuogrid;
        private GameObject shensuoItem;

        /// <summary>
        /// State shared by one upgrade attempt: UpgradeOnClick fills costItemIds and resets the
        /// other two, CheckGoodsEnough advances checkIndex and collects auto-bought goods ids, and
        /// Upgrade sends autoBuyGoods.
        /// </summary>
        private uint[][] costItemIds;
        private List<uint> autoBuyGoods;
        private int checkIndex;
        #region override
        public override int panelID
        {
            get
            {
                if (__Hotfix0_get_panelID != null)
                {
                    return __Hotfix0_get_panelID.__Gen_Delegate_Imp57(this);
                }
                // Fixed id, the same number Init passes to the rules window.
                return 372;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                if (__Hotfix0_get_IsShowMoney != null)
                {
                    return __Hotfix0_get_IsShowMoney.__Gen_Delegate_Imp34(this);
                }
                return true;
            }
        }

        protected override void Init()
        {
            if (__Hotfix0_Init != null)
            {
                __Hotfix0_Init.__Gen_Delegate_Imp16(this);
                return;
            }
            btn_shensuo = FindInChild<Button>("right/liebiao/btn_shensuo");
            btn_shensuo.onClick = delegate (GameObject o)
            {
                // Shows or hides the loop list; the underscore sprites mark the collapsed state,
                // the same pair State restores after a pick.
                if (shensuolan.activeSelf)
                {
                    shensuolan.SetActive(false);
                    btn_shensuo.background.spriteName = "shensuo3_";
                    btn_shensuo.highLight.spriteName = "shensuo4_";
                }
                else
                {
                    shensuolan.SetActive(true);
                    btn_shensuo.background.spriteName = "shensuo5";
                    btn_shensuo.highLight.spriteName = "shensuo6";
                }
            };
            shensuolan = FindChild("right/liebiao/shensuolan");
            shensuolan.SetActive(false);
            shensuogrid = FindInChild<UIGrid>("right/liebiao/shensuolan/skillScrollView/Grid");
            // After the grid lays out its children the scroll view resets its position, so items
            // added by ShenSuoReast land in range.
            shensuogrid.onReposition = FindInChild<UIScrollView>("right/liebiao/shensuolan/skillScrollView").ResetPosition;
            // Child 0 is both the template copied by ShenSuoReast and the first list item, which
            // ShenSuoReast finds by name and reuses.
            shensuoItem = FindChild("right/liebiao/shensuolan/skillScrollView/Grid/0");
            FindInChild<Button>("left/help").onPress = (go, state) => { global::com.game.Public.Rules.RulesView.instance.ShowWindow(372, null); };
            moreLab = FindInChild<UIWidgetContainer>("left/target");
            moreLab.onClick = MoreOnClick;

            btnLeft = FindInChild<Button>("left/btnLeft");
            btnRight = FindInChild<Button>("left/btnRight");

            btnUpgrade = FindInChild<Button>("right/info/btn_upgrade");
            btnUnlock = FindInChild<Button>("right/unlock/btn_unlock");

            btnLeft.onClick = LeftOnClick;
            btnRight.onClick = RightOnClick;
            btnLeft.SetActive(false);
            btnRight.SetActive(false);

            btnUpgrade.onClick = UpgradeOnClick;
            btnUnlock.onClick = UnlockOnClick;

            // The info panel starts shown and the unlock, unopen and awaken areas hidden;
            // ShowPointInfo sets them per selection.
            infoObj = FindChild("right/info");
            infoObj.SetActive(true);
            unlockObj = FindChild("right/unlock");
            unopenObj = FindChild("right/info/unopen");
            unlockObj.SetActive(false);
            unopenObj.SetActive(false);
            awakenObj = FindChild("right/info/awaken");
            awakenObj.SetActive(false);

            txtName = FindInChild<UILabel>("right/name");
            txtProgress = FindInChild<UILabel>("right/info/progress/value");
            progressBar = FindInChild<UIProgressBar>("right/info/progress");
            sprLoop = FindInChild<UISprite>("left/circle");

            txtCurProp = FindInChild<UILabel>("right/info/prop/curProp/value");
            txtNextProp = FindInChild<UILabel>("right/info/prop/nextProp/value");
            txtAwakeSuccess = FindInChild<UILabel>("right/info/awaken/used/able");

            awakeAutoBuy = FindInChild<UIToggle>("right/info/awaken/used/autoBuy");
            txtAwakeattr = FindInChild<UILabel>("right/info/awaken/awakeInfo/value");

            costItems = new List<GameObject>();
            // Each cost row's autoBuy toggle starts from the model's stored flag, so the choice
            // persists across panel opens.
            for (int i = 1; i <= 4; i++)
            {
                GameObject item = FindChild("right/info/costs/" + i);
                costItems.Add(item);
                UIToggle toggle = NGUITools.FindInChild<UIToggle>(item, "autoBuy");
                toggle.value = Singleton<MagicLoopMode>.Instance.AutoBuyItems[i - 1];
                toggle.onStateChange = (b) =>
                {
                    // The row is read from UIToggle.current's parent name instead of capturing i;
                    // a row named 3 writes AutoBuyItems[2].
                    int index = int.Parse(UIToggle.current.transform.parent.name);
                    Singleton<MagicLoopMode>.Instance.AutoBuyItems[index - 1] = b;
                };
            }
            costObj = FindChild("right/info/costs");

            points = new List<GameObject>();
            // Collects points/1, points/2 and onward until the first missing name, so the count
            // follows the prefab and a gap in numbering ends the list.
            int n = 0;
            while (true)
            {
                n++;
                GameObject point = FindChild("left/circle/points/" + n);
                if (point == null) break;
                points.Add(point);
            }

            _background = FindChild("left/background");
            // Container for the selection effect; ShowPointInfo moves it onto the selected point.
            _selectEffect = FindChild("left/circle/points/30084");//选中特效容器
        }

        protected override void HandleAfterOpenView()
        {
            if (__Hotfix0_HandleAfterOpenView != null)
            {
                __Hotfix0_HandleAfterOpenView.__Gen_Delegate_Imp16(this);
                return;
            }
            // The list is rebuilt from config on each open, before the data request, whose answer
            // is drawn by DataUpdated on code 1.
            ShenSuoReast();
            Singleton<MagicLoopControl>.Instance.requestMagicLoopInfo();
            Singleton<WaitingView>.Instance.OpenView(true);

            if (_bgEffect == null)
            {
                // Loading is asynchronous; if the panel was closed or destroyed before the
                // callback, the new object is destroyed instead of kept.
                EffectMgr.Instance.CreateUIEffect("30085", Vector3.zero, null, true, delegate (GameObject go)
                {
                    if (gameObject == null || !IsOpened)
                    {
                        Object.Destroy(go);
                    }
                    else
                    {
                        _bgEffect = go;
                        _bgEffect.transform.parent = _background.transform;
                        _bgEffect.transform.localPosition = Vector3.zero;
                        _bgEffect.transform.localScale = Vector3.one;
                        _bgEffect.transform.localRotation = Quaternion.identity;
                        // Shown only when CheckAllPointMax holds for the selected loop;
                        // ShowCriclePoint sets this again on each redraw in case data arrives
                        // after the effect.
                        _bgEffect.SetActive(Singleton<MagicLoopMode>.Instance.CheckAllPointMax(selectLoopId));
                    }
                });
            }

            //添加选中特效
            if (_selectEff == null)
            {
                // Unlike the background effect, this one is loaded as an asset and a copy is
                // instantiated under the container.
                string url = UrlUtils.GetUIEffectUrl("30084");
                AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject go)
                {
                    if (gameObject == null || !IsOpened)
                    {
                        Object.Destroy(go);
                    }
                    else
                    {
                        _selectEff = GameObject.Instantiate(go) as GameObject;
                        _selectEff.transform.parent = _selectEffect.transform;
                        _selectEff.transform.localPosition = Vector3.zero;
                        _selectEff.transform.localScale = Vector3.one;
                        // Put on the Viewport layer, like the point effects in ShowPointEffect.
                        NGUITools.SetLayer(_selectEff, LayerMask.NameToLayer("Viewport"));
                        _selectEff.SetActive(true);
                    }
                });
            }
        }


        /// <summary>
        /// 神索样板的生成
        /// </summary>
        private void ShenSuoReast()
        {
            if (__Hotfix0_ShenSuoReast != null)
            {
                __Hotfix0_ShenSuoReast.__Gen_Delegate_Imp16(this);
                return;
            }
            // One toggle per loop config entry, named by index 0 to n-1; State turns that name
            // back into a loop id by adding 1, and children beyond the config count are left as
            // they are.
            List<SysMagicLoopListVo> serrch = BaseDataMgr.instance.GetDataListByType<SysMagicLoopListVo>();
            for (int i = 0; i < serrch.Count; i++)
            {
                var x = shensuogrid.FindChild(i.ToString());
                if (x == null)//没有找到的话，就生成一个
                {
                    x = NGUITools.AddChild(shensuogrid.gameObject, shensuoItem);
                    x.name = i.ToString();
                }
                // Plain assignment replaces the handler, so repeated opens do not stack handlers.
                x.GetComponent<UIToggle>().onStateChange = State;//赋值
                NGUITools.FindInChild<UILabel>(x, "select/Label").text = serrch[i].name;
                NGUITools.FindInChild<UILabel>(x, "Label").text = serrch[i].name;
            }
        }

        /// <summary>
        /// 神索栏里面点击后的动作
        /// </summary>
        /// <param name="state"></param>
        private void State(bool state)
        {
            if (__Hotfix0_State != null)
            {
                __Hotfix0_State.__Gen_Delegate_Imp42(this, state);
                return;
            }
            // Toggle groups also report the item being turned off; only the item turned on acts.
            if (state)
            {
                shensuolan.SetActive(false);
                btn_shensuo.background.spriteName = "shensuo3_";
                btn_shensuo.highLight.spriteName = "shensuo4_";
                // Toggle named 2 selects loop 3.
                selectLoopId = (ushort)(ushort.Parse(UIToggle.current.name) + 1);
                // The loop is drawn before the point so ShowPointInfo reads the new loop, and the
                // point resets to 1, the first entry in points.
                ShowCriclePoint();
                selectPointId = 1;
                ShowPointInfo();
            }
        }

        private void MoreOnClick(GameObject go)
        {
            if (__Hotfix0_MoreOnClick != null)
            {
                __Hotfix0_MoreOnClick.__Gen_Delegate_Imp29(this, go);
                return;
            }
            // Opens the reward view with the current loop id.
            Singleton<MagicLoopRewardView>.Instance.OpenView(selectLoopId);
        }

        private void LeftOnClick(GameObject go)
        {
            if (__Hotfix0_LeftOnClick != null)
            {
                __Hotfix0_LeftOnClick.__Gen_Delegate_Imp29(this, go);
                return;
            }
            // Moves only if a config entry exists for the neighbouring id; if the lookup for
            // selectLoopId - 1 finds nothing, the click does nothing.
            SysMagicLoopListVo loopVo = BaseDataMgr.instance.GetDataById<SysMagicLoopListVo>((uint)(selectLoopId - 1));
            if (loopVo != null)
            {
                selectLoopId--;
                ShowCriclePoint();
                selectPointId = 1;
                ShowPointInfo();
            }
        }

        private void RightOnClick(GameObject go)
        {
            if (__Hotfix0_RightOnClick != null)
            {
                __Hotfix0_RightOnClick.__Gen_Delegate_Imp29(this, go);
                return;
            }
            // Same rule as the left arrow, looking up selectLoopId + 1 before moving.
            SysMagicLoopListVo loopVo = BaseDataMgr.instance.GetDataById<SysMagicLoopListVo>((uint)(selectLoopId + 1));
            if (loopVo != null)
            {
                selectLoopId++;
                ShowCriclePoint();
                selectPointId = 1;
                ShowPointInfo();
            }
        }

        private void UpgradeOnClick(GameObject go)
        {
            if (__Hotfix0_UpgradeOnClick != null)
            {
                __Hotfix0_UpgradeOnClick.__Gen_Delegate_Imp29(this, go);
                return;
            }
            // Takes the cost rows for the point's current level: at level 3 it reads
            // loopInfo.cost[3], each row being goods id then count. ShowPointInfo hides the button
            // for unopened points, so point is expected non-null here.
            SysMagicLoopVo loopInfo = BaseDataMgr.instance.GetSysMagicLoopVo(selectLoopId, selectPointId);
            PCustomDataType.PMagicPoint point = Singleton<MagicLoopMode>.Instance.GetMagicPointInfo(selectLoopId, selectPointId);
            costItemIds = loopInfo.cost[point.lvl];
            autoBuyGoods = new List<uint>();
            // Starts at -1 because CheckGoodsEnough increments before reading.
            checkIndex = -1;
            CheckGoodsEnough();
        }

        private void CheckGoodsEnough()
        {
            if (__Hotfix0_CheckGoodsEnough != null)
            {
                __Hotfix0_CheckGoodsEnough.__Gen_Delegate_Imp16(this);
                return;
            }
            // Each call checks one row, then recurses, waits on the auto-buy confirm, or stops.
            // With rows [[a,5],[b,2]], 3 of a and AutoBuyItems[0] on, row 0 opens auto-buy; its
            // confirm adds a and checks row 1; with 2 of b that passes, checkIndex reaches 2,
            // equal to Length, and Upgrade runs.
            checkIndex++;
            if (checkIndex >= costItemIds.Length)
            {
                Upgrade();
                return;
            }
            uint goodsId = costItemIds[checkIndex][0];
            var myItem = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
            bool isntEnough = myItem < costItemIds[checkIndex][1];
            if (isntEnough && Singleton<MagicLoopMode>.Instance.AutoBuyItems[checkIndex])
            {
                // The key carries the row index, so the second row uses magic_loop_upgrade1; the
                // chain resumes only from the confirm callback.
                Singleton<MallMode>.Instance.ShowAutoBuyView(goodsId, "magic_loop_upgrade" + checkIndex, false, () =>
                {
                    autoBuyGoods.Add(goodsId);
                    CheckGoodsEnough();
                }, null);
            }
            else if (isntEnough && !Singleton<MagicLoopMode>.Instance.AutoBuyItems[checkIndex])
            {
                // Short with auto-buy off: the guide view opens and the chain stops, so no upgrade
                // request is sent.
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
            }
            else
            {
                CheckGoodsEnough();
            }
        }

        private void Upgrade()
        {
            if (__Hotfix0_Upgrade != null)
            {
                __Hotfix0_Upgrade.__Gen_Delegate_Imp16(this);
                return;
            }
            // The waiting view is tied to the button while the request is pending; the panel
            // redraws when the model raises code 1.
            Singleton<WaitingView>.Instance.DelayOpenView(btnUpgrade);
            Singleton<MagicLoopControl>.Instance.requestMagicLoopUpgrade(selectLoopId, selectPointId, autoBuyGoods);
        }

        private void UnlockOnClick(GameObject go)
        {
            if (__Hotfix0_UnlockOnClick != null)
            {
                __Hotfix0_UnlockOnClick.__Gen_Delegate_Imp29(this, go);
                return;
            }
            // Unlock is sent directly; ShowPointInfo has already enabled this button only when
            // CheckConditionOk passed.
            Singleton<WaitingView>.Instance.DelayOpenView(btnUnlock);
            Singleton<MagicLoopControl>.Instance.requestMagicLoopUnlock(selectLoopId);
        }

        protected override void HandleBeforeCloseView()
        {
            if (__Hotfix0_HandleBeforeCloseView != null)
            {
                __Hotfix0_HandleBeforeCloseView.__Gen_Delegate_Imp16(this);
                return;
            }
            // Destroyed and nulled so the null checks in HandleAfterOpenView create fresh effects
            // on the next open; the async callbacks there also check IsOpened in case a load
            // finishes after close.
            if (_bgEffect != null)
            {
                Object.Destroy(_bgEffect);
                _bgEffect = null;
            }
            if (_selectEff != null)
            {
                Object.Destroy(_selectEff);
                _selectEff = null;
            }
        }
        #endregion

        #region 数据处理

        public override void RegisterUpdateHandler()
        {
            if (__Hotfix0_RegisterUpdateHandler != null)
            {
                __Hotfix0_RegisterUpdateHandler.__Gen_Delegate_Imp16(this);
                return;
            }
            // Must stay paired with CancelUpdateHandler so the models do not keep calling a closed
            // view.
            Singleton<MagicLoopMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += updateItem;
        }

        public override void CancelUpdateHandler()
        {
            if (__Hotfix0_CancelUpdateHandler != null)
            {
                __Hotfix0_CancelUpdateHandler.__Gen_Delegate_Imp16(this);
                return;
            }
            Singleton<MagicLoopMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= updateItem;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (__Hotfix0_DataUpdated != null)
            {
                __Hotfix0_DataUpdated.__Gen_Delegate_Imp44(this, sender, code);
                return;
            }
            // Only the loop model's code 1 redraws; other senders and codes are ignored.
            if (sender == Singleton<MagicLoopMode>.Instance)
            {
                if (code == 1)
                {
                    // The first data defaults the view to loop 1, while later updates keep the
                    // player's choice.
                    if (selectLoopId == 0)
                    {
                        selectLoopId = 1;
                    }

                    ShowCriclePoint();
                    ShowPointInfo();
                }
            }
        }

        private void updateItem(object sender, int code)
        {
            if (__Hotfix0_updateItem != null)
            {
                __Hotfix0_updateItem.__Gen_Delegate_Imp44(this, sender, code);
                return;
            }
            // Any bag update redraws the point so cost counts and the awaken item count are
            // current.
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                ShowPointInfo();
            }
        }

        #endregion

        #region 界面显示

        /// <summary>
        /// 显示循圈，id是1-9
        /// </summary>
        private void ShowCriclePoint()
        {
            if (__Hotfix0_ShowCriclePoint != null)
            {
                __Hotfix0_ShowCriclePoint.__Gen_Delegate_Imp16(this);
                return;
            }
            // Kept in sync on every redraw, since the background effect may have loaded before the
            // data.
            if (_bgEffect != null) _bgEffect.SetActive(Singleton<MagicLoopMode>.Instance.CheckAllPointMax(selectLoopId));

            SysMagicLoopListVo preLoop = BaseDataMgr.instance.GetDataById<SysMagicLoopListVo>((uint)(selectLoopId - 1));
            SysMagicLoopListVo nextLoop = BaseDataMgr.instance.GetDataById<SysMagicLoopListVo>((uint)(selectLoopId + 1));
            // Requires a config entry and a dicLoopPoints entry for selectLoopId; loopVo is
            // dereferenced without a check.
            SysMagicLoopListVo loopVo = BaseDataMgr.instance.GetDataById<SysMagicLoopListVo>((uint)(selectLoopId + 0));

            sprLoop.spriteName = loopVo.patern;//配置灵的图片
            txtName.text = loopVo.name; //标题赋值
            HashSet<byte> loopPoints = Singleton<MagicLoopMode>.Instance.dicLoopPoints[selectLoopId];
            for (byte i = 1; i <= points.Count; i++)
            {
                GameObject point = points[i - 1];
                // Point id i shows only if the loop's point set holds it; a shown point gets the
                // mf_dian sprite until opened and an empty sprite name once opened.
                if (loopPoints.Contains(i))
                {
                    point.SetActive(true);
                    UISprite spr = point.GetComponent<UISprite>();
                    PCustomDataType.PMagicPoint pointInfo = Singleton<MagicLoopMode>.Instance.GetMagicPointInfo(selectLoopId, i);
                    if (pointInfo == null)//尚未开通显示底板
                    {
                        spr.spriteName = "mf_dian";
                    }
                    else
                    {
                        spr.spriteName = string.Empty;
                    }
                    // Assigning the same method each redraw replaces the handler rather than
                    // stacking it.
                    point.GetComponent<UIWidgetContainer>().onClick = PointOnClick;
                }
                else
                {
                    point.SetActive(false);
                }
                // Called for hidden points too, so an effect left from the previous loop is
                // removed.
                ShowPointEffect(point, i);
            }
        }

        /// <summary>
        /// 显示点的特效
        /// </summary>
        /// <param name="point"></param>
        private void ShowPointEffect(GameObject point, byte pointId)
        {
            if (__Hotfix0_ShowPointEffect != null)
            {
                __Hotfix0_ShowPointEffect.__Gen_Delegate_Imp183(this, point, pointId);
                return;
            }
            // Any previous r_effect child is removed first; then a point at level 10 or above gets
            // one effect when isAwaken is true and the other otherwise.
            GameObject eff = NGUITools.FindChild(point, "r_effect");
            PCustomDataType.PMagicPoint beanInfo = Singleton<MagicLoopMode>.Instance.GetMagicPointInfo(selectLoopId, pointId);

            if (eff != null)
            {
                Object.DestroyObject(eff);
            }
            if (beanInfo != null)
            {
                if (beanInfo.lvl >= 10)
                {
                    bool isAwaken = Singleton<MagicLoopMode>.Instance.isAwaken(selectLoopId, pointId);
                    string url = UrlUtils.GetUIEffectUrl(isAwaken ? "30095" : "30083");
                    AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject obj1)
                    {
                        // The load is asynchronous; if the panel closed or the point is gone, the
                        // loaded object is hidden and destroyed.
                        if (!IsOpened || point == null)
                        {
                            if (obj1 != null)
                            {
                                obj1.SetActive(false);
                                Object.Destroy(obj1);
                            }
                            return;
                        }

                        if (obj1 != null)
                        {
                            eff = Object.Instantiate(obj1) as GameObject;
                            CommonEffectControler.DoGameObject(eff, url);
                            eff.SetActive(false);
                            // Local scale is saved before reparenting and restored after, because
                            // setting transform.parent keeps the world scale and would change the
                            // local one.
                            Vector3 localScale = eff.transform.localScale;
                            eff.transform.parent = point.transform;

                            eff.transform.localPosition = Vector3.zero;
                            eff.transform.localScale = localScale;
                            eff.transform.localEulerAngles = Vector3.zero;
                            eff.SetActive(true);
                            // This name is what the next call searches for to remove it.
                            eff.name = "r_effect";
                            NGUITools.SetLayer(eff, LayerMask.NameToLayer("Viewport"));
                        }

                    });
                }
            }
        }

        /// <summary>
        /// 检查特定条件
        /// </summary>
        /// <returns></returns>
        private bool CheckConditionOk(uint[] unlock)
        {
            if (__Hotfix0_CheckConditionOk != null)
            {
                return __Hotfix0_CheckConditionOk.__Gen_Delegate_Imp39(this, unlock);
            }
            // unlock[0] is the condition type and unlock[1] its value. Type 1 passes when the
            // player level is at least the value, so level 30 against [1,25] passes. Type 2 passes
            // when that achievement id is in any entry's doList or doneList. Any other type
            // returns false.
            bool result = false;
            if (unlock[0] == 1)//人物等级
            {
                result = MeVo.instance.Level >= unlock[1];
            }
            else if (unlock[0] == 2)//完成成就
            {
                AchieveAchieveMsg_37_1 msg = Singleton<AchievementMode>.Instance.Info;
                for (int i = 0; i < msg.list.Count; i++)
                {
                    if (msg.list[i].doList.Contains(unlock[1]) || msg.list[i].doneList.Contains(unlock[1]))
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 显示选中点详细信息
        /// </summary>
        private void ShowPointInfo()
        {
            if (__Hotfix0_ShowPointInfo != null)
            {
                __Hotfix0_ShowPointInfo.__Gen_Delegate_Imp16(this);
                return;
            }
            // Moves the selection effect onto the selected point; selectPointId must be between 1
            // and points.Count.
            _selectEffect.transform.localPosition = points[selectPointId - 1].transform.localPosition;

            PCustomDataType.PMagicLoop loopData = Singleton<MagicLoopMode>.Instance.GetMagicLoopInfo(selectLoopId);
            SysMagicLoopListVo loopConfig = BaseDataMgr.instance.GetDataById<SysMagicLoopListVo>((uint)selectLoopId);
            // No loop data means the loop is locked: the unlock panel replaces the info panel and
            // the method returns early.
            if (loopData == null)
            {
                infoObj.SetActive(false);
                unlockObj.SetActive(true);
                NGUITools.FindInChild<UILabel>(unlockObj, "none").text = Singleton<MagicLoopMode>.Instance.GetUnlockCondition(loopConfig.unlock);
                // The button is enabled only when CheckConditionOk passes; the cost shows either
                // way.
                btnUnlock.isEnabled = CheckConditionOk(loopConfig.unlock);
                // Here cost is a money type followed by an amount, unlike the per-level goods rows
                // in the point config.
                StoreShopConst.MoneyType moneyType = (StoreShopConst.MoneyType)loopConfig.cost[0];
                NGUITools.FindInChild<UISprite>(unlockObj, "jb").spriteName = StoreShopConst.getMoneyIconByMoneyType(moneyType);
                NGUITools.FindInChild<UILabel>(unlockObj, "jb/moneyValue").text = loopConfig.cost[1].ToString();
                string str = LanguageManager.GetWord("MagicLoopView_400");

                // Appends one line per unlock attribute, each [property id, value], after the
                // heading text.
                for (int i = 0; i < loopConfig.unlock_attr.Length; i++)
                {
                    str += VoUtils.RoleAttrFormat((PropertyConst)loopConfig.unlock_attr[i][0], loopConfig.unlock_attr[i][1], false, true, false, "：") + "\n";
                }
                NGUITools.FindInChild<UILabel>(unlockObj, "unlockattr").text = str;
                return;
            }

            unlockObj.SetActive(false);
            infoObj.SetActive(true);
            PCustomDataType.PMagicPoint magicPoint = Singleton<MagicLoopMode>.Instance.GetMagicPointInfo(selectLoopId, selectPointId);
            SysMagicLoopVo magicLoopVo = BaseDataMgr.instance.GetSysMagicLoopVo(selectLoopId, selectPointId);

            // Unopened point: the upgrade button is hidden and the unopen overlay is shown, while
            // the info below still draws at level 0.
            if (magicPoint == null)
            {
                btnUpgrade.SetActive(false);
                unopenObj.SetActive(true);
            }
            else
            {
                btnUpgrade.SetActive(true);
                unopenObj.SetActive(false);
            }

            byte lvl = magicPoint != null ? (byte)magicPoint.lvl : (byte)0;
            // Progress is out of a fixed 10: level 3 gives 0.3 and the text 3/10.
            progressBar.value = ((float)lvl) / 10;
            txtProgress.text = lvl + "/" + 10;

            if (lvl > 0)
            {
                // attr holds one row per level, so level L shows attr[L-1] as current and attr[L]
                // as next; level 0 shows no current text.
                uint[] curAttr = magicLoopVo.attr[magicPoint.lvl - 1];
                txtCurProp.text = VoUtils.RoleAttrFormat((PropertyConst)curAttr[0], curAttr[1], false, true, false, "：");
            }
            else
            {
                txtCurProp.text = string.Empty;
            }

            // Full level when lvl equals the number of attr rows; with 10 rows, level 10 hides the
            // cost rows and switches to awakening.
            if (lvl == magicLoopVo.attr.Length) //满级
            {
                txtNextProp.text = string.Empty;
                btnUpgrade.FindInChild<UILabel>("label").text = LanguageManager.GetWord("MagicLoopView_800");
                costObj.SetActive(false);

                awakenObj.SetActive(true);
                uint[] awakenAttr = magicLoopVo.awake_attr;
                txtAwakeattr.text = VoUtils.RoleAttrFormat((PropertyConst)awakenAttr[0], awakenAttr[1], false, true, false, "：");
                // awake_possibility is divided by 100 before the percent sign, so 2500 shows as
                // 25%.
                txtAwakeSuccess.text = LanguageManager.GetWord("MagicLoopView_900") + magicLoopVo.awake_possibility / 100 + "%";
                // Already awakened: the button is disabled and the awaken cost area is hidden.
                if (magicPoint.isAwake)
                {
                    btnUpgrade.isEnabled = false;
                    NGUITools.FindChild(awakenObj, "used").SetActive(false);
                }
                else
                {
                    btnUpgrade.isEnabled = true;
                    NGUITools.FindChild(awakenObj, "used").SetActive(true);
                    // The count is read at draw time; updateItem redraws on goods updates, which
                    // assigns a new lambda with a fresh count.
                    var itemNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(magicLoopVo.awake_cost[0]);
                    // Swaps the upgrade handler for an awaken handler; the other branch assigns
                    // UpgradeOnClick again, so moving to a point below full level restores normal
                    // upgrading.
                    btnUpgrade.onClick = e =>
                    {
                        // Enough items sends the request with false; otherwise, with the auto-buy
                        // toggle on, the request is sent with true after the purchase is
                        // confirmed; otherwise the guide view opens.
                        if (itemNum >= magicLoopVo.awake_cost[1])
                        {
                            Singleton<MagicLoopControl>.Instance.requestAwaken(selectLoopId, selectPointId, false);
                        }
                        else if (awakeAutoBuy.value)
                        {
                            Singleton<MallMode>.Instance.ShowAutoBuyView(magicLoopVo.awake_cost[0], "magic_loop_awaken", true, () =>
                            {
                                Singleton<MagicLoopControl>.Instance.requestAwaken(selectLoopId, selectPointId, true);
                            }, null);
                        }
                        else
                        {
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(magicLoopVo.awake_cost[0]);
                        }
                    };

                    ShowCostItem(NGUITools.FindChild(awakenObj, "used"), magicLoopVo.awake_cost[0], magicLoopVo.awake_cost[1]);
                }
            }
            else
            {
                uint[] nextProp = magicLoopVo.attr[lvl];
                txtNextProp.text = VoUtils.RoleAttrFormat((PropertyConst)nextProp[0], nextProp[1], false, true, false, "：");
                btnUpgrade.FindInChild<UILabel>("label").text = LanguageManager.GetWord("MagicLoopView_1000");
                btnUpgrade.isEnabled = true;
                btnUpgrade.onClick = UpgradeOnClick;

                awakenObj.SetActive(false);
                // Cost rows show only for opened points, though the rows below are still filled.
                costObj.SetActive(magicPoint != null);
                uint[][] costList = magicLoopVo.cost[lvl];
                // Rows beyond the level's cost count are hidden: a cost with 2 rows shows rows 1
                // and 2 and hides 3 and 4.
                for (int i = 0; i < costItems.Count; i++)
                {
                    if (i < costList.Length)
                    {
                        costItems[i].SetActive(true);
                        ShowCostItem(costItems[i], costList[i][0], costList[i][1]);
                    }
                    else
                    {
                        costItems[i].SetActive(false);
                    }
                }
            }
        }

        private void ShowCostItem(GameObject go, uint goodsId, uint costnum)
        {
            if (__Hotfix0_ShowCostItem != null)
            {
                __Hotfix0_ShowCostItem.__Gen_Delegate_Imp168(this, go, goodsId, costnum);
                return;
            }
            // Fills one cost row: icon from the item config, name and color from GoodsConst, and a
            // count such as 3/5 whose owned part is green when it meets the need and red
            // otherwise, followed by a white /need.
            UISprite spr = NGUITools.FindInChild<UISprite>(go, "spr_icon");
            UILabel nameLbl = NGUITools.FindInChild<UILabel>(go, "itemname");
            UILabel numLbl = NGUITools.FindInChild<UILabel>(go, "lab_cost");

            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            string goodsName;
            Color goodsColor;
            GoodsConst.GetNameColor(goodsId, out goodsName, out goodsColor);
            nameLbl.color = goodsColor;
            nameLbl.text = goodsName;
            // The atlas is chosen from the icon id before the sprite name is set, so the name
            // resolves in that atlas.
            spr.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId((uint)itemVo.icon);
            spr.spriteName = itemVo.icon.ToString();
            var myItem = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
            string numStr = ColorUtils.GetColorText(myItem >= costnum ? "[09C600]" : "[FF0001]", myItem.ToString());
            numStr += ColorUtils.GetColorText("[ffffff]", "/" + costnum);
            numLbl.text = numStr;
        }

        private void awakenOnclick(GameObject go)
        {
            if (__Hotfix0_awakenOnclick != null)
            {
                __Hotfix0_awakenOnclick.__Gen_Delegate_Imp29(this, go);
                return;
            }
        }


        /// <summary>
        /// 点击灵之点
        /// </summary>
        /// <param name="go"></param>
        public void PointOnClick(GameObject go)
        {
            if (__Hotfix0_PointOnClick != null)
            {
                __Hotfix0_PointOnClick.__Gen_Delegate_Imp29(this, go);
                return;
            }
            // The object name is the point id, as in the points/1, points/2 naming collected in
            // Init; selecting a point redraws only the info panel, not the loop.
            byte pointId = byte.Parse(go.name);
            PCustomDataType.PMagicPoint magicPoint = Singleton<MagicLoopMode>.Instance.GetMagicPointInfo(selectLoopId, pointId);
            selectPointId = pointId;
            ShowPointInfo();
        }
        #endregion

        #region Hotfix

        /// <summary>
        /// One static bridge per member, null unless a Lua delegate is assigned; each member checks
        /// its own field first.
        /// </summary>
        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_get_panelID;

        private static XLua.DelegateBridge __Hotfix0_get_IsShowMoney;

        private static XLua.DelegateBridge __Hotfix0_Init;

        private static XLua.DelegateBridge __Hotfix0_HandleAfterOpenView;

        private static XLua.DelegateBridge __Hotfix0_ShenSuoReast;

        private static XLua.DelegateBridge __Hotfix0_State;

        private static XLua.DelegateBridge __Hotfix0_MoreOnClick;

        private static XLua.DelegateBridge __Hotfix0_LeftOnClick;

        private static XLua.DelegateBridge __Hotfix0_RightOnClick;

        private static XLua.DelegateBridge __Hotfix0_UpgradeOnClick;

        private static XLua.DelegateBridge __Hotfix0_CheckGoodsEnough;

        private static XLua.DelegateBridge __Hotfix0_Upgrade;

        private static XLua.DelegateBridge __Hotfix0_UnlockOnClick;

        private static XLua.DelegateBridge __Hotfix0_HandleBeforeCloseView;

        private static XLua.DelegateBridge __Hotfix0_RegisterUpdateHandler;

        private static XLua.DelegateBridge __Hotfix0_CancelUpdateHandler;

        private static XLua.DelegateBridge __Hotfix0_DataUpdated;

        private static XLua.DelegateBridge __Hotfix0_updateItem;

        private static XLua.DelegateBridge __Hotfix0_ShowCriclePoint;

        private static XLua.DelegateBridge __Hotfix0_ShowPointEffect;

        private static XLua.DelegateBridge __Hotfix0_CheckConditionOk;

        private static XLua.DelegateBridge __Hotfix0_ShowPointInfo;

        private static XLua.DelegateBridge __Hotfix0_ShowCostItem;

        private static XLua.DelegateBridge __Hotfix0_awakenOnclick;

        private static XLua.DelegateBridge __Hotfix0_PointOnClick;

        #endregion

    }
}
