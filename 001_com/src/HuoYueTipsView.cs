/*
 * Shows a pop-up listing reward items from one of two sources: a PDailyGiftItem or a
 * SysLivenessVo. Each OpenView overload stores its argument, sets the other source to null and
 * calls the base OpenView. HandleAfterOpenView then picks its branch by whether GiftVo is set. It
 * fills item slots under "get/items", reusing slot objects from earlier opens and cloning the
 * template when more are needed. Every member first checks its static XLua DelegateBridge and,
 * when one is assigned, forwards to it instead of running the C# body.
 */
using System.Collections.Generic;

using XLua;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class HuoYueTipsView : global::com.game.module.test.BaseView<HuoYueTipsView>
{
    public Button btn_close;
    public UIGrid grid;
    private global::com.game.data.SysLivenessVo vo;
    private global::PCustomDataType.PDailyGiftItem GiftVo;
    /// <summary>
    /// Item objects activated by the last fill; HandleAfterOpenView hides and forgets them before
    /// filling again, so slots left over from a longer earlier list do not stay visible.
    /// </summary>
    private List<UnityEngine.GameObject> games = new List<UnityEngine.GameObject>();

    /// <summary>
    /// One bridge per hookable member; while a bridge is null the matching C# body below runs.
    /// </summary>
    private static XLua.DelegateBridge _c__Hotfix0_ctor;
    private static XLua.DelegateBridge __Hotfix0_get_isDestroy;
    private static XLua.DelegateBridge __Hotfix0_get_url;
    private static XLua.DelegateBridge __Hotfix0_get_layerType;
    private static XLua.DelegateBridge __Hotfix0_get_IsAdaptive;
    private static XLua.DelegateBridge __Hotfix0_OpenView;
    private static XLua.DelegateBridge __Hotfix1_OpenView;
    private static XLua.DelegateBridge __Hotfix0_Init;
    private static XLua.DelegateBridge __Hotfix0_HandleAfterOpenView;
    private static XLua.DelegateBridge __Hotfix0_OnCloseClick;

    public HuoYueTipsView()
    {
        if (_c__Hotfix0_ctor != null)
        {
            _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
        }
    }

    public override bool isDestroy
    {
        get
        {
            if (__Hotfix0_get_isDestroy != null)
            {
                return __Hotfix0_get_isDestroy.__Gen_Delegate_Imp34(this);
            }
            else
            {
                return true;
            }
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
                return "UI/Tips/HuoYueTips/HuoYueTipsView.assetbundle";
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

    public void OpenView(global::PCustomDataType.PDailyGiftItem vo)
    {
        if (__Hotfix0_OpenView != null)
        {
            __Hotfix0_OpenView.__Gen_Delegate_Imp29(this, vo);
        }
        else
        {
            // Setting vo to null matters, because HandleAfterOpenView takes the gift branch only
            // when GiftVo is non-null and otherwise reads vo.
            GiftVo = vo;
            this.vo = null;
            base.OpenView();
        }
    }

    public void OpenView(global::com.game.data.SysLivenessVo vo)
    {
        if (__Hotfix1_OpenView != null)
        {
            __Hotfix1_OpenView.__Gen_Delegate_Imp29(this, vo);
        }
        else
        {
            // Clearing GiftVo sends HandleAfterOpenView down the liveness branch, which reads vo
            // without a null check.
            GiftVo = null;
            this.vo = vo;
            base.OpenView();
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
            // A click on the "mask" child closes the view, just like the close button.
            this.FindInChild<UIWidgetContainer>("mask").onClick = (UnityEngine.GameObject e) =>
            {
                CloseView();
            };
            btn_close = this.FindInChild<Button>("btn_close");
            grid = this.FindInChild<UIGrid>("get/items");
            btn_close.onClick = OnCloseClick;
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
            // The template is the child named "0", so it also serves as the slot for index 0 and
            // is never cloned for that index.
            UnityEngine.GameObject template = NGUITools.FindChild(gameObject, "get/items/0");
            // Makes sure the template carries an ItemContainer, so GetComponent on the index-0
            // slot returns one, and clones made from it carry one as well.
            NGUITools.AddMissingComponent<ItemContainer>(template);
            foreach (UnityEngine.GameObject shown in games)
            {
                shown.SetActive(false);
            }
            games.Clear();

            // Gift source: each reward entry supplies id, count and bind, and the header text is
            // GiftVo.val followed by a localized word.
            if (GiftVo != null)
            {
                this.FindInChild<UILabel>("huoyue").text = GiftVo.val + LanguageManager.GetWord("HuoYueTipsView_200");
                for (int index = 0; index < GiftVo.reward.Count; index++)
                {
                    // Slots are looked up by index name, so clones created and renamed on an
                    // earlier open are reused rather than duplicated.
                    UnityEngine.GameObject itemGo = NGUITools.FindChild(gameObject, "get/items/" + index);
                    ItemContainer container;
                    if (itemGo != null)
                    {
                        container = itemGo.GetComponent<ItemContainer>();
                    }
                    else
                    {
                        itemGo = NGUITools.AddChild(template.transform.parent.gameObject, template);
                        container = NGUITools.AddMissingComponent<ItemContainer>(itemGo);
                    }
                    // Renaming to the index lets the lookup above find this clone on the next
                    // open.
                    itemGo.name = index.ToString();
                    container.initContainer();
                    UnityEngine.GameObject background = container.gameObject.transform.Find("background").gameObject;
                    // Only the gift branch resets the background sprite to "frame_item"; the
                    // liveness branch leaves whatever the slot already had.
                    background.GetComponent<UISprite>().spriteName = "frame_item";
                    container.setGoods(GiftVo.reward[index].id, 0u, true, 0);
                    NGUITools.FindInChild<UILabel>(itemGo, "num").text = GiftVo.reward[index].count.ToString();
                    container.SetBind(GiftVo.reward[index].bind);
                    container.updateGoodsSprite(true);
                    itemGo.SetActive(true);
                    games.Add(itemGo);
                }
            }
            else
            {
                // Liveness source: each row of vo.reward is read as [0] goods id, [1] count shown
                // in the "num" label, [2] bind flag. For example, the row {id, 5, 1} shows the
                // count "5" and calls SetBind(1).
                this.FindInChild<UILabel>("huoyue").text = vo.unikey + LanguageManager.GetWord("HuoYueTipsView_100");
                uint[][] rewards = vo.reward;
                for (int index = 0; index < rewards.Length; index++)
                {
                    uint[] reward = rewards[index];
                    UnityEngine.GameObject itemGo = NGUITools.FindChild(gameObject, "get/items/" + index);
                    ItemContainer container;
                    if (itemGo != null)
                    {
                        container = itemGo.GetComponent<ItemContainer>();
                    }
                    else
                    {
                        itemGo = NGUITools.AddChild(template.transform.parent.gameObject, template);
                        container = NGUITools.AddMissingComponent<ItemContainer>(itemGo);
                    }
                    itemGo.name = index.ToString();
                    container.initContainer();
                    container.setGoods(reward[0], 0u, true, 0);
                    NGUITools.FindInChild<UILabel>(itemGo, "num").text = reward[1].ToString();
                    // The byte cast keeps only the low 8 bits of the bind value.
                    container.SetBind((byte)reward[2]);
                    container.updateGoodsSprite(true);
                    itemGo.SetActive(true);
                    games.Add(itemGo);
                }
            }
            // Repositioning runs after all slots are activated, so the grid arranges exactly the
            // items shown for this fill.
            grid.Reposition();
        }
    }

    private void OnCloseClick(UnityEngine.GameObject obj)
    {
        if (__Hotfix0_OnCloseClick != null)
        {
            __Hotfix0_OnCloseClick.__Gen_Delegate_Imp29(this, obj);
        }
        else
        {
            base.CloseView();
        }
    }
}
