/*
 * Shows one goods item in a clickable NGUI slot. On first init it borrows child widgets from a
 * shared template container and caches them. It then resolves the item's config data (equipment,
 * base goods or medal) from a goods id. That data drives the icon, count label, bind mark, stars,
 * strengthen label, quality effect and tips. initContainer (run from Start) must come before
 * setGoods, Clear, ClearData or the count setters, because they touch the widgets it looks up; on
 * destroy the borrowed widgets are handed back to the template and the template to ItemManager.
 */
using System.Collections.Generic;
using Com.Game.Module.Tips;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.module.effect;
using com.game.utils;
using UnityEngine;
using com.game.manager;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.test;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class ItemContainer : Button
{
    private PCustomDataType.PGoods _goodsInfo;         //商品数据
    public uint AddtionalId = 0;      //附加Id, 比如包裹中物品不止需要显示通用物品数据，还需要一个物品在包裹中的Id，方便操作等

    private SysItemVo _itemVo;              //道具数据
    private SysEquipVo _equipVo;            //装备数据
    private SysMedal _medalVo;              //勋章数据
    public byte isBind = 0;              //绑定

    private bool _isEquip;                  //是否是装备

    public PCustomDataType.PEquipPos equipPos;
    /// <summary>
    /// Id of the effect most recently requested through setEffect, empty when none; the async load
    /// callback compares against it to drop loads that are no longer wanted, and clearStrenEffect
    /// resets it.
    /// </summary>
    private string strenEffectId = string.Empty;
    [HideInInspector]
    private uint _id;                        //商品Id
    [HideInInspector]
    private uint _goodsId;                   //物品ItemId
    /// <summary>
    /// The instantiated effect parented under this container; it is non-null only after a load
    /// callback has placed it, and clearStrenEffect destroys it.
    /// </summary>
    private GameObject effect = null;
    /// <summary>
    /// Set by the GoodsInfo setter to the equip config colour when the goods carries an equip
    /// entry, otherwise 0.
    /// </summary>
    private int _oringinalColor;               //记录无原始颜色
    private bool _showEffect = false;
    /// <summary>
    /// Cached so SetNumStroke can be called before the number label exists; initContainer applies a
    /// non-default style once it finds the label.
    /// </summary>
    private UILabel.Effect _numEffectStyle = UILabel.Effect.None;
    private Color _effectColor = Color.black;

    /// <summary>
    /// Chosen in setGoods and reused by ShowGoodsTipsNow when the tip is actually shown.
    /// </summary>
    private PopupRule _popupRule;
    /// <summary>
    /// Set when a tip is shown; SetTipsClose reports it and resets it.
    /// </summary>
    public bool isShowTipNow = false;
    /// <summary>
    /// When true, TryOpenTips waits 0.35 s before showing the tip, so releasing earlier (via
    /// SetTipsClose) shows nothing.
    /// </summary>
    public bool isShowTipsForLongPress = false;
    public bool isCanShowTips = true;
    /// <summary>
    /// Style value passed through to TipsManager.ShowGoodsTips.
    /// </summary>
    private int i_TipsStyle = 0;
    /// <summary>
    /// Child object names that initContainer looks up under this container (and copies from the
    /// template when missing); renaming one breaks that lookup.
    /// </summary>
    public static string IC_BACKGROUND = "background";
    public static string IC_EFFECT_BACKGROUND = "effect_background";
    public static string IC_COLOR_BORDER = "pzk";
    public static string IC_ICON = "icon";
    public static string IC_HIGHTLIGHT = "hightlight";
    public static string IC_NUM = "num";
    public static string IC_LV_TAG = "lv_tag";
    public static string IC_Right_ICon = "r_icon";
    public static string IC_Right_Value = "r_value";
    public static string IC_Element = "element";
    public static string IC_TRANS = "stren";
    public static string IC_BIND = "bind";
    public static string IC_CD = "spr_cd";
    public static string IC_STAR = "stars";
    public static string IC_TYPE_TAG = "type_tag";
    public static string IC_DAY_TAG = "day_tag";
    public enum ItemBorderType
    {
        BorderTypeNone = 0,//没有显示边框
        BorderDefault = 1,//默认边框（一般是用于人物装备）
        BorderSpecial = 2,//特殊边框（传奇装备使用）
    }

    /// <summary>
    /// Radial cooldown mask, created lazily by SetCD the first time a non-zero value is set.
    /// </summary>
    public UISprite spr_CD;
    [HideInInspector]
    public UISprite spriteBackground;
    [HideInInspector]
    public UISprite spriteEffectBackground;
    [HideInInspector]
    public UISprite spriteColorBorder;
    [HideInInspector]
    public UISprite spriteIcon;
    [HideInInspector]
    public UISprite spriteLevelTag;
    [HideInInspector]
    public UISprite spriteHightlight;
    [HideInInspector]
    public UILabel labelNumber;	    // 数量标签
    [HideInInspector]
    public UILabel labelBroken;     // 破损标签
    [HideInInspector]
    public UISprite spriteBind;	    // 绑定
    [HideInInspector]
    public UISprite spriteRIcon;	    // 右上角图标信息
    [HideInInspector]
    public UISprite spriteElement;	    // 右下角元素标志
    [HideInInspector]
    public UILabel labelRLab;	    // 右上角标号
    [HideInInspector]
    public GameObject stars;	    // 星星数量
    [HideInInspector]
    public UISprite spriteTypeTag;   // 右下角类型图标信息
    [HideInInspector]
    public UISprite spriteDayTag;    //英灵等级
    public UILabel labelTrans;	    // 装备强化数量  


    //============================基本关系========================
    protected bool _isInit;//认为是否已经被初始化过了
    public Rect size = new Rect(0, 0, 64, 64);
    private bool _tipsActive = true;//是否需要显示tips
    public EquiptTipsState equiptTipsState;
    public bool equipTipsModeClick = true; // true:点击  false:长按
    /// <summary>
    /// temps, tempPoss and tempScale are parallel lists indexed together: each borrowed template
    /// child with its local position and scale before the move, so OnDestroy can put them back.
    /// </summary>
    private List<UnityEngine.Transform> temps = new List<UnityEngine.Transform>();
    private List<UnityEngine.Vector3> tempPoss = new List<UnityEngine.Vector3>();
    private List<UnityEngine.Vector3> tempScale = new List<UnityEngine.Vector3>();
    /// <summary>
    /// Template container whose children were borrowed; stays null when nothing was borrowed, which
    /// tells OnDestroy there is nothing to return.
    /// </summary>
    private GameObject tempItem = null;
    //===========================外部自定义部分=====================
    private bool isDestroy = false;
    public ItemContainer() { }
    /// <summary>
    ///  显示的数量
    /// </summary>
    private uint _itemCount;

    private bool _IsGray;

    public uint Id
    {
        get { return _id; }
        set { _id = value; }
    }
    public uint GoodsId
    {
        get { return _goodsId; }
        set { _goodsId = value; }
    }


    /// <summary>
    /// 设置物体
    /// </summary>
    /// <param name="id"> 商品Id </param> 
    /// <param name="GoodsInfo"> 购买信息 </param>
    /// <param name="ShowSuit">装配展示强化等级</param>
    public void setGoods(uint goodsId, uint id = 0, bool showEffect = true, int ShowSuit = 0)
    {
        // Clears the previous item first so its config (for example an old _itemVo) does not
        // survive into the new one; ClearData touches widgets, so the container must be
        // initialised.
        ClearData();
        _showEffect = showEffect;
        _id = id;
        _goodsId = goodsId;
        if (GoodsConst.IsEquip(_goodsId))
        {
            if (_id == 0)
                _goodsInfo = GoodsConst.BuildEquipPGoodsInfo(_goodsId,ShowSuit);
            else
                _goodsInfo = GoodsConst.GetEquipPGoodsInfoById(_id);
            // Runs the GoodsInfo setter, which may overwrite _goodsId and _id with the PGoods
            // values and sets the bind mark, stars and strengthen label.
            GoodsInfo = _goodsInfo;
           // Loads the equipment config again after the setter, then the star count comes from
           // that config.
           _equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(_goodsId);
            SetStar(_equipVo.star);
        }
        else if (GoodsConst.IsBaseGoods(_goodsId))
        {
            _itemVo = BaseDataMgr.instance.getGoodsVo(_goodsId);
        }
        else if (GoodsConst.IsMedal(_goodsId))
        {
            _medalVo = BaseDataMgr.instance.GetDataById<SysMedal>(_goodsId);
        }
        else
            GoodsInfo = null;
        if (_tipsActive && goodsId != Singleton<ItemManager>.Instance.EMPTY_ICON)
        {
            this._popupRule = PopupRule.A_AutoRule;
            Singleton<TipsManager>.Instance.openTipsByGoodsId(this._goodsId,this,this._popupRule);
        }
    }
    /// <summary>
    /// Called by name through Invoke in TryOpenTips and cancelled by name in SetTipsClose, so its
    /// name must match those strings.
    /// </summary>
    private void ShowGoodsTipsNow()
    {
        isShowTipNow = true;
        Singleton<TipsManager>.Instance.ShowGoodsTips(_goodsId, this, _popupRule, _goodsInfo, i_TipsStyle);
    }
    /// <summary>
    /// 试图打开tips
    /// </summary>
    public void TryOpenTips()
    {
        if (isCanShowTips)
        {
            if (isShowTipsForLongPress)
            {
                base.Invoke("ShowGoodsTipsNow", 0.35f);
            }
            else
            {

                ShowGoodsTipsNow();
            }
        }
    }
    /// <summary>
    /// 关闭tips
    /// </summary>
    /// <returns></returns>
    public bool SetTipsClose()
    {
        CancelInvoke("ShowGoodsTipsNow");
        bool r = isShowTipNow;
        isShowTipNow = false;
        return r;
    }
    public void setEquipPos(PCustomDataType.PEquipPos equipPos)
    {
        this.equipPos = equipPos;
    }
    /// <summary>
    /// Stores the outline so a label found later by initContainer gets it too, and applies it now
    /// if the label already exists.
    /// </summary>
    public void SetNumStroke(UILabel.Effect effectStyle, Color effectColor)
    {
        _numEffectStyle = effectStyle;
        _effectColor = effectColor;

        if (labelNumber != null)
        {
            labelNumber.effectStyle = _numEffectStyle;
            labelNumber.effectColor = _effectColor;
        }
    }
    /// <summary>
    /// An empty id removes the current effect. Requesting the id that is already current returns
    /// early, so repeated calls do not reload. Otherwise the old effect is destroyed and
    /// strenEffectId is updated before the async load starts, so the callback can tell whether its
    /// result is still wanted.
    /// </summary>
    private void setEffect(string effectId)
    {
        if (!string.IsNullOrEmpty(effectId))
        {
            if (effectId == strenEffectId)
            {
                return;
            }
            clearStrenEffect();
            strenEffectId = effectId;
            string url = UrlUtils.GetUIEffectUrl(effectId);
            AssetManager.Instance.LoadAsset<GameObject>(url, (obj1) =>
            {
                if (obj1 != null)
                {
                    // A load for an id since changed or cleared is stale; so is a second load
                    // of the same id (cleared and set again) once the first has placed its effect.
                    if (strenEffectId != effectId || effect != null)
                    {
                        return;
                    }
                    // The container was destroyed or cleared (goods id 0) while loading; resetting
                    // the id lets a later request for the same id load again instead of hitting
                    // the early return.
                    if (isDestroy || this._goodsId == 0)
                    {
                        strenEffectId = string.Empty;
                        return;
                    }
                    effect = GameObject.Instantiate(obj1) as GameObject;
                    CommonEffectControler.DoGameObject(effect, url);
                    // Effects on the NGUI layer are moved to Viewport, and every other layer uses
                    // TopUI, so the effect renders with the camera that draws this container.
                    switch (LayerMask.LayerToName(this.gameObject.layer))
                    {
                        case "NGUI":
                            NGUITools.SetLayer(effect, LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
                            break;
                    }
                    // The effect is kept inactive while it is reparented and its transform reset,
                    // then activated under its new parent.
                    effect.SetActive(false);
                    effect.name = "effect";
                    Vector3 tempScale = effect.transform.localScale;
                    effect.transform.parent = this.gameObject.transform;
                    effect.transform.localPosition = Vector3.zero;
                    effect.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                    effect.transform.localEulerAngles = Vector3.zero;
                    effect.SetActive(true);
                    // The effect's sprite is placed one above the highest sprite depth under this
                    // container, its own sprites included; e.g. child depths 3, 10 and 7 give 11.
                    UISprite sp = effect.GetComponentInChildren<UISprite>();
                    if (sp != null)
                    {
                        int depth = 0;
                        var ss = GetComponentsInChildren<UISprite>();
                        foreach (var s in ss)
                        {
                            if (depth <= s.depth)
                            {
                                depth = s.depth + 1;
                            }
                        }
                        sp.depth = depth;
                    }
                }
            });
        }
        else
        {
            clearStrenEffect();
        }
    }
    /// <summary>
    /// Only the value 1 counts as bound; 0 or any other value hides the bind mark.
    /// </summary>
    public void SetBind(byte isbind)
    {
        isBind = isbind;
        SetBind(isbind == 1);
    }

    public void SetTipsStyle(int v)
    {
        i_TipsStyle = v;
    }

    /// <summary>
    /// v is the radial fill amount of the cooldown mask. A 0 with no mask yet does nothing, so idle
    /// slots never create one. The mask is created on first use with depth 100 above the bind
    /// sprite, which needs initContainer to have found spriteBind; later calls only change the
    /// fill.
    /// </summary>
    public void SetCD(float v)
    {
        if(v == 0 && spr_CD == null)
        {
            return;
        }
        if(spr_CD == null)
        {
            GameObject child = new GameObject(IC_CD);
            child.transform.parent = base.gameObject.transform;
            child.transform.localPosition = Vector3.zero;
            child.transform.localScale = new Vector3(1, 1, 1);
            spr_CD = child.AddComponent<UISprite>();
            spr_CD.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            spr_CD.depth = spriteBind.depth + 100;
            spr_CD.SetDimensions(65, 65);
            spr_CD.spriteName = "CD_shade";
            spr_CD.type = UISprite.Type.Filled;
            spr_CD.fillDirection = UISprite.FillDirection.Radial360;
        }
        spr_CD.fillAmount = v;
    }

    /// <summary>
    /// Star children are expected to be named "1", "2", …; child i+1 is shown when i &lt; count.
    /// E.g. count 2 with 5 children shows "1" and "2" and hides the rest. The stars root is only
    /// switched on when at least one star is lit; count 0 hides every child but leaves the root's
    /// active state as it was.
    /// </summary>
    public void SetStar(int count)
    {
        for (int i = 0; i < stars.transform.childCount; i++)
        {
            if (i < count)
            {
                stars.SetActive(true);
                NGUITools.FindChild(stars, (i + 1).ToString()).SetActive(true);
            }
            else
            {
                NGUITools.FindChild(stars, (i + 1).ToString()).SetActive(false);
            }
        }
    }
    
    private void SetBind(bool isbind)
    {
        if (spriteBind != null)
        {
            spriteBind.gameObject.SetActive(isbind);
        }
    }
    /// <summary>
    /// Applies only to items whose config type is 3. A positive goods_price selects one of four
    /// effect ids, and values above 4 reuse the id for 1. A price of 0 or less clears the effect.
    /// Items of another type, or ids with no config, leave the current effect untouched.
    /// </summary>
    public void setGemEffect(uint goodsId)
    {
        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
        if (itemVo != null && itemVo.type == 3)
        {
            if (itemVo.goods_price > 0)
            {
                string effectID = "";
                switch (itemVo.goods_price)
                {
                    case 1:
                        effectID = "30045";
                        break;
                    case 2:
                        effectID = "30046";
                        break;
                    case 3:
                        effectID = "30047";
                        break;
                    case 4:
                        effectID = "30048";
                        break;
                    default:
                        effectID = "30045";
                        break;
                }
                setEffect(effectID);
            }
            else
            {
                clearStrenEffect();
            }
        }
    }
    /// <summary>
    /// A null goods clears the effect; otherwise the goods id decides as in the overload above.
    /// </summary>
    public void setGemEffect(PCustomDataType.PGoods goods)
    {
        if (goods != null)
        {
            setGemEffect(goods.goodsId);
        }
        else
        {
            clearStrenEffect();
        }
    }
    /// <summary>
    /// Grade is bucketed in steps of two from 4 upward: 4–5, 6–7, 8–9, 10–11, 12–13 and 14+ each
    /// pick an id. Below 4 the id stays empty, so setEffect removes any effect. E.g. grade 9
    /// matches the "&gt;= 8" branch.
    /// </summary>
    public void setEquipEffect(PCustomDataType.PEquipPos equipPos)
    {
        if (equipPos != null)
        {
            int level = equipPos.grade;
            string effectID = string.Empty;
            if (level >= 14)
            {
                effectID = "30050";
            }
            else if (level >= 12)
            {
                effectID = "30049";
            }
            else if (level >= 10)
            {
                effectID = "30048";
            }
            else if (level >= 8)
            {
                effectID = "30047";
            }
            else if (level >= 6)
            {
                effectID = "30046";
            }
            else if (level >= 4)
            {
                effectID = "30045";
            }
            setEffect(effectID);
        }
        else
        {
            clearStrenEffect();
        }
    }
    /// <summary>
    /// Colour 1–4 maps to four effect ids, higher colours reuse the first, and 0 clears the effect.
    /// </summary>
    public void setSoulEffect(byte color)
    {
        if (color > 0)
        {
            string effectID = "";
            switch (color)
            {
                case 1:
                    effectID = "30045";
                    break;
                case 2:
                    effectID = "30046";
                    break;
                case 3:
                    effectID = "30047";
                    break;
                case 4:
                    effectID = "30048";
                    break;
                default:
                    effectID = "30045";
                    break;
            }
            setEffect(effectID);
        }
        else
        {
            clearStrenEffect();
        }
    }

    /// <summary>
    /// Emptying strenEffectId also makes any load still in flight fail its id check and be
    /// discarded.
    /// </summary>
    private void clearStrenEffect()
    {
        if (effect != null)
        {
            GameObject.Destroy(effect);
            effect = null;
        }
        strenEffectId = string.Empty;
    }

    void Start()
    {
        initContainer();
    }


    //============================接口======断======================
    public ItemContainer initContainer()
    {
        if(!_isInit)
        {
            //初始化布局
            var container = Singleton<ItemManager>.Instance.GetItemContainer();
            // Iterates backwards because reparenting removes the child from the template and
            // shifts the indices of later children.
            for (int i = container.transform.childCount - 1; i >= 0; i--)
            {
                var child = container.transform.GetChild(i);
                if (base.gameObject.transform.Find(child.name) == null)
                {
                    var tempPos = child.localPosition;
                    var tempScale = child.localScale;
                    this.temps.Add(child);
                    this.tempPoss.Add(tempPos);
                    this.tempScale.Add(tempScale);
                    // Assigning transform.parent keeps the world position, so the recorded local
                    // position and scale are reapplied relative to the new parent.
                    child.parent = base.gameObject.transform;
                    child.localPosition = tempPos;
                    child.localScale = tempScale;
                }
            }
            if (temps.Count == 0)
            {
                Singleton<ItemManager>.Instance.AddItemContainer(container);
            }
            else
            {
                this.tempItem = container;
                this.tempItem.SetActive(false);
            }
            GameObject background = base.gameObject.transform.Find(IC_BACKGROUND).gameObject;
            spriteBackground = background.GetComponent<UISprite>();
            // Default sizes are applied only to sprites that have no sprite name set yet.
            if (string.IsNullOrEmpty(spriteBackground.spriteName))
            {
                spriteBackground.SetDimensions(72, 72);
            }

            GameObject effect_Background = base.gameObject.transform.Find(IC_EFFECT_BACKGROUND).gameObject;
            spriteEffectBackground = effect_Background.GetComponent<UISprite>();
            if (string.IsNullOrEmpty(spriteEffectBackground.spriteName))
            {
                spriteEffectBackground.SetDimensions(66, 66);
            }

            GameObject colorBorder = base.gameObject.transform.Find(IC_COLOR_BORDER).gameObject;
            spriteColorBorder = colorBorder.GetComponent<UISprite>();
            if (string.IsNullOrEmpty(spriteColorBorder.spriteName))
            {
                spriteColorBorder.SetDimensions(70, 70);
            }

            GameObject icon = base.gameObject.transform.Find(IC_ICON).gameObject;
            spriteIcon = icon.GetComponent<UISprite>();
            spriteIcon.SetDimensions(64, 64);

            GameObject bind = base.gameObject.transform.Find(IC_BIND).gameObject;
            spriteBind = bind.GetComponent<UISprite>();
            if (string.IsNullOrEmpty(spriteBind.spriteName))
            {
                spriteBind.SetDimensions(18, 22);
            }
            bind.SetActive(false);
            GameObject lv_tag = base.gameObject.transform.Find(IC_LV_TAG).gameObject;
            spriteLevelTag = lv_tag.GetComponent<UISprite>();

            GameObject hightlight = base.gameObject.transform.Find(IC_HIGHTLIGHT).gameObject;
            spriteHightlight = hightlight.GetComponent<UISprite>();
            // The highlight sprite is also assigned to the inherited highLight member and starts
            // hidden.
            highLight = spriteHightlight;
            NGUITools.SetActive(spriteHightlight, false);


            spriteRIcon = NGUITools.FindInChild<UISprite>(gameObject, IC_Right_ICon);
            labelRLab = NGUITools.FindInChild<UILabel>(gameObject, IC_Right_Value);

            spriteElement = NGUITools.FindInChild<UISprite>(gameObject, IC_Element);
            spriteElement.spriteName = string.Empty;
            stars = NGUITools.FindChild(gameObject, IC_STAR);
            stars.SetActive(false);

            spriteTypeTag = NGUITools.FindInChild<UISprite>(gameObject, IC_TYPE_TAG);
            // Since the name was just emptied, the 20 by 20 size is applied every time.
            spriteTypeTag.spriteName = string.Empty;
            if (string.IsNullOrEmpty(spriteTypeTag.spriteName))
            {
                spriteTypeTag.SetDimensions(20, 20);
            }
            //-----------英灵英魄等级---------------
            spriteDayTag = NGUITools.FindInChild<UISprite>(gameObject, IC_DAY_TAG);
            // Same pattern as the type tag: the 54 by 32 size is applied every time.
            spriteDayTag.spriteName = string.Empty;
            if(string.IsNullOrEmpty(spriteDayTag.spriteName))
            {
                spriteDayTag.SetDimensions(54, 32);
            }
            GameObject num = base.gameObject.transform.Find(IC_NUM).gameObject;
            labelNumber = num.GetComponent<UILabel>();
            if (_numEffectStyle != UILabel.Effect.None)
            {
                labelNumber.effectStyle = _numEffectStyle;
                labelNumber.effectColor = _effectColor;
            }

            labelBroken = NGUITools.FindInChild<UILabel>(gameObject, "broken");
            NGUITools.SetActive(labelBroken, false);

            labelTrans = NGUITools.FindInChild<UILabel>(gameObject, IC_TRANS);
            NGUITools.SetActive(labelTrans, false);

            background.SetActive(true);
            colorBorder.SetActive(true);
            icon.SetActive(true);
            num.SetActive(true);
            // A collider of 100 by 105 is added only when none exists, so one set up on the prefab
            // is kept.
            BoxCollider bx = base.gameObject.GetComponent<BoxCollider>();
            if (bx == null)
            {
                bx = NGUITools.AddMissingComponent<BoxCollider>(gameObject);
                bx.center = Vector3.zero;
                bx.size = new Vector3(100, 105);
            }
            this._isInit = true;
        }

        return this;
    }

    /// <summary>
    /// 清除容器上绑定的物品数据
    /// </summary>
    public void Clear()
    {
        ClearData();
        NGUITools.SetActive(labelBroken, false);
        NGUITools.SetActive(labelTrans, false);
        Singleton<ItemManager>.Instance.InitItemToObj(gameObject, Singleton<ItemManager>.Instance.EMPTY_ICON, 0);
        labelRLab.text = string.Empty;
        spriteElement.spriteName = string.Empty;
        stars.SetActive(false);
        spriteTypeTag.spriteName = string.Empty;
        spriteDayTag.spriteName = string.Empty;
        setItemCount(0, true);
        clearStrenEffect();
        SetBind(0);
        clearSoulStar();
        onPress = null;
    }
    /// <summary>
    /// The SoulStar child exists only after updateSoulStar created it; it is hidden, not destroyed,
    /// so it can be reused.
    /// </summary>
    public void clearSoulStar()
    {
        GameObject soulStar = NGUITools.FindChild(gameObject, "SoulStar");
        if (soulStar != null)
        {
            soulStar.SetActive(false);
        }
    }
    /// <summary>
    /// 设置容器颜色
    /// </summary>
    /// <param name="color"> 颜色 </param>
    public void setMaskColor(Color color)
    {
        if (spriteIcon != null)
            spriteIcon.color = color;

        if (spriteRIcon != null)
            spriteRIcon.color = color;
    }
    /// <summary>
    /// Resets ids and cached config so the lazy getters reload for the next item; it also resets
    /// element, stars, type and day tags, so widgets must already be found.
    /// </summary>
    private void ClearData()
    {
        _goodsId = 0;
        _id = 0;
        _goodsInfo = null;
        _itemVo = null;
        _equipVo = null;
        setEquipPos(null);

        spriteElement.spriteName = string.Empty;
        stars.SetActive(false);
        spriteTypeTag.spriteName = string.Empty;
        spriteDayTag.spriteName = string.Empty;
    }

    /// <summary>
    /// Gray is switched off first so the borrowed sprites do not return grayed. Children go back to
    /// the template in reverse order, with their recorded position and scale and a zero rotation.
    /// Atlases or texts that would otherwise keep this item's visuals are cleared. The template is
    /// then hidden and handed back to ItemManager for reuse.
    /// </summary>
    private void OnDestroy()
    {
        this.isDestroy = true;
        if (this.tempItem)
        {
            this.IsGray = false;
            for (var i = this.temps.Count - 1; i >= 0; i--)
            {
                var child = this.temps[i];
                child.parent = this.tempItem.transform;
                child.localPosition = this.tempPoss[i];
                child.localScale = this.tempScale[i];
                child.localEulerAngles = new Vector3(0, 0, 0);
                if(child.gameObject == this.spriteRIcon.gameObject)
                {
                    this.spriteRIcon.atlas = null;
                }else if (child.gameObject == this.labelRLab.gameObject)
                {
                    this.labelRLab.text = null;
                }
                else if (child.gameObject == this.labelNumber.gameObject)
                {
                    this.labelNumber.text = null;
                }
                else if (child.gameObject == this.spriteEffectBackground.gameObject)
                {
                    this.spriteEffectBackground.color = Color.white;
                    this.spriteEffectBackground.atlas = null;
                }else if (child.gameObject == this.spriteLevelTag.gameObject)
                {
                    this.spriteLevelTag.atlas = null;
                }
            }
            this.tempItem.SetActive(false);
            Singleton<ItemManager>.Instance.AddItemContainer(this.tempItem);
        }
    }

    #region 数据获取
    /// <summary>
    /// 是否为空
    /// </summary>
    /// <returns></returns>
    public bool isEmpty()
    {
        // Checks whichever config matches the current goods id: equipment config for equip ids,
        // item config otherwise.
        return IsEquip ? _equipVo == null : _itemVo == null;
    }

    /// <summary>
    ///  设置tips是否需要显示，默认值是true
    /// </summary>
    /// <param name="value"> 值 </param>
    public void setTipsActive(bool value = true)
    {
        _tipsActive = value;
    }
    /// <summary>
    /// 更新物品图片
    /// </summary>
    public void updateGoodsSprite(bool m_IsBroken = true)
    {
        Singleton<ItemManager>.Instance.InitItemToObj(gameObject, GoodsId, (byte)GoodsConst.getItemType(GoodsId), _goodsInfo);
        if (GoodsInfo != null)
        {
            setItemCount(GoodsInfo.count);
        }
        //显示破损标志时，要灰化
        if (IsBroken && m_IsBroken)
        {
            setMaskColor(ColorConst.OtherJobEquipmentMask);
            labelBroken.text = GoodsInfo.durabilityTime > 0 ? LanguageManager.GetWord("ItemContainer_200") : LanguageManager.GetWord("ItemContainer_100");

            NGUITools.SetActive(labelBroken, true);
        }
        else
        {
            NGUITools.SetActive(labelBroken, false);
        }
        updateSoulStar();
    }
    /// <summary>
    /// 判断英魂的星星读取
    /// </summary>
    private void updateSoulStar()
    {
        if (ItemVo!=null && ItemVo.type == 24)
        {
            GameObject go = NGUITools.FindChild(gameObject, "SoulStar");
            if (go == null)
            {
                go = NGUITools.AddChild(gameObject);
                go.name = "SoulStar";
                go.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
                UISprite us = NGUITools.AddMissingComponent<UISprite>(go);
                us.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                us.spriteName = "andi";
                us.depth = 1006;
                us.SetDimensions(365,72);
                go.transform.localPosition = new Vector3(0, -37+10, 0);
            }
            go.SetActive(true);
            int soulColor = int.Parse(ItemVo.value);
            for (int i = 0; i < 8; i++)
            {
                GameObject star = NGUITools.FindChild(go, "Star" + i);
                if (soulColor > i)
                {
                    if (star == null)
                    {
                        star = NGUITools.AddChild(go);
                        star.name = "Star" + i;
                        UISprite starUS = NGUITools.AddMissingComponent<UISprite>(star);
                        starUS.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                        starUS.spriteName = "star30";
                        starUS.depth = 1007;
                        starUS.SetDimensions(72, 71);
                        star.transform.localPosition = new Vector3(-126 + 59 * i, 0, 0);
                    }
                    else if (star != null)
                    {
                        star.SetActive(true);
                    }
                }
                else if (star != null)
                {
                    star.SetActive(false);
                }
            }
        }
        else
        {
            clearSoulStar();
        }
    }

    /// <summary>
    /// 判断容器中的物品是否已损坏
    /// </summary>
    public bool IsBroken
    {
        get
        {
            if (GoodsConst.IsEquip(GoodsId) && GoodsInfo.durability <= 0)
            {
                if (EquipVo != null && EquipVo.durability > 0)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
    }

    /// <summary>
    /// 设置物品个数
    /// </summary>
    /// <param name="count"> 个数 </param>
    /// <param name="checkEmpty"> 检查合法性 </param>
    public void setItemCount(uint count, bool checkEmpty = true, bool forceShow = false)
    {
        if (_goodsId == 900000)
            count = Singleton<RoleMode>.Instance.GetWorldExpAdd(count);
        _itemCount = count;
        if (count <= 0 && checkEmpty)
        {
            Singleton<ItemManager>.Instance.InitItem(this, Singleton<ItemManager>.Instance.EMPTY_ICON);
        }
        else
        {
            if (forceShow)
            {
                labelNumber.text = count >= 1000000? (count/10000) +LanguageManager.GetWord("ItemContainer_300"): count.ToString();           
            }
            else
            { 
                labelNumber.text = count > 1 ? (count>=1000000? (count / 10000) + LanguageManager.GetWord("ItemContainer_400"): count.ToString()) : string.Empty;
            }
            NGUITools.SetActive(labelNumber, true);
        }
    }

    /// <summary>
    /// 显示右下角元素标志
    /// </summary>
    public void SetElement(byte type)
    {
        switch (type)
        {
            case 0:
                spriteElement.spriteName = string.Empty;
                break;
            case 1:
                spriteElement.spriteName = "sx_huo";
                break;
            case 2:
                spriteElement.spriteName = "sx_lei";
                break;
            default:
                spriteElement.spriteName = "sx_bing";
                break;
        }
    }

    /// <summary>
    /// 前端设置显示物品个数
    /// </summary>
    /// <returns></returns>
    public uint itemCount()
    {
        return _itemCount;
    }
    #endregion

    #region Property

    public PCustomDataType.PGoods GoodsInfo
    {
        // Built lazily: equipment ids get a PGoods built from config, while others are looked up
        // by instance Id in GoodsMode, which depends on Id having been set.
        get
        {
            if (_goodsInfo == null)
            {
                //针对装备特别处理
                if (GoodsConst.IsEquip(GoodsId))
                {
                    _goodsInfo = GoodsConst.BuildEquipPGoodsInfo(GoodsId);
                }
                else
                {
                    _goodsInfo = Singleton<GoodsMode>.Instance.GetPGoodsById(Id);
                }

            }
            return _goodsInfo;
        }
        // A non-null value overwrites GoodsId, Id and the bind mark from the PGoods. Non-equipment
        // or null drops equip config, clears the quality effect and hides the strengthen label.
        // Equipment loads config and stars, finds the slot if the item is worn, shows the
        // strengthen level and registers tips.
        set
        {
            _goodsInfo = value;
            if (_goodsInfo != null)
            {
                GoodsId = _goodsInfo.goodsId;
                Id = _goodsInfo.id;
                SetBind(_goodsInfo.bind);
            }
            if (_goodsInfo == null || !GoodsConst.IsEquip(_goodsInfo.goodsId))
            {
                _equipVo = null;
                setEquipEffect(null);

                NGUITools.SetActive(labelTrans, false);
            }
            else
            {
                _equipVo = BaseDataMgr.instance.getEquipVo(_goodsInfo.goodsId);
                SetStar(_equipVo.star);
                if (_goodsInfo != null && _goodsInfo.equip.Count > 0 && _goodsInfo.equip[0] != null)
                {
                    _oringinalColor = _equipVo.color;
                }
                else
                {
                    _oringinalColor = 0;
                }
                NGUITools.SetActive(labelTrans, false);
                // With no slot given, an item found in the role's equipped list by instance id
                // gets its slot from its pos, so the strengthen level can be shown.
                if (equipPos == null
                     && Singleton<RoleMode>.Instance.equipList.Find((PCustomDataType.PGoods e)
                         => { return e.id == _goodsInfo.id; }) != null)
                {
                    equipPos = Singleton<RoleMode>.Instance.GetEquipPos(_goodsInfo.pos);
                }
                //显示洗炼等级
                if (equipPos != null)
                {
                    // Shown only for a strengthen level above 0; e.g. level 5 shows "+5".
                    NGUITools.SetActive(labelTrans, equipPos.stren > 0);
                    labelTrans.text = "+" + equipPos.stren;
                }
                if (_tipsActive)
                {
                    if (_goodsInfo != null)
                        Singleton<TipsManager>.Instance.openTipsByGoodsId(this._goodsId, this, PopupRule.A_AutoRule, _goodsInfo);
                }
            }
        }
    }

    /// <summary>
    /// 物品道具数据
    /// </summary>
    public SysItemVo ItemVo
    {
        get
        {
            // Loaded lazily from the goods id of GoodsInfo; a null GoodsInfo leaves it null.
            if (_itemVo == null && GoodsInfo != null)
            {
                _itemVo = BaseDataMgr.instance.getGoodsVo(GoodsInfo.goodsId);
            }
            return _itemVo;
        }
    }

    /// <summary>
    /// 物品装备数据
    /// </summary>
    public SysEquipVo EquipVo
    {
        get
        {
            // Loaded lazily through the instance id of _goodsInfo, so _goodsInfo must be set when
            // this runs with no cached config.
            if (_equipVo == null)
            {
                _equipVo = GoodsConst.GetEquipVoById(_goodsInfo.id);
            }
            return _equipVo;
        }
    }

    /// <summary>
    /// 是否是装备
    /// </summary>
    public bool IsEquip
    {
        get
        {
            return GoodsConst.IsEquip(_goodsId);
        }
    }

    /// <summary>
    /// 是否置灰
    /// </summary>
    public bool IsGray
    {
        get
        {
            return _IsGray;
        }
        // Each sprite is updated only if it still exists and has an atlas, so calls before
        // initContainer or after atlases were cleared are skipped for those sprites.
        set
        {
            _IsGray = value;

            if (spriteBackground && spriteBackground.atlas)
                spriteBackground.IsGray = _IsGray;

            if (spriteEffectBackground && spriteEffectBackground.atlas)
                spriteEffectBackground.IsGray = _IsGray;

            if (spriteColorBorder && spriteColorBorder.atlas)
                spriteColorBorder.IsGray = _IsGray;

            if (spriteIcon && spriteIcon.atlas)
                spriteIcon.IsGray = _IsGray;

            if (spriteLevelTag && spriteLevelTag.atlas)
                spriteLevelTag.IsGray = _IsGray;

            if (spriteHightlight && spriteHightlight.atlas)
                spriteHightlight.IsGray = _IsGray;
        }
    }

    #endregion

}
