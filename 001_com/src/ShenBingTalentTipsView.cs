/*
 * Shows a tip for the item that raises ShenBing talent, and spends it. OpenView takes the item id
 * and the talent cap from a two-entry array, reads the bag count and loads the item config. The
 * talent value comes from ShenBingMode.zizhi when that is set, and otherwise from ShenBinginfo.
 * HandleAfterOpenView draws from ShenBinginfo itself and hands the zizhi case to Update. Both
 * paths draw the name with bag count, the icon, a talent/cap slider and one row per item
 * attribute. OnUseClick sends request3 while below the cap, shows a message at the cap, and opens
 * the acquisition guide when the bag is empty.
 */
using com.game.data;
using UnityEngine;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.manager;
using com.game.module.ShenBing;
using Assets.Scripts.com.game.module.Tips;
using Assets.Scripts.com.game.consts;
using Proto;
using Assets.Scripts.com.game.module.Role.Goods;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class ShenBingTalentTipsView : BaseView<ShenBingTalentTipsView>
{
    private Button btn_close;

    private Button btn_use;

    /// <summary>
    /// The bag count of the talent item, read in OpenView and again in Update. OnUseClick gates on
    /// this cached value.
    /// </summary>
    private int goodsnum;

    private SysItemVo goodsitem;

    private UILabel name;

    private UILabel slidernum;

    private UISprite touxiang;

    private uint goodsId;

    /// <summary>
    /// The talent cap. It is the slider's denominator and the value OnUseClick compares against to
    /// refuse further use.
    /// </summary>
    private uint goodscanuse;

    private UISlider slider;

    private UIGrid grid;

    /// <summary>
    /// Cached from ShenBingMode.zizhi. Null selects the ShenBinginfo path in HandleAfterOpenView
    /// and OnUseClick; otherwise its talent field is the current value.
    /// </summary>
    private WeaponTalentUpMsg_69_3 Talent;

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
            return "UI/Tips/WingTips/zizhitip.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopLayer;
        }
    }

    public void OpenView(int[] nums)
    {
        // nums needs at least two entries: the item id first, then the cap.
        goodsId = (uint)nums[0];
        goodscanuse = (uint)nums[1];
        goodsnum = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(goodsId);
        goodsitem = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
        OpenView();
    }

    protected override void Init()
    {
        FindInChild<UIWidgetContainer>("mask").onClick = delegate
        {
            CloseView();
        };
        btn_close = FindInChild<Button>("close");
        btn_close.onClick = OnCloseClick;
        name = FindInChild<UILabel>("touxiang/name");
        touxiang = FindInChild<UISprite>("touxiang");
        btn_use = FindInChild<Button>("use");
        btn_use.onClick = OnUseClick;
        slider = FindInChild<UISlider>("touxiang/zhi");
        grid = FindInChild<UIGrid>("attr/Grid");
        slidernum = FindInChild<UILabel>("touxiang/zhi/txt");
    }

    protected override void HandleAfterOpenView()
    {
        Talent = Singleton<ShenBingMode>.Instance.zizhi;
        // With no stored talent-up message, the current talent is read from ShenBinginfo.
        if (Talent == null)
        {
            string arg = com.game.consts.GoodsConst.ConvertColorFormat(goodsitem.color, true);
            name.text = string.Format(arg, goodsitem.name) + string.Format(LanguageManager.GetWord("ShenBingTalentTipsView_100"), goodsnum.ToString());
            ItemContainer itemContainer = touxiang.gameObject.AddMissingComponent<ItemContainer>().initContainer();
            itemContainer.setGoods((uint)goodsitem.icon, 0u);
            itemContainer.SetBind((byte)0);
            itemContainer.updateGoodsSprite(true);
            // The float casts keep the fraction. For example, talent 3 with cap 10 gives a slider
            // value of 0.3 and the text "3/10".
            slider.value = (float)Singleton<ShenBingMode>.Instance.ShenBinginfo.talent / (float)goodscanuse;
            slidernum.text = Singleton<ShenBingMode>.Instance.ShenBinginfo.talent + "/" + goodscanuse;
            // Each parsed row is [propertyId, valuePerItem], and row i drives grid child i. The
            // grid therefore needs at least as many children as the item has attribute rows.
            int[][] arrayStringToInt = StringUtils.GetArrayStringToInt2(goodsitem.attr);
            for (int i = 0; i < arrayStringToInt.Length; i++)
            {
                // The first pass writes the property name and a full-width colon on the label of
                // the row object itself.
                grid.transform.GetChild(i).GetComponent<UILabel>().text = PlayerConst.getPropertyNameById((PropertyConst)arrayStringToInt[i][0], false) + "：";
            }
            for (int j = 0; j < arrayStringToInt.Length; j++)
            {
                GameObject gameObject = grid.transform.GetChild(j).gameObject;
                if (!(gameObject == null))
                {
                    // basenum is the talent multiplied by the per-item value, and addnum shows the
                    // per-item value. For example, talent 3 and value 20 give 60 and 20.
                    NGUITools.FindInChild<UILabel>(gameObject, "basenum").text = Singleton<ShenBingMode>.Instance.ShenBinginfo.talent * arrayStringToInt[j][1] + string.Empty;
                    NGUITools.FindInChild<UILabel>(gameObject, "addnum").text = "[09c600]" + arrayStringToInt[j][1] + "[-]";
                }
            }
        }
        else
        {
            // A stored message exists, so Update draws the same layout using zizhi's talent.
            Update();
        }
    }

    private void OnCloseClick(GameObject obj)
    {
        CloseView();
    }

    /// <summary>
    /// The cap is compared against the same talent source that HandleAfterOpenView used. The two
    /// branches show different message keys at the cap.
    /// </summary>
    private void OnUseClick(GameObject obj)
    {
        if (goodsnum > 0)
        {
            if (Talent == null)
            {
                if (Singleton<ShenBingMode>.Instance.ShenBinginfo.talent == goodscanuse)
                {
                    MessageManager.Show(LanguageManager.GetWord("ShenBingTalentTipsView_200"), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    Singleton<ShenBingControl>.Instance.request3();
                }
            }
            else if (Talent.talent == goodscanuse)
            {
                MessageManager.Show(LanguageManager.GetWord("ShenBingTalentTipsView_300"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                Singleton<ShenBingControl>.Instance.request3();
            }
        }
        else
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
        }
    }

    /// <summary>
    /// Re-reads the bag count and zizhi, then redraws every field. It reads Talent.talent, so it
    /// expects zizhi to be set. The name line uses a different language key from the open path.
    /// </summary>
    public void Update()
    {
        goodsnum = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(goodsId);
        Talent = Singleton<ShenBingMode>.Instance.zizhi;
        string arg = com.game.consts.GoodsConst.ConvertColorFormat(goodsitem.color, true);
        name.text = string.Format(arg, goodsitem.name) + string.Format(LanguageManager.GetWord("ShenBingTalentTipsView_400"), goodsnum.ToString());
        ItemContainer itemContainer = touxiang.gameObject.AddMissingComponent<ItemContainer>().initContainer();
        itemContainer.setGoods((uint)goodsitem.icon, 0u);
        itemContainer.SetBind((byte)0);
        itemContainer.updateGoodsSprite(true);
        slider.value = (float)Talent.talent / (float)goodscanuse;
        slidernum.text = Talent.talent + "/" + goodscanuse;
        int[][] arrayStringToInt = StringUtils.GetArrayStringToInt2(goodsitem.attr);
        for (int i = 0; i < arrayStringToInt.Length; i++)
        {
            grid.transform.GetChild(i).GetComponent<UILabel>().text = PlayerConst.getPropertyNameById((PropertyConst)arrayStringToInt[i][0], false) + "：";
        }
        for (int j = 0; j < arrayStringToInt.Length; j++)
        {
            GameObject gameObject = grid.transform.GetChild(j).gameObject;
            if (!(gameObject == null))
            {
                NGUITools.FindInChild<UILabel>(gameObject, "basenum").text = Talent.talent * arrayStringToInt[j][1] + string.Empty;
                NGUITools.FindInChild<UILabel>(gameObject, "addnum").text = "[09c600]" + arrayStringToInt[j][1] + "[-]";
            }
        }
    }
}
