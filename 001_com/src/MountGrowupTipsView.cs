/*
 * Shows a growth-item tip for one of four advancement systems (mount, trump, dancer, spellbook),
 * chosen by the type passed to OpenView. OpenView(int[], ...) stores the item id, the growth cap
 * and two item records, then opens the panel. HandleAfterOpenView sets the icon and calls
 * UpdateInfo, which reads the bag count plus the current growth and talent from the matching mode
 * singleton and fills the name, progress bar and attribute rows. The use button sends that
 * system's growth request, and DataUpdated reruns UpdateInfo when the matching mode reports its
 * growth change.
 */
using UnityEngine;
using com.game.module.test;
using com.game.Public.Message;
using com.game.module.Guide;
using Com.Game.Module.Mount;
using Com.Game.Module.Dancer;
using Com.Game.Module.Trump;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.manager;
using com.game.module.Spellbook;
using com.game.data;
using com.game.utils;
using com.game.vo;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game;

/// <summary>
/// 坐骑成长丹
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MountGrowupTipsView : BaseView<MountGrowupTipsView>
{

    /// <summary>
    /// Holds prebuilt attribute rows; UpdateInfo hides every child, then re-enables one row per
    /// attribute pair in the talent item's attr data, in child order.
    /// </summary>
    private UIGrid grid;
    /// <summary>
    ///  使用按钮
    /// </summary>
    private Button btn_use;
    /// <summary>
    /// 	坐骑成长丹数量
    /// </summary>
    private int goodsnum;
    /// <summary>
    /// 	坐骑成长丹item
    /// </summary>
    private SysItemVo goodsitem;
    /// <summary>
    /// 坐骑成长丹名称
    /// </summary>
    private UILabel name;
    /// <summary>
    /// 资质进度数值
    /// </summary>
    private UILabel slidernum;
    /// <summary>
    /// 坐骑成长丹头像
    /// </summary>
    private UISprite touxiang;
    /// <summary>
    /// 	坐骑成长丹itemid
    /// </summary>
    private uint goodsId;
    /// <summary>
    /// 坐骑可用成长
    /// </summary>
    private uint goodscanuse;
    /// <summary>
    /// 坐骑成长进度条
    /// </summary>
    private UISlider slider;
    /// <summary>
    /// 坐骑成长丹需要的资质
    /// </summary>
    private SysItemVo gzizhi;
    /// <summary>
    /// Selects which of the four mode singletons GetGrow, GetTalent, DataUpdated and OnUseClick
    /// consult; for any other value the getters return 0 and the use button sends nothing.
    /// </summary>
    private AdvancetipsView.Tipstype opentype;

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

            return "UI/Tips/MountTips/MountGrowupTipsView.assetbundle";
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
    /// init
    /// </summary>
    protected override void Init()
    {
        // Clicking the background mask and clicking the close button both only close the panel.
        FindInChild<UIWidgetContainer>("mask").onClick = (GameObject e) =>
        {
            CloseView();
        };
        ((UIWidgetContainer)FindInChild<Button>("close")).onClick = (GameObject e) =>
        {
            CloseView();
        };
        name = FindInChild<UILabel>("touxiang/name");
        touxiang = FindInChild<UISprite>("touxiang");
        btn_use = FindInChild<Button>("use");
        ((UIWidgetContainer)btn_use).onClick = OnUseClick;
        slider = FindInChild<UISlider>("touxiang/zhi");
        grid = FindInChild<UIGrid>("attr/Grid");
        slidernum = FindInChild<UILabel>("touxiang/zhi/txt");
    }


    /// <summary>
    /// 打开界面
    /// </summary>
    /// <param name="nums"></param>
    /// <param name="goodszizhi"></param>
    /// <param name="t"></param>
    public void OpenView(int[] nums, int goodszizhi, AdvancetipsView.Tipstype t = AdvancetipsView.Tipstype.Mount)
    {
        //坐骑成长丹所带的可用成长
        opentype = t;
        // nums must hold at least two entries: index 0 is the growth item's id, and index 1 is the
        // growth cap that IsFull, the progress bar and its label compare against.
        goodsId = (uint)nums[0];
        goodscanuse = (uint)nums[1];
        // Both records are looked up once per open and reused by every UpdateInfo call until the
        // next OpenView.
        goodsitem = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
        //坐骑成长丹包含的资质
        gzizhi = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goodszizhi);

        // The parameterless OpenView runs only after goodsitem and gzizhi are set, because
        // HandleAfterOpenView and UpdateInfo dereference both.
        OpenView();
    }


    protected override void HandleAfterOpenView()
    {
        //头像
        ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(touxiang.gameObject).initContainer();
        container.setGoods((uint)goodsitem.icon, 0, true, 0);
        container.SetBind(0);
        container.updateGoodsSprite(true);
        // Runs after the icon is set, so the first paint already has the bag count, progress and
        // attribute rows.
        UpdateInfo();
    }

    /// <summary>
    /// 监听
    /// </summary>
    public override void RegisterUpdateHandler()
    {
        // Subscribes to all four modes regardless of opentype, and DataUpdated filters by sender;
        // CancelUpdateHandler must remove the same four delegates or stale handlers stay on the
        // singletons.
        Singleton<TrumpMode>.Instance.dataUpdated += DataUpdated;
        Singleton<MountAdvanceMode>.Instance.dataUpdated += DataUpdated;
        Singleton<DancerMode>.Instance.dataUpdated += DataUpdated;
        Singleton<SpellbookMode>.Instance.dataUpdated += DataUpdated;
    }
    /// <summary>
    /// 取消监听
    /// </summary>
    public override void CancelUpdateHandler()
    {
        Singleton<TrumpMode>.Instance.dataUpdated -= DataUpdated;
        Singleton<MountAdvanceMode>.Instance.dataUpdated -= DataUpdated;
        Singleton<DancerMode>.Instance.dataUpdated -= DataUpdated;
        Singleton<SpellbookMode>.Instance.dataUpdated -= DataUpdated;
    }
    /// <summary>
    ///  监听刷新
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="code"></param>
    public override void DataUpdated(object sender, int code)
    {
        // The panel refreshes only when the update comes from the mode matching opentype and
        // carries that mode's growth code; events from the other three modes, or with other codes,
        // are ignored.
        if (opentype == AdvancetipsView.Tipstype.Mount && sender == Singleton<MountAdvanceMode>.Instance)
        {
            if (code == Singleton<MountAdvanceMode>.Instance.UPDATE_CODE_4)
            {
                UpdateInfo();
            }
        }
        else if (opentype == AdvancetipsView.Tipstype.Trump && sender == Singleton<TrumpMode>.Instance)
        {
            if (code == TrumpMode.UPDATE_TRUMP_ADVANCE_GROWUP)
            {
                UpdateInfo();
            }
        }
        else if (opentype == AdvancetipsView.Tipstype.Dancer && sender == Singleton<DancerMode>.Instance)
        {
            if (code == DancerMode.UPDATE_DANCER_ADVANCE_GROWUP)
            {
                UpdateInfo();
            }
        }
        else if (opentype == AdvancetipsView.Tipstype.Spellbook && sender == Singleton<SpellbookMode>.Instance)
        {
            if (code == SpellbookMode.UPDATE_SPELLBOOK_ADVANCE_GROWUP)
            {
                UpdateInfo();
            }
        }

    }

    /// <summary>
    /// 获取成长
    /// </summary>
    /// <returns></returns>
    private uint GetGrow()
    {
        // Each branch prefers the mode's latest growth-up result and falls back to the current
        // advance info's grow when no such result exists.
        if (opentype == AdvancetipsView.Tipstype.Mount)
        {
            if (Singleton<MountAdvanceMode>.Instance.m_MountGrow != null)
            {
                return Singleton<MountAdvanceMode>.Instance.m_MountGrow.grow;
            }
            else
            {
                return Singleton<MountAdvanceMode>.Instance.m_CurMountInfo.grow;
            }
        }
        else if (opentype == AdvancetipsView.Tipstype.Trump)
        {
            if (Singleton<TrumpMode>.Instance.m_CurTrumpGrowUp != null)
            {
                return Singleton<TrumpMode>.Instance.m_CurTrumpGrowUp.grow;
            }
            else
            {
                return Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo.grow;
            }
        }
        else if (opentype == AdvancetipsView.Tipstype.Dancer)
        {
            if (Singleton<DancerMode>.Instance.m_CurDancerGrowUp != null)
            {
                return Singleton<DancerMode>.Instance.m_CurDancerGrowUp.grow;
            }
            else
            {
                return Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.grow;
            }
        }
        else if (opentype == AdvancetipsView.Tipstype.Spellbook)
        {
            if (Singleton<SpellbookMode>.Instance.m_CurSpellbookGrowUp != null)
            {
                return Singleton<SpellbookMode>.Instance.m_CurSpellbookGrowUp.grow;
            }
            else
            {
                return Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.grow;
            }
        }

        return 0;
    }

    /// <summary>
    /// 获取资质
    /// </summary>
    /// <returns></returns>
    private uint GetTalent()
    {
        // Uses the same lookup order as GetGrow, but for talent: the latest talent result first,
        // otherwise the current advance info.
        if (opentype == AdvancetipsView.Tipstype.Mount)
        {
            if (Singleton<MountAdvanceMode>.Instance.m_MountTalent != null)
            {
                return Singleton<MountAdvanceMode>.Instance.m_MountTalent.talent;
            }
            else
            {
                return Singleton<MountAdvanceMode>.Instance.m_CurMountInfo.talent;
            }
        }
        else if (opentype == AdvancetipsView.Tipstype.Trump)
        {
            if (Singleton<TrumpMode>.Instance.m_CurTrumpTalent != null)
            {
                return Singleton<TrumpMode>.Instance.m_CurTrumpTalent.talent;

            }
            else
            {
                return Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo.talent;
            }
        }
        else if (opentype == AdvancetipsView.Tipstype.Dancer)
        {
            if (Singleton<DancerMode>.Instance.m_CurDancerTalent != null)
            {
                return Singleton<DancerMode>.Instance.m_CurDancerTalent.talent;
            }
            else
            {
                return Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.talent;
            }
        }
        else if (opentype == AdvancetipsView.Tipstype.Spellbook)
        {
            if (Singleton<SpellbookMode>.Instance.m_CurSpellbookTalent != null)
            {
                return Singleton<SpellbookMode>.Instance.m_CurSpellbookTalent.talent;
            }
            else
            {
                return Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.talent;
            }
        }

        return 0;
    }

    /// <summary>
    /// 判断是否进度条满了
    /// </summary>
    /// <returns></returns>
    private bool IsFull()
    {
        // The bar counts as full only when current growth exactly equals the cap from nums[1]; for
        // example, grow 10 with cap 10 is full, and grow 9 is not.
        if (GetGrow() == goodscanuse)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private void OnUseClick(GameObject obj)
    {
        // goodsnum is the bag count cached by the last UpdateInfo, not read fresh here; when it is
        // zero, the item-source view opens for goodsId instead of sending a request.
        if (goodsnum > 0)
        {
            if (IsFull())
            {
                // At the cap, the click only shows a message and sends nothing.
                MessageManager.Show(LanguageManager.GetWord("MountGrowupTipsView_100"), MessageManager.ShowType.NORMAL);

            }
            else
            {
                // Each branch sends that system's growth request; the resulting mode update comes
                // back through DataUpdated, which calls UpdateInfo.
                if (opentype == AdvancetipsView.Tipstype.Mount)
                {
                    Singleton<MountAdvanceControl>.Instance.request4();
                }
                else if (opentype == AdvancetipsView.Tipstype.Trump)
                {
                    Singleton<TrumpControl>.Instance.Send_38_52();
                }
                else if (opentype == AdvancetipsView.Tipstype.Dancer)
                {
                    Singleton<DancerControl>.Instance.Send_124_5();
                }
                else if (opentype == AdvancetipsView.Tipstype.Spellbook)
                {
                    Singleton<SpellbookControl>.Instance.GrowUp();
                }
            }

        }
        else
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
        }
    }


    /// <summary>
    /// 更新界面
    /// </summary>
    public void UpdateInfo()
    {
        //物品数量
        goodsnum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
        //坐骑成长
        uint grow = GetGrow();
        //坐骑资质
        uint talent = GetTalent();

        string color = GoodsConst.ConvertColorFormat(goodsitem.color, true);
        // The item name is wrapped in its quality color, and the bag count is appended through a
        // localized format string.
        name.text = string.Format(color, goodsitem.name) + string.Format(LanguageManager.GetWord("MountGrowupTipsView_200"), goodsnum.ToString());
        // Progress is grow divided by the cap as floats; for example, grow 4 with cap 10 gives
        // 0.4, and the label below shows "4/10".
        slider.value = (float)grow / (float)goodscanuse;
        slidernum.text = grow + "/" + goodscanuse;
        // arr[0] is used as a per-growth rate in units of 1/10000, and each entry of arrgzizhi as
        // a pair of property id and per-talent factor.
        int[] arr = StringUtils.GetStringToInt(goodsitem.attr);
        int[][] arrgzizhi = StringUtils.GetArrayStringToInt2(gzizhi.attr);
        // All rows are hidden first, so rows beyond the current attribute count do not keep stale
        // text from an earlier refresh.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            grid.transform.GetChild(i).gameObject.SetActive(false);
        }
        //刷新资质属性
        for (int i = 0; i < arrgzizhi.Length; i++)
        {
            // Row i is expected to exist for every attribute pair; rows are filled in the same
            // order as the pairs.
            GameObject item = grid.transform.GetChild(i).gameObject;
            if (item != null)
            {
                item.SetActive(true);
                NGUITools.FindInChild<UILabel>(item).text = PlayerConst.getPropertyNameById((PropertyConst)arrgzizhi[i][0]) + "：";
                // The base value is talent times factor, and the bonus is grow times rate times
                // talent times factor; for example, talent 20, factor 3, grow 4 and arr[0] 500
                // (rate 0.05) give "60+12".
                NGUITools.FindInChild<UILabel>(item, "basenum").text = Mathf.RoundToInt(talent * arrgzizhi[i][1]) + "" + "+" + "" + Mathf.RoundToInt(grow * (arr[0] / 10000f) * talent * arrgzizhi[i][1]);
                // Shows the gain from one more growth point and the rate as a percent; with the
                // same numbers, that is 0.05×20×3 = 3 and 500/100 = 5, so "3  (5%)" in green.
                NGUITools.FindInChild<UILabel>(item, "addnum").text = "[09c600]" + Mathf.RoundToInt((arr[0] / 10000f) * talent * arrgzizhi[i][1]) + "  [09c600](" + Mathf.RoundToInt(arr[0] / 100f) + "%)[-][-]";

            }
        }
    }



}
