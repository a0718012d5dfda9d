/*
 * Shows a top-layer tip for a guard growth item: the item's bag count, a growth slider measured
 * against a cap, and a per-attribute breakdown, with a growth request sent on use. OpenView stores
 * the inputs and then opens the view, and Init binds the widgets. HandleAfterOpenView draws from
 * the guard info when the guard-sprite mode holds no grow message yet; otherwise it hands off to
 * Update, which draws from that message. OnUseClick then chooses between a shortage guide, a cap
 * message and the request, using the fields these methods leave behind.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using Proto;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class GuardGrowupTipsView : BaseView<GuardGrowupTipsView>
{
    private Button btn_close;

    private Button btn_use;

    /// <summary>
    /// Bag count of the growth item, set in OpenView and again in Update. OnUseClick reads this
    /// stored value, so it is only as fresh as the last of those calls.
    /// </summary>
    private int goodsnum;

    private SysItemVo goodsitem;

    private UILabel name;

    private UILabel slidernum;

    private UISprite touxiang;

    private uint goodsId;

    /// <summary>
    /// Growth cap taken from nums[1]. It is the slider's denominator and the value OnUseClick
    /// compares the current growth against.
    /// </summary>
    private uint goodscanuse;

    private UISlider slider;

    private UIGrid grid;

    /// <summary>
    /// Item record looked up from the second OpenView argument. Its attr string supplies the
    /// attribute id and coefficient pairs listed in the grid.
    /// </summary>
    private SysItemVo gzizhi;

    /// <summary>
    /// Grow message copied from the guard-sprite mode. When it is null, growth is read from
    /// guardinfo instead, both when drawing and in OnUseClick.
    /// </summary>
    private GuardGrowUpMsg_63_4 GuardGrow;

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    public override string url
    {
        get
        {
            return "UI/Tips/WingTips/growuptip.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopLayer;
        }
    }

    /// <summary>
    /// nums must hold at least two entries: the item id at index 0 and the cap at index 1. All
    /// lookups run before base.OpenView, so the fields are set before the view draws.
    /// </summary>
    public void OpenView(int[] nums, int goodszizhi)
    {
        goodsId = (uint)nums[0];
        goodscanuse = (uint)nums[1];
        goodsnum = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(goodsId, -1);
        goodsitem = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
        gzizhi = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goodszizhi);
        base.OpenView();
    }

    protected override void Init()
    {
        this.FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject e)
        {
            CloseView();
            return;
        };
        btn_close = this.FindInChild<Button>("close");
        btn_close.onClick = OnCloseClick;
        name = this.FindInChild<UILabel>("touxiang/name");
        touxiang = this.FindInChild<UISprite>("touxiang");
        btn_use = this.FindInChild<Button>("use");
        btn_use.onClick = OnUseClick;
        slider = this.FindInChild<UISlider>("touxiang/zhi");
        grid = this.FindInChild<UIGrid>("attr/Grid");
        slidernum = this.FindInChild<UILabel>("touxiang/zhi/txt");
    }

    protected override void HandleAfterOpenView()
    {
        GuardGrow = new GuardGrowUpMsg_63_4();
        // Which branch below runs depends only on whether the mode already holds a grow message.
        GuardGrow = Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.grow;
        if (GuardGrow == null)
        {
            string text = GoodsConst.ConvertColorFormat(goodsitem.color, true);
            name.text = string.Format(text, goodsitem.name) + string.Format(LanguageManager.GetWord("GuardGrowupTipsView_100"), goodsnum.ToString());
            ItemContainer itemContainer = touxiang.gameObject.AddMissingComponent<ItemContainer>().initContainer();
            itemContainer.setGoods((uint)goodsitem.icon, 0, true);
            itemContainer.SetBind(0);
            itemContainer.updateGoodsSprite(true);
            // The fill ratio is growth over cap, and the float cast keeps the division fractional.
            // With growth 3 and cap 10, the slider sits at 0.3 and the label reads 3/10.
            slider.value = Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.guardinfo.grow / (float)goodscanuse;
            slidernum.text = Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.guardinfo.grow + "/" + goodscanuse;
            // Only the first value of the growth item's attr is used, read as a rate in
            // ten-thousandths: 500 becomes 0.05 below and is shown as 5%.
            int[] stringToInt = StringUtils.GetStringToInt(goodsitem.attr);
            int[][] arrayStringToInt = StringUtils.GetArrayStringToInt2(gzizhi.attr);
            // Row i of the grid is labelled with the property name of pair i, so the grid needs at
            // least as many children as there are pairs.
            for (int i = 0; i < arrayStringToInt.Length; i++)
            {
                grid.transform.GetChild(i).GetComponent<UILabel>().text = PlayerConst.getPropertyNameById((PropertyConst)arrayStringToInt[i][0]) + "：";
            }
            for (int j = 0; j < arrayStringToInt.Length; j++)
            {
                GameObject gameObject = grid.transform.GetChild(j).gameObject;
                if (!(gameObject == null))
                {
                    // Each row shows talent times the coefficient, then a bonus of growth times
                    // rate times that base. With talent 20, coefficient 10, growth 3 and rate
                    // 0.05, this reads 200+30.
                    NGUITools.FindInChild<UILabel>(gameObject, "basenum").text = Mathf.RoundToInt((float)(Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.guardinfo.talent * arrayStringToInt[j][1])) + "+" + Mathf.RoundToInt((float)Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.guardinfo.grow * (stringToInt[0] / 10000f) * (float)Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.guardinfo.talent * arrayStringToInt[j][1]);
                    // The per-use gain is rate times talent times coefficient, followed by the
                    // rate as a rounded percent inside a color tag. The same numbers give 10(5%).
                    NGUITools.FindInChild<UILabel>(gameObject, "addnum").text = Mathf.RoundToInt(stringToInt[0] / 10000f * (float)Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.guardinfo.talent * arrayStringToInt[j][1]) + "([9cff00]" + Mathf.RoundToInt(stringToInt[0] / 100f) + "%[-])";
                }
            }
        }
        else
        {
            Update();
        }
    }

    private void OnCloseClick(GameObject obj)
    {
        CloseView();
    }

    /// <summary>
    /// Checks run in order. With none of the item in the bag, the acquisition guide opens for
    /// goodsId; at the cap a message is shown; otherwise the growth request is sent. The growth
    /// value compared comes from guardinfo or from the grow message, matching how the view was
    /// drawn.
    /// </summary>
    private void OnUseClick(GameObject obj)
    {
        if (goodsnum > 0)
        {
            if (GuardGrow == null)
            {
                if (Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.guardinfo.grow == goodscanuse)
                {
                    MessageManager.Show(LanguageManager.GetWord("GuardGrowupTipsView_200"));
                }
                else
                {
                    Singleton<com.game.module.GuardSprite.GuardSpriteControl>.Instance.request4();
                }
            }
            else if (GuardGrow.grow == goodscanuse)
            {
                MessageManager.Show(LanguageManager.GetWord("GuardGrowupTipsView_300"));
            }
            else
            {
                Singleton<com.game.module.GuardSprite.GuardSpriteControl>.Instance.request4();
            }
        }
        else
        {
            Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
        }
    }

    /// <summary>
    /// Redraws every widget from fresh state. It rereads the bag count and the mode's grow message,
    /// then takes growth from that message, while talent still comes from guardinfo. It needs the
    /// grow message to be present, as it is whenever HandleAfterOpenView calls it.
    /// </summary>
    public void Update()
    {
        goodsnum = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(goodsId, -1);
        GuardGrow = Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.grow;
        string text = GoodsConst.ConvertColorFormat(goodsitem.color, true);
        name.text = string.Format(text, goodsitem.name) + string.Format(LanguageManager.GetWord("GuardGrowupTipsView_400"), goodsnum.ToString());
        ItemContainer itemContainer = touxiang.gameObject.AddMissingComponent<ItemContainer>().initContainer();
        itemContainer.setGoods((uint)goodsitem.icon, 0, true);
        itemContainer.SetBind(0);
        itemContainer.updateGoodsSprite(true);
        slider.value = GuardGrow.grow / (float)goodscanuse;
        slidernum.text = GuardGrow.grow + "/" + goodscanuse;
        int[] stringToInt = StringUtils.GetStringToInt(goodsitem.attr);
        int[][] arrayStringToInt = StringUtils.GetArrayStringToInt2(gzizhi.attr);
        for (int i = 0; i < arrayStringToInt.Length; i++)
        {
            grid.transform.GetChild(i).GetComponent<UILabel>().text = PlayerConst.getPropertyNameById((PropertyConst)arrayStringToInt[i][0]) + "：";
        }
        for (int j = 0; j < arrayStringToInt.Length; j++)
        {
            GameObject gameObject = grid.transform.GetChild(j).gameObject;
            if (!(gameObject == null))
            {
                // Same breakdown and rounding as in HandleAfterOpenView, with growth taken from
                // the grow message.
                NGUITools.FindInChild<UILabel>(gameObject, "basenum").text = Mathf.RoundToInt((float)(Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.guardinfo.talent * arrayStringToInt[j][1])) + "+" + Mathf.RoundToInt((float)GuardGrow.grow * (stringToInt[0] / 10000f) * (float)Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.guardinfo.talent * arrayStringToInt[j][1]);
                NGUITools.FindInChild<UILabel>(gameObject, "addnum").text = Mathf.RoundToInt(stringToInt[0] / 10000f * (float)Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.guardinfo.talent * arrayStringToInt[j][1]) + "([9cff00]" + Mathf.RoundToInt(stringToInt[0] / 100f) + "%[-])";
            }
        }
    }
}
