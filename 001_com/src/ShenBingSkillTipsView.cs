/*
 * Shows a tip for a ShenBing skill slot and drives learning or upgrading it. OpenView stores the
 * slot and skill id, loads that skill's record, and treats the skill as learned when its level is
 * above zero. HandleAfterOpenView then shows either that record or, for an unlearned skill, the
 * record its next field points to. It also shows the item cost against the current bag count.
 * Update redraws from the slot's skill id in ShenBingMode.skillupdata. OnUseClick picks one of
 * three outcomes: a message, an upgrade request, or the item acquisition guide.
 */
using com.game.data;
using UnityEngine;
using com.game.module.test;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.Tips;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.manager;
using Com.Game.Module.Manager;
using XLua;

/// <summary>
/// XLua's Hotfix attribute lets Lua patches replace this class's methods; the Stateless flag means
/// those patches keep no per-instance Lua state.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class ShenBingSkillTipsView : BaseView<ShenBingSkillTipsView>
{
    private Button btn_close;

    private Button btn_use;

    private UILabel active;

    private UILabel skillname;

    private UILabel grade;

    private UILabel skillxg;

    private UILabel uptj;

    private UISprite touxiang;

    /// <summary>
    /// Slot index, default 1. OpenView narrows it to a byte, so only values from 0 to 255 pass
    /// unchanged; 300, for example, becomes 44. The same value is matched against skillList keys in
    /// Update and sent by request5.
    /// </summary>
    private byte pos = 1;

    private SysSkillBaseVo skillbase;

    /// <summary>
    /// Holds the record for the id passed to OpenView. skillbase holds whichever record is actually
    /// displayed, and the two differ for an unlearned skill.
    /// </summary>
    private SysSkillBaseVo skillIsActive;

    private uint skillid;

    private bool isActive;

    /// <summary>
    /// A cost pair: index 0 is the item id and index 1 the required count. An empty array means
    /// there is no cost. OnUseClick reads whatever the last HandleAfterOpenView or Update stored
    /// here.
    /// </summary>
    private int[] goodsneeds;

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
            return "UI/Tips/WingTips/skilltip.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopLayer;
        }
    }

    private UILabel upgradelabel;

    public void OpenView(uint skillid, int pos)
    {
        this.pos = (byte)pos;
        this.skillid = skillid;
        skillIsActive = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillid);
        // Level 0 counts as not yet learned. That switches HandleAfterOpenView to the learn texts
        // and to the next record.
        isActive = skillIsActive.skill_lvl > 0 ? true : false;
        OpenView();
    }

    protected override void Init()
    {
        upgradelabel = FindInChild<UILabel>("upgrade");
        // Cleared until HandleAfterOpenView writes the learned or unlearned text.
        upgradelabel.text = string.Empty;
        FindInChild<UIWidgetContainer>("mask").onClick = delegate
        {
            CloseView();
        };
        btn_close = FindInChild<Button>("close");
        btn_close.onClick = OnCloseClick;
        btn_use = FindInChild<Button>("use");
        btn_use.onClick = OnUseClick;
        active = FindInChild<UILabel>("touxiang/activated");
        skillname = FindInChild<UILabel>("touxiang/skillname");
        grade = FindInChild<UILabel>("touxiang/grade");
        touxiang = FindInChild<UISprite>("touxiang");
        skillxg = FindInChild<UILabel>("attr/Grid/item");
        uptj = FindInChild<UILabel>("upgrade/Grid/item");
    }

    protected override void HandleAfterOpenView()
    {
        // Learned: the skill's own record supplies both the display and the upgrade cost.
        if (isActive)
        {
            skillbase = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillid);
            active.text = LanguageManager.GetWord("SkilltipsView_100");
            goodsneeds = skillbase.goods_need;
            btn_use.label.text = LanguageManager.GetWord("SkilltipsView_1300");
            upgradelabel.text = LanguageManager.GetWord("SkilltipsView_1500");
        }
        else
        {
            // Unlearned: the display switches to the record named by next, while the learn cost
            // still comes from the current record.
            int next = skillIsActive.next;
            skillbase = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)next);
            active.text = LanguageManager.GetWord("SkilltipsView_400");
            goodsneeds = skillIsActive.goods_need;
            btn_use.label.text = LanguageManager.GetWord("SkilltipsView_1200");
            upgradelabel.text = LanguageManager.GetWord("SkilltipsView_1400");
        }
        // The empty check and the cost both read goodsneeds, which can be a different entry from
        // skillbase when the skill is unlearned.
        if (goodsneeds.Length == 0)
        {
            uptj.text = LanguageManager.GetWord("SkilltipsView_200");
        }
        else
        {
            SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goodsneeds[0]);
            string arg = com.game.consts.GoodsConst.ConvertColorFormat(dataById.color, true);
            int goodsCountInBag = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)goodsneeds[0]);
            string text = null;
            // The count gets the first colour tag when the bag holds at least the required amount,
            // and the second otherwise. For example, needing 5 and holding 3 gives "3" in the
            // second tag, read as x(3/5).
            if (goodsCountInBag >= goodsneeds[1])
            {
                text = string.Format("[9cff00]{0}[-]", goodsCountInBag);
            }
            else
            {
                text = string.Format("[f51d00]{0}[-]", goodsCountInBag);
            }
            // Built as prefix text, then the item name in its quality colour, then "x(", the
            // coloured bag count, "/", the required count and ")".
            uptj.text = LanguageManager.GetWord("SkilltipsView_300") + string.Format(arg, dataById.name) + "[9D7354]x([-]" + text + "[9D7354]/" + goodsneeds[1] + ")[-]";
        }
        // The sprite name is the numeric icon id looked up in the SkillIcon atlas. The size is
        // forced to 60×60 whatever the sprite's native size.
        touxiang.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
        touxiang.spriteName = skillbase.icon.ToString();
        touxiang.width = 60;
        touxiang.height = 60;
        skillname.text = skillbase.name;
        grade.text = LanguageManager.GetWord("SkilltipsView_600") + skillbase.skill_lvl;
        skillxg.text = skillbase.desc;
    }

    private void OnCloseClick(GameObject obj)
    {
        CloseView();
    }

    /// <summary>
    /// Redraws the tip in the learned state from the skill id now stored for this slot. The loop
    /// does not stop at a match, so the last entry with a matching key wins. If no entry matches,
    /// val stays 0 and record id 0 is looked up.
    /// </summary>
    public void Update()
    {
        // Always writes the learned-state texts, whatever isActive was at open time.
        upgradelabel.text = LanguageManager.GetWord("SkilltipsView_1500");
        btn_use.label.text = LanguageManager.GetWord("SkilltipsView_1300");
        active.text = LanguageManager.GetWord("SkilltipsView_100");
        uint val = 0u;
        for (int i = 0; i < Singleton<com.game.module.ShenBing.ShenBingMode>.Instance.skillupdata.skillList.Count; i++)
        {
            if (pos == Singleton<com.game.module.ShenBing.ShenBingMode>.Instance.skillupdata.skillList[i].key)
            {
                val = Singleton<com.game.module.ShenBing.ShenBingMode>.Instance.skillupdata.skillList[i].val;
            }
        }
        skillbase = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(val);
        goodsneeds = skillbase.goods_need;
        // The no-cost and cost prefixes use different language keys here from the open path.
        if (skillbase.goods_need.Length == 0)
        {
            uptj.text = LanguageManager.GetWord("SkilltipsView_700");
        }
        else
        {
            SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)skillbase.goods_need[0]);
            string arg = com.game.consts.GoodsConst.ConvertColorFormat(dataById.color, true);
            int goodsCountInBag = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)skillbase.goods_need[0]);
            string text = null;
            if (goodsCountInBag >= skillbase.goods_need[1])
            {
                text = string.Format("[9cff00]{0}[-]", goodsCountInBag);
            }
            else
            {
                text = string.Format("[f51d00]{0}[-]", goodsCountInBag);
            }
            uptj.text = LanguageManager.GetWord("SkilltipsView_800") + string.Format(arg, dataById.name) + "[9D7354]x([-]" + text + "[9D7354]/" + skillbase.goods_need[1] + ") [-]";
        }
        touxiang.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
        touxiang.spriteName = skillbase.icon.ToString();
        touxiang.width = 60;
        touxiang.height = 60;
        skillname.text = skillbase.name;
        grade.text = LanguageManager.GetWord("SkilltipsView_900") + skillbase.skill_lvl;
        skillxg.text = skillbase.desc;
    }

    /// <summary>
    /// The bag count is queried again at click time, so the check reflects the current inventory
    /// rather than the count drawn on screen.
    /// </summary>
    private void OnUseClick(GameObject obj)
    {
        if (goodsneeds.Length == 0)
        {
            MessageManager.Show(LanguageManager.GetWord("SkilltipsView_1100"), MessageManager.ShowType.NORMAL);
        }
        else if (Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)goodsneeds[0]) >= goodsneeds[1])
        {
            // The request carries the slot index, not the skill id.
            Singleton<com.game.module.ShenBing.ShenBingControl>.Instance.request5(pos);
        }
        else
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)goodsneeds[0]);
        }
    }
}
