/*
 * Drives one cell of a trial-stage list. Init looks up the child widgets and reads the sweep
 * price, and it must run first because every other method uses what it stores. SetInfo then takes
 * server trial data and fills in the name, wave slider and stars. It also decides which of the
 * enter, sweep and description widgets are shown. InitReward, InitMonstHead and InitMonster add
 * the reward icons, head and 3D model, and the model's load callback only keeps the model if the
 * owning view is still open. Update hides that model when the cell moves away from the screen
 * centre, and the click handlers pass control to the map and copy modes to start or sweep the
 * stage.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.module.map;
using com.game.utils;
using com.net;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Proto;
using PCustomDataType;
using UnityEngine;
using XLua;
using com.game.Public.Confirm;
using com.game.module.test;
using com.game.module.Experience;
using com.game.consts;
using com.game.manager;
using com.game.vo;
using com.u3d.bases.controller;
using Com.Game.Module.Role;
using Com.Game.Module.Copy;
using Com.Game.Module.FiveRefine;
using com.game.Public.Message;
using Com.Game.Module.Waiting;

[Hotfix(HotfixFlag.Stateless)]
public class FiveRefineItem : MonoBehaviour
{
    /**
     * 修为仙府格子项
     */
    public BaseDisplay display;
    private Camera uiCamera;
    private MonsterContainer Monster;
    private PTrialInfo refineVo;
    /// <summary>
    /// Set by SetInfo. EnterOnClick, InitMonstHead, the model load callback and sweepFB all read it
    /// without a null check, so SetInfo must have run with non-null data before they do.
    /// </summary>
    public PTrialInfo RefineVo { get { return this.refineVo; } set { this.refineVo = value; } }
    private bool isFightMap;
    public bool IsFightMap { get { return this.isFightMap; } set { this.isFightMap = value; } }
    /// <summary>
    /// Static, so one value is shared by every item instance rather than stored per cell.
    /// </summary>
    private static int onCenterIndex;
    public static int OnCenterIndex { get { return onCenterIndex; } set { onCenterIndex = value; } }
    /// <summary>
    /// Set by Init and later used as an index into FiveRefineMode.RefineMonsterScales, so it must
    /// stay within that array's range.
    /// </summary>
    public int RefineIndex;

    private GameObject modelBg;
    private UISlider sldWave;

    private UILabel labWave;
    private UILabel lab_name;

    private Button btnEnter;
    private Button btnSweep;
    private Button btnEnter1;

    private GameObject starList;
    private GameObject btnGrp;

    private UILabel lab_desc;
    private UILabel lab_cost;

    private bool isOpen;
    public bool IsOpen { get { return this.isOpen; } set { this.isOpen = value; } }
    /// <summary>
    /// Read once in Init and reused both for the cost label and for the bag check before sweeping.
    /// </summary>
    private uint sdPrice;

    public void Init(int index)
    {
        RefineIndex = index;
        // Takes element 0 of the price record's diam array, so the record must hold at least one
        // price.
        sdPrice = BaseDataMgr.instance.GetDataById<SysPriceVo>(4903u).diam[0];

        uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;
        modelBg = NGUITools.FindChild(gameObject, "juesebg");
        labWave = NGUITools.FindInChild<UILabel>(gameObject, "sldWave/wave");
        sldWave = NGUITools.FindInChild<UISlider>(gameObject, "sldWave");
        btnGrp = NGUITools.FindChild(gameObject, "btnGrp");
        btnEnter = NGUITools.FindInChild<Button>(gameObject, "btnGrp/btn_enter");
        btnSweep = NGUITools.FindInChild<Button>(gameObject, "btnGrp/btn_sd");
        btnEnter1 = NGUITools.FindInChild<Button>(gameObject, "btn_enter1");
        btnGrp.SetActive(false);
        lab_desc = NGUITools.FindInChild<UILabel>(gameObject, "lab_desc");
        NGUITools.SetActive(lab_desc, false);
        lab_cost = btnSweep.FindInChild<UILabel>("lab_cost");

        lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
        starList = NGUITools.FindChild(gameObject, "starList");
        // AddMissingComponent reuses an existing container on the "head" child, so calling Init
        // again does not stack a second one.
        Monster = NGUITools.AddMissingComponent<MonsterContainer>(NGUITools.FindChild(gameObject, "head")).Init(true);
        rewardList = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(gameObject, "itemGrid"));
        rewardList.itemTemplete = NGUITools.FindChild(rewardList.gameObject, "1");

        // Below level 50 the sweep button is hidden and the enter button is moved to x = 0 in its
        // group, keeping its y.
        if (MeVo.instance.Level >= 50)
            btnSweep.SetActive(true);
        else
        {
            btnSweep.SetActive(false);
            btnEnter.transform.localPosition = new Vector3(0, btnEnter.transform.localPosition.y, 0);
        }

        // All stars start empty and the item closed until SetInfo supplies a grade.
        SetStar(0);
        IsOpen = false;
        btnEnter.onClick = EnterOnClick;
        btnEnter1.onClick = EnterOnClick;
        btnSweep.onClick = SweepOnClick;
    }

    //开始副本
    private void EnterOnClick(GameObject obj)
    {
        // The same start action is passed to CheckShowQuitTips as a callback. When that call
        // returns true, running the action is left to it and the method returns; otherwise the
        // action runs right below. Wave 0 is sent as 1, so a fresh stage starts at the first wave.
        if (ExperienceMode.CheckShowQuitTips(() =>
        {
            Singleton<FiveRefineMode>.Instance.UpdateWaveInfo((ushort)(RefineVo.wave == 0 ? 1 : RefineVo.wave), RefineVo.waveSum);
            Singleton<MapMode>.Instance.changeScene(RefineVo.mapid, false);
        }))
            return;

        Singleton<FiveRefineMode>.Instance.UpdateWaveInfo((ushort)(RefineVo.wave == 0 ? 1 : RefineVo.wave), RefineVo.waveSum);
        Singleton<MapMode>.Instance.changeScene(RefineVo.mapid, false);
    }

    /// <summary>
    /// Chooses between three unlock rules. With preInfoList, the stage is open only when exactly
    /// two of its entries have a grade above 0. With only preInfo, it is open when preInfo is null
    /// or cleared. Otherwise it shows a locked message naming the earlier stage. When open, grade 3
    /// or more shows the button group and hides btnEnter1, while a lower grade shows only
    /// btnEnter1.
    /// </summary>
    public void SetInfo(PTrialInfo vo, PTrialInfo preInfo = null, List<PTrialInfo> preInfoList = null)
    {
        RefineVo = vo;
        btnGrp.SetActive(false);
        btnEnter1.SetActive(true);
        // A null vo returns here with btnGrp hidden and btnEnter1 shown, leaving the labels and
        // stars from the previous call.
        if (RefineVo == null) return;

        var mapData = BaseDataMgr.instance.GetDataById<SysMapVo>(RefineVo.mapid);

        lab_name.text = "[5B3818]" + mapData.name + "[-]";
        // Multiplying by 1.0f forces float division: wave 3 of waveSum 5 gives 0.6 rather than
        // integer 0.
        sldWave.value = 1.0f * RefineVo.wave / RefineVo.waveSum;
        SetStar((int)vo.grade);
        if (preInfoList != null)
        {
            int completeCount = 0;
            foreach (PTrialInfo item in preInfoList)
                if (item.grade > 0) completeCount += 1;

            //前面修为都已通关，可以扫荡
            if (completeCount == 2)
            {
                NGUITools.SetActive(lab_desc, false);
                if (RefineVo.grade >= 3)
                {
                    btnGrp.SetActive(RefineVo.grade >= 3);
                    btnEnter.SetActive(true);
                    btnEnter1.SetActive(false);
                }
                else
                {
                    btnGrp.SetActive(RefineVo.grade >= 3);
                    btnEnter.SetActive(false);
                    btnEnter1.SetActive(true);
                }
            }
            else
            {
                string preName = string.Empty;
                // For entries A and B, i = 0 sets the text to A's name, and i = 1 appends a line
                // break, the joining word and B's name.
                for (int i = 0; i < preInfoList.Count; i++)
                {
                    var preData = BaseDataMgr.instance.GetDataById<SysMapVo>(preInfoList[i].mapid);
                    if (i == preInfoList.Count - 1)
                        preName += "\n" + LanguageManager.GetWord("FiveRefineItem_900") + preData.name;
                    else
                        preName = preData.name;
                }
                NGUITools.SetActive(lab_desc, true);
                btnGrp.SetActive(false);
                btnEnter1.SetActive(false);
                lab_desc.text = ColorConst.Color4Text(LanguageManager.GetWord("FiveRefineItem_400"))
                    + ColorConst.Color1Text(preName) + ColorConst.Color4Text(LanguageManager.GetWord("FiveRefineItem_500"));
            }

            // The cost label is refreshed in both list branches; the single-predecessor locked
            // branch below leaves it as it was.
            lab_cost.text = LanguageManager.GetWord("FiveRefineItem_300") + sdPrice;
        }
        else if (preInfo == null || preInfo.grade > 0)
        {
            NGUITools.SetActive(lab_desc, false);
            if (RefineVo.grade >= 3)
            {
                btnGrp.SetActive(RefineVo.grade >= 3);
                btnEnter.SetActive(true);
                btnEnter1.SetActive(false);
            }
            else
            {
                btnGrp.SetActive(RefineVo.grade >= 3);
                btnEnter.SetActive(false);
                btnEnter1.SetActive(true);
            }

            lab_cost.text = LanguageManager.GetWord("FiveRefineItem_300") + sdPrice;
        }
        else
        {
            var proData = BaseDataMgr.instance.GetDataById<SysMapVo>(preInfo.mapid);
            NGUITools.SetActive(lab_desc, true);
            btnGrp.SetActive(false);
            btnEnter1.SetActive(false);
            lab_desc.text = ColorConst.Color4Text(LanguageManager.GetWord("FiveRefineItem_400"))
                + ColorConst.Color1Text(proData.name) + ColorConst.Color4Text(LanguageManager.GetWord("FiveRefineItem_500"));
        }

        //设置条件防止重新输入条件打开
        if (RefineVo.wave >= RefineVo.waveSum)
        {
            // When all waves are done, for example 5 of 5, the three buttons are disabled even if
            // the branches above made them visible, and the count text is replaced.
            labWave.text = LanguageManager.GetWord("FiveRefineItem_100");
            btnEnter.isEnabled = false;
            btnEnter1.isEnabled = false;
            btnSweep.isEnabled = false;
        }
        else
        {
            // For example, the prefix word followed by "2/5".
            labWave.text = LanguageManager.GetWord("FiveRefineItem_200") + RefineVo.wave + "/" + RefineVo.waveSum;
            btnEnter.isEnabled = true;
            btnEnter1.isEnabled = true;
            btnSweep.isEnabled = true;
        }
    }
    /// <summary>
    /// Created in Init on the itemGrid child, with child "1" as the template copied for each
    /// reward.
    /// </summary>
    ItemAsynCreater rewardList;
    private void initItem(uint count, uint Id, int Itemcount)
    {
        // Adding stops once the list already holds Itemcount entries, so calling InitReward again
        // with the same record does not duplicate icons. Nothing here removes old ones.
        if (rewardList.itemList.Count >= Itemcount) return;
        ItemContainer container = rewardList.Add<ItemContainer>().initContainer();
        container.setGoods(Id, 0, true);
        container.setItemCount(count);
        container.updateGoodsSprite();
        container.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1);
    }

    public void InitReward(int i, SysStoneHouseVo reward)
    {
        // Each entry is read as a pair: item[0] is the goods id and item[1] is the count.
        foreach (uint[] item in reward.item)
            initItem(item[1], item[0], reward.item.Length);

        // The grid is repositioned after adding so the new children are laid out.
        NGUITools.FindInChild<UIGrid>(gameObject, "itemGrid").Reposition();
    }

    // 初始化怪物头像
    public void InitMonstHead(uint monsterId)
    {
        Monster.setMonster(monsterId, ViewLayer.TopUILabyer, false, true);

        // The head turns gray only when wave exceeds waveSum, so wave 5 of 5 stays white.
        if (RefineVo.waveSum < RefineVo.wave)
            ModelEffectManager.ShowSpriteColorEffect(Monster.gameObject, Color.gray);
        else
            ModelEffectManager.ShowSpriteColorEffect(Monster.gameObject, Color.white);

        // The collider is switched off so the head does not take clicks.
        Monster.gameObject.GetComponent<BoxCollider>().enabled = false;
    }

    public void InitMonster(uint monsterId)
    {
        // Only the first call builds a model. Later calls just recolour the existing one and
        // ignore monsterId, until Destroy clears display.
        if (display == null)
        {
            MonsterVo monitem = new MonsterVo();
            monitem.Type = 400;
            monitem.monsterId = monsterId;
            monitem.Name = "monster";
            monitem.CurHp = 100000;
            // model_radio is read from monitem.MonsterVO when the load finishes, not when the
            // callback is created.
            monitem.ModelLoadCallBack = (dp) =>
            {
                LoadMonsterCallback(dp, monitem.MonsterVO.model_radio);
            };
            display = MonsterDisplay.CreateMonster(monitem);
            // The model sits under modelBg until the load callback moves it to modelContainer.
            display.GoBase.transform.parent = modelBg.transform;
        }
        else
        {
            if (RefineVo.waveSum < RefineVo.wave)
                ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.gray);
            else
                ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.white);
        }
    }

    /// <summary>
    /// 展示名星级
    /// </summary>
    /// <param name="star"></param>
    private void SetStar(int star)
    {
        // Children are handled in order: the first star entries get the filled sprite and the rest
        // the empty one. For example, star 2 with three children gives filled, filled, empty; 0 or
        // less empties all of them.
        int childCount = starList.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            UISprite us = starList.transform.GetChild(i).GetComponent<UISprite>();
            if (i < star)
            {
                us.spriteName = "star02";
                continue;
            }
            us.spriteName = "star01";
        }
    }

    /// <summary>
    /// Clearing display lets the next InitMonster build a fresh model.
    /// </summary>
    public void Destroy()
    {
        if (display != null)
        {
            display.Dispose();
            display = null;
        }
    }

    private void LoadMonsterCallback(BaseDisplay display, int model_radio)
    {
        // The counter goes up whether the model is kept or thrown away, so it counts every
        // finished load.
        Singleton<FiveRefineView>.Instance.creatModeNum++;
        // If the view closed while loading, the new model is disposed and the field cleared, so
        // reopening the view builds the model again.
        if (Singleton<FiveRefineView>.Instance.IsOpened == false)
        {
            display.Dispose();
            this.display = null;
        }
        else
        {
            display.GoBase.transform.parent = NGUITools.FindChild(this.gameObject, "modelContainer").transform;
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
            display.GoBase.transform.localPosition = Vector3.zero;
            // Final scale is the per-index scale × model_radio × 0.01; for example, 1.5 with radio
            // 80 gives 1.2 on each axis.
            float scale = Singleton<FiveRefineMode>.Instance.RefineMonsterScales[RefineIndex];
            display.GoBase.transform.localScale = new Vector3(scale, scale, scale) * model_radio * 0.01f;
            display.ChangeDire(3);

            //待机动作
            MonsterAiController ai = display.Controller.gameObject.GetComponent<MonsterAiController>();
            // Removing the AI controller keeps the showcase model from acting on its own.
            if (null != ai)
            {
                UnityEngine.Object.Destroy(ai);
            }

            if (RefineVo.waveSum < RefineVo.wave)
                ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.gray);
            else
                ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.white);
        }
    }

    //屏幕只显示中间部分
    void Update()
    {
        if (null == uiCamera) return;

        // Viewport x runs from 0 to 1, so subtracting 0.5 makes the centre 0. The model is shown
        // only between viewport x 0.18 and 0.82.
        Vector3 ve = uiCamera.WorldToViewportPoint(transform.position);
        float x = ve.x - 0.5f;

        if (display != null && display.GoBase != null)
            display.GoBase.SetActive(x >= -0.32f && x <= 0.32f);
    }

    //扫荡按钮
    private void SweepOnClick(GameObject go)
    {
        // Confirming the dialog runs sweepBefor; cancelling passes null, so nothing happens.
        ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("FiveRefineItem_600") + sdPrice + LanguageManager.GetWord("FiveRefineItem_700"),
          string.Empty, sweepBefor, LanguageManager.GetWord("ConfirmView.Ok"),
          null, LanguageManager.GetWord("ConfirmView.Cancel"));
    }

    private void sweepBefor()
    {
        //判断是否足够，点钱不足
        var needCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238u, -1);
        // When the bag holds fewer of those goods than the price, the alert shows the shortfall,
        // for example price 20 with 15 held gives 5. Confirming it still calls sweepFB.
        if (needCount < sdPrice)
        {
            var tipStr = string.Format(LanguageManager.GetWord("FiveRefineItem_1000"), (int)(sdPrice - needCount));
            ConfirmMgr.Instance.ShowOkCancelAlert2(tipStr, "FIVER_REFINE_ITEM", () => sweepFB());
        }
        else
        {
            sweepFB();
        }
    }

    //扫荡
    private void sweepFB()
    {
        // Requests one fast fight on this map. The waiting view opened next is closed by
        // FiveRefineControl when trial data arrives.
        Singleton<CopyPointMode>.Instance.ApplyFastFight(RefineVo.mapid, 1, false);
        Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnSweep });
    }
}
