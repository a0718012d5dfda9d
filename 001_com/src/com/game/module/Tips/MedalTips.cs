/*
 * Shows a tooltip for one medal record: its icon, its name in its color format, level, a row of
 * nine stars, base attributes with a fight point, and next-level attributes plus a requirement
 * line when a next record exists. openViewByID is the entry point: it loads the SysMedal by id,
 * stores the click position and style, and opens the view. HandleAfterOpenView fills the widgets
 * that Init cached. While the tooltip is open, a global click handler registered one frame later
 * closes it on clicks outside its hierarchy. Each member forwards to its XLua DelegateBridge when
 * one is assigned.
 */
using System.Collections.Generic;
using System.Reflection;

using XLua;

namespace com.game.module.Tips
{
    public class MedalTips : global::com.game.module.test.BaseView<MedalTips>
    {
        /// <summary>
        /// Separator placed between attribute name and value in each line built by
        /// SetMedalAttrByVO.
        /// </summary>
        private readonly string AttrGap = "：";
        private global::UIGrid btnGrid;
        private global::Button btn_close;
        private global::UISprite spr_background;
        private global::UILabel lab_parts;
        private global::UILabel lab_lv;
        private global::UILabel lab_job;
        private global::ItemContainer item;
        private global::ItemAsynCreater StarList;
        private global::Button btn_on;
        private global::UILabel lab_fightPoint;
        private global::UILabel lab_name;
        private global::UILabel lab_desc;
        private UnityEngine.GameObject baseAttrGO;
        private UnityEngine.GameObject nextAttrGO;
        /// <summary>
        /// Copied from openViewByID's istyle; Init shows btn_on only when it is 0, reading whatever
        /// value it holds when Init runs.
        /// </summary>
        private int i_Stype;
        /// <summary>
        /// Zero means no medal; openViewByID refuses id 0 and ClearData resets to 0.
        /// </summary>
        private uint medalID;
        private global::com.game.data.SysMedal medalVO;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_get_url;
        private static XLua.DelegateBridge __Hotfix0_get_layerType;
        private static XLua.DelegateBridge __Hotfix0_get_isShowTween;
        private static XLua.DelegateBridge __Hotfix0_get_IsAdaptive;
        private static XLua.DelegateBridge __Hotfix0_Init;
        private static XLua.DelegateBridge __Hotfix0_HandleAfterOpenView;
        private static XLua.DelegateBridge __Hotfix0_OnGotoTower;
        private static XLua.DelegateBridge __Hotfix0_OnGlobalClickHandler;
        private static XLua.DelegateBridge __Hotfix0_AddGlobalClick;
        private static XLua.DelegateBridge __Hotfix0_SetMedalAttrByVO;
        private static XLua.DelegateBridge __Hotfix0_SetAttrValue;
        private static XLua.DelegateBridge __Hotfix0_SubStringEndBr;
        private static XLua.DelegateBridge __Hotfix0_SetStar;
        private static XLua.DelegateBridge __Hotfix0_openViewByID;
        private static XLua.DelegateBridge __Hotfix0_HandleBeforeCloseView;
        private static XLua.DelegateBridge __Hotfix0_ClearData;
        private static XLua.DelegateBridge __Hotfix0_GetPanelWidth;
        private static XLua.DelegateBridge __Hotfix0_GetPanelHeight;
        private static XLua.DelegateBridge __Hotfix0_AddOpenTween;

        public MedalTips()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
            }
        }

        public override string url
        {
            get
            {
                if (__Hotfix0_get_url != null)
                {
                    return __Hotfix0_get_url.__Gen_Delegate_Imp31(this);
                }
                else
                {
                    return "UI/Tips/MedalTips/MedalTipsView.assetbundle";
                }
            }
        }

        public override global::com.game.module.test.ViewLayer layerType
        {
            get
            {
                if (__Hotfix0_get_layerType != null)
                {
                    return (global::com.game.module.test.ViewLayer)__Hotfix0_get_layerType.__Gen_Delegate_Imp33(this);
                }
                else
                {
                    return global::com.game.module.test.ViewLayer.TopUILabyer;
                }
            }
        }

        public override global::ShowTweenType isShowTween
        {
            get
            {
                if (__Hotfix0_get_isShowTween != null)
                {
                    return (global::ShowTweenType)__Hotfix0_get_isShowTween.__Gen_Delegate_Imp184(this);
                }
                else
                {
                    return global::ShowTweenType.SCALE;
                }
            }
        }

        public override bool IsAdaptive
        {
            get
            {
                if (__Hotfix0_get_IsAdaptive != null)
                {
                    return __Hotfix0_get_IsAdaptive.__Gen_Delegate_Imp34(this);
                }
                else
                {
                    return true;
                }
            }
        }

        protected override void Init()
        {
            if (__Hotfix0_Init != null)
            {
                __Hotfix0_Init.__Gen_Delegate_Imp16(this);
            }
            else
            {
                item = global::NGUITools.AddMissingComponent<global::ItemContainer>(FindChild("item")).initContainer();
                btn_close = this.FindInChild<global::Button>("btn_close");
                btnGrid = this.FindInChild<global::UIGrid>("btnGrid");
                spr_background = this.FindInChild<global::UISprite>("spr_background");
                lab_parts = this.FindInChild<global::UILabel>("lab_parts");
                lab_lv = this.FindInChild<global::UILabel>("lab_lv");
                lab_job = this.FindInChild<global::UILabel>("lab_job");
                StarList = global::NGUITools.AddMissingComponent<global::ItemAsynCreater>(FindChild("StarList"));
                StarList.itemTemplete = global::NGUITools.FindChild(StarList.gameObject, "star");
                // Creates exactly nine star sprites from the "star" template; SetStar indexes
                // items 0 to 8, so this count and that loop must stay equal.
                for (int index = 0; index < 9; index++)
                {
                    StarList.Add<global::UISprite>();
                }
                StarList.Reposition();
                btn_on = this.FindInChild<global::Button>("btnGrid/btn_on");
                btn_on.SetActive(i_Stype == 0);
                lab_fightPoint = this.FindInChild<global::UILabel>("lab_fightPoint");
                lab_name = this.FindInChild<global::UILabel>("lab_name");
                lab_desc = this.FindInChild<global::UILabel>("lab_desc");
                baseAttrGO = FindChild("panel/baseAttr");
                // The two attribute blocks; nextAttrGO is moved below baseAttrGO on each open,
                // according to the height of the base text.
                nextAttrGO = FindChild("panel/nextAttr");
            }
        }

        protected override void HandleAfterOpenView()
        {
            if (__Hotfix0_HandleAfterOpenView != null)
            {
                __Hotfix0_HandleAfterOpenView.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // The close handler is reassigned on every open, replacing rather than stacking
                // the delegate.
                btn_close.onClick = (UnityEngine.GameObject e) =>
                {
                    CloseView();
                };
                item.setTipsActive(false);
                item.setGoods(medalID, 0u, true, 0);
                // The item's number label shows the star count; the position and outline color set
                // below are fixed layout values for that label.
                item.setItemCount((uint)medalVO.star, false, true);
                item.SetBind((byte)0);
                item.SetTipsStyle(1);
                item.updateGoodsSprite(true);
                item.labelNumber.transform.localPosition = new UnityEngine.Vector3(21f, -5f, 0f);
                item.labelNumber.effectColor = new UnityEngine.Color(0.757f, 0.353f, 0.039f);

                // ConvertColorFormat yields a format string into which string.Format places the
                // name as argument {0}.
                string nameFormat = global::com.game.consts.GoodsConst.ConvertColorFormat(medalVO.color, true);
                lab_name.text = string.Format(nameFormat, medalVO.name);
                lab_job.text = global::LanguageManager.GetWord("MedalTips_100");
                lab_lv.text = global::LanguageManager.GetWord("MedalTips_200") + medalVO.level;
                lab_parts.text = global::LanguageManager.GetWord("MedalTips_300") + global::com.game.consts.GoodsConst.GetEquipPosName(99);
                SetStar(medalVO.star);

                // One call both writes the base attribute text and returns property-to-value
                // pairs, which CalcFightPoint turns into the fight point.
                Dictionary<global::Assets.Scripts.com.game.consts.PropertyConst, int> baseAttrs = SetMedalAttrByVO(baseAttrGO, medalVO);
                lab_fightPoint.text = global::LanguageManager.GetWord("MedalTips_400") + global::com.game.consts.GoodsConst.CalcFightPoint(baseAttrs, true);

                // The next record is looked up by medalVO.next; when it is missing,
                // SetMedalAttrByVO gets null, builds empty text and so hides nextAttrGO.
                global::com.game.data.SysMedal nextVO = global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysMedal>((uint)medalVO.next);
                SetMedalAttrByVO(nextAttrGO, nextVO);
                if (nextVO != null)
                {
                    global::com.game.data.SysThroughVo throughVo = global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysThroughVo>((uint)nextVO.through);
                    // Requirement line: localized prefix, an NGUI color tag, the climb-tower full
                    // name from the next record's through entry, then a localized suffix.
                    lab_desc.text = global::LanguageManager.GetWord("MedalTips_500") + "[09C600]"
                        + global::com.game.module.test.Singleton<global::Com.Game.Module.ClimbTower.ClimbTowerMode>.Instance.GetFullName(throughVo)
                        + global::LanguageManager.GetWord("MedalTips_600");
                    // Places the next block 40 units below the bottom of the base text. For
                    // example, base at y = 0 with a label 60 high puts nextAttrGO at y = -100.
                    UnityEngine.Vector3 position = baseAttrGO.transform.localPosition;
                    position.y -= global::NGUITools.FindInChild<global::UILabel>(baseAttrGO, "lab_value").height + 40;
                    nextAttrGO.transform.localPosition = position;
                }
                else
                {
                    lab_desc.text = global::LanguageManager.GetWord("MedalTips_700");
                }

                // Registration runs through a coroutine so the handler is installed one frame
                // later, not during the frame in which the view opened.
                global::com.game.module.test.CoroutineManager.StartCoroutine(AddGlobalClick(), true);
                btn_on.onClick = OnGotoTower;
            }
        }

        private void OnGotoTower(UnityEngine.GameObject go)
        {
            if (__Hotfix0_OnGotoTower != null)
            {
                __Hotfix0_OnGotoTower.__Gen_Delegate_Imp29(this, go);
            }
            else
            {
                // All views are closed before the guide with id 19 is opened.
                global::com.game.module.test.ViewManager.CloseAllView(false, null);
                global::Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(19, null);
            }
        }

        private void OnGlobalClickHandler(UnityEngine.GameObject e)
        {
            if (__Hotfix0_OnGlobalClickHandler != null)
            {
                __Hotfix0_OnGlobalClickHandler.__Gen_Delegate_Imp29(this, e);
            }
            else
            {
                // Clicks arriving after the tooltip closed, or with no target object, are ignored.
                if (!IsOpened || e == null)
                {
                    return;
                }
                // A click outside this view's hierarchy closes the tooltip; a click inside it
                // starts the registration coroutine again, so the following click is also checked.
                if (!global::CommonMode.IsChild(gameObject, e))
                {
                    CloseView();
                }
                else
                {
                    global::com.game.module.test.CoroutineManager.StartCoroutine(AddGlobalClick(), true);
                }
            }
        }

        private System.Collections.IEnumerator AddGlobalClick()
        {
            if (__Hotfix0_AddGlobalClick != null)
            {
                return __Hotfix0_AddGlobalClick.__Gen_Delegate_Imp171(this) as System.Collections.IEnumerator;
            }
            else
            {
                return AddGlobalClickRoutine();
            }
        }

        private System.Collections.IEnumerator AddGlobalClickRoutine()
        {
            // Yielding a plain value in a Unity coroutine waits one frame before the handler is
            // set.
            yield return 1;
            global::UICamera.SetUIGlobalClickHandler(OnGlobalClickHandler, false);
        }

        private System.Collections.Generic.Dictionary<global::Assets.Scripts.com.game.consts.PropertyConst, int> SetMedalAttrByVO(UnityEngine.GameObject go, global::com.game.data.SysMedal vo)
        {
            if (__Hotfix0_SetMedalAttrByVO != null)
            {
                return __Hotfix0_SetMedalAttrByVO.__Gen_Delegate_Imp720(this, go, vo) as System.Collections.Generic.Dictionary<global::Assets.Scripts.com.game.consts.PropertyConst, int>;
            }
            else
            {
                // For each row of vo.attr: [0] property id, [1] display mode, [2] value. Mode 0
                // prints the value as is; any other mode divides it by 100 and appends "%". For
                // example, {p, 1, 250} gives "name：2.5%" and maps p to 250.
                Dictionary<global::Assets.Scripts.com.game.consts.PropertyConst, int> attrs = new Dictionary<global::Assets.Scripts.com.game.consts.PropertyConst, int>();
                string text = string.Empty;
                if (vo != null)
                {
                    for (int index = 0, count = vo.attr.Length; index < count; index++)
                    {
                        uint[] attr = vo.attr[index];
                        global::Assets.Scripts.com.game.consts.PropertyConst property = (global::Assets.Scripts.com.game.consts.PropertyConst)(int)attr[0];
                        // Dictionary.Add throws if one record lists the same property twice.
                        attrs.Add(property, (int)attr[2]);
                        string propertyName = global::Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById(property, false);
                        if (attr[1] == 0u)
                        {
                            text = text + propertyName + AttrGap + attr[2] + "\n";
                        }
                        else
                        {
                            text = text + propertyName + AttrGap + (float)attr[2] / 100f + "%\n";
                        }
                    }
                }
                // The trailing newline is trimmed before display; an empty text (null record or no
                // rows) makes SetAttrValue hide the block.
                SetAttrValue(go, SubStringEndBr(text), string.Empty);
                return attrs;
            }
        }

        private void SetAttrValue(UnityEngine.GameObject go, string value, string title = "")
        {
            if (__Hotfix0_SetAttrValue != null)
            {
                __Hotfix0_SetAttrValue.__Gen_Delegate_Imp72(this, go, value, title);
            }
            else
            {
                global::UILabel valueLabel = global::NGUITools.FindInChild<global::UILabel>(go, "lab_value");
                // Update is called right after the text changes so the label's size is refreshed
                // now; HandleAfterOpenView reads that height to place the next block.
                valueLabel.text = value;
                ((global::UIRect)valueLabel).Update();
                if (!string.IsNullOrEmpty(title))
                {
                    global::UILabel titleLabel = global::NGUITools.FindInChild<global::UILabel>(go, "title");
                    if (titleLabel != null)
                    {
                        titleLabel.text = title;
                    }
                }
                // The block stays visible only when there is text to show.
                go.SetActive(!string.IsNullOrEmpty(value));
            }
        }

        private string SubStringEndBr(string str)
        {
            if (__Hotfix0_SubStringEndBr != null)
            {
                return __Hotfix0_SubStringEndBr.__Gen_Delegate_Imp116(this, str) as string;
            }
            else
            {
                // Removes a single trailing newline. A string that is just "\n" has length 1 and
                // is returned unchanged.
                if (!string.IsNullOrEmpty(str) && str.Length > 1 && str[str.Length - 1] == '\n')
                {
                    return str.Substring(0, str.Length - 1);
                }
                return str;
            }
        }

        private void SetStar(int star)
        {
            if (__Hotfix0_SetStar != null)
            {
                __Hotfix0_SetStar.__Gen_Delegate_Imp35(this, star);
            }
            else
            {
                // The first star entries get "star02" and the rest get "star01". For example, star
                // 3 lights indexes 0 to 2. Values of 9 or more light all nine, and 0 or less
                // lights none.
                for (int index = 0; index < 9; index++)
                {
                    global::UISprite sprite = StarList.itemList[index].GetComponent<global::UISprite>();
                    sprite.spriteName = index < star ? "star02" : "star01";
                }
            }
        }

        public void openViewByID(uint medalID, global::Com.Game.Module.Tips.PopupRule rule, float clickX = 0f, float clickY = 0f, bool isShowGradeButton = true, int istyle = 0)
        {
            if (__Hotfix0_openViewByID != null)
            {
                __Hotfix0_openViewByID.__Gen_Delegate_Imp1238(this, medalID, rule, clickX, clickY, isShowGradeButton, istyle);
            }
            else
            {
                // Id 0 is ignored and the view does not open.
                if (medalID == 0u)
                {
                    return;
                }
                // Reopening while already open clears the previous medal before loading the new
                // one.
                if (IsOpened)
                {
                    ClearData();
                }
                popupRule = rule;
                this.medalID = medalID;
                // medalVO is loaded before OpenView, and HandleAfterOpenView reads it directly.
                medalVO = global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysMedal>(medalID);
                SetClickWorldPos(clickX, clickY);
                i_Stype = istyle;
                OpenView();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            if (__Hotfix0_HandleBeforeCloseView != null)
            {
                __Hotfix0_HandleBeforeCloseView.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Closing resets the medal id through the same ClearData used on reopen.
                ClearData();
            }
        }

        private void ClearData()
        {
            if (__Hotfix0_ClearData != null)
            {
                __Hotfix0_ClearData.__Gen_Delegate_Imp16(this);
            }
            else
            {
                medalID = 0u;
            }
        }

        public override float GetPanelWidth()
        {
            if (__Hotfix0_GetPanelWidth != null)
            {
                return (float)__Hotfix0_GetPanelWidth.__Gen_Delegate_Imp54(this);
            }
            else
            {
                // Panel size comes from the background sprite; the height adds 50 units on top of
                // the sprite's height.
                return spr_background.width;
            }
        }

        public override float GetPanelHeight()
        {
            if (__Hotfix0_GetPanelHeight != null)
            {
                return (float)__Hotfix0_GetPanelHeight.__Gen_Delegate_Imp54(this);
            }
            else
            {
                return spr_background.height + 50;
            }
        }

        protected override void AddOpenTween()
        {
            if (__Hotfix0_AddOpenTween != null)
            {
                __Hotfix0_AddOpenTween.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Replaces the opening tween with an alpha tween built by CommonMode for this
                // view's gameObject.
                showTween = global::com.game.module.test.Singleton<global::CommonMode>.Instance.GetOpenViewAlphaTween(gameObject);
            }
        }
    }
}
