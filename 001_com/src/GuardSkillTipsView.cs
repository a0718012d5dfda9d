/*
 * Shows a top-layer tip for one guard skill: its icon, name, level and description, plus either
 * the upgrade cost or the activation requirement, with an upgrade request for the slot sent on
 * use. OpenView stores the active flag, slot, activation value and skill record before opening,
 * and HandleAfterOpenView draws from those. Update instead resolves the skill id from the mode's
 * upgraded skill list by slot and redraws. OnUseClick checks the active flag, the level cap and
 * the bag count before requesting.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using Proto;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class GuardSkillTipsView : BaseView<GuardSkillTipsView>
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
    /// Chooses between the upgrade-cost text and the activation text, and when false OnUseClick
    /// shows a message instead of upgrading.
    /// </summary>
    private bool IsSkillActive;

    /// <summary>
    /// Skill slot: it selects the entry in Update and is sent with the upgrade request. The
    /// constructor sets it to 1 until OpenView overwrites it.
    /// </summary>
    private byte pos;

    private SysSkillBaseVo skillbase;

    /// <summary>
    /// Number shown before the activation text for an inactive skill, 0 unless passed.
    /// </summary>
    private int acnum;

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
            return ViewLayer.TopUILabyer;
        }
    }

    public GuardSkillTipsView()
    {
        pos = 1;
    }

    /// <summary>
    /// pos is cast to a byte, so values above 255 wrap. The skill record is loaded before
    /// base.OpenView, so HandleAfterOpenView can read it.
    /// </summary>
    public void OpenView(bool active, uint skillid, int pos, int acnum = 0)
    {
        this.pos = (byte)pos;
        this.acnum = acnum;
        IsSkillActive = active;
        skillbase = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillid);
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
        btn_use = this.FindInChild<Button>("use");
        btn_use.onClick = OnUseClick;
        active = this.FindInChild<UILabel>("touxiang/activated");
        skillname = this.FindInChild<UILabel>("touxiang/skillname");
        grade = this.FindInChild<UILabel>("touxiang/grade");
        touxiang = this.FindInChild<UISprite>("touxiang");
        skillxg = this.FindInChild<UILabel>("attr/Grid/item");
        uptj = this.FindInChild<UILabel>("upgrade/Grid/item");
    }

    protected override void HandleAfterOpenView()
    {
        if (IsSkillActive)
        {
            active.text = LanguageManager.GetWord("SkilltipsView_100");
            // The last digit of the id is the level minus one, so an id ending in 9 is level 10
            // and no upgrade cost is listed.
            if (skillbase.id % 10 + 1 == 10)
            {
                uptj.text = LanguageManager.GetWord("SkilltipsView_200");
            }
            else
            {
                // goods_need holds the item id at index 0 and the needed count at index 1.
                SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)skillbase.goods_need[0]);
                string text = GoodsConst.ConvertColorFormat(dataById.color, true);
                int getGoodsCountInBag = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)skillbase.goods_need[0], -1);
                string text2 = null;
                // The bag count gets one color tag when below the need and another otherwise. For
                // example, 3 of 5 takes the first and 5 of 5 the second.
                text2 = ((getGoodsCountInBag < skillbase.goods_need[1]) ? string.Format("[f51d00]{0}[-]", getGoodsCountInBag) : string.Format("[9cff00]{0}[-]", getGoodsCountInBag));
                uptj.text = LanguageManager.GetWord("SkilltipsView_300") + string.Format(text, dataById.name) + "x(" + text2 + "/" + skillbase.goods_need[1] + ")";
            }
        }
        else
        {
            active.text = LanguageManager.GetWord("SkilltipsView_400");
            // An inactive skill shows acnum followed by the activation text, with no cost line.
            uptj.text = "[9cff00]" + acnum + LanguageManager.GetWord("SkilltipsView_500");
        }
        touxiang.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("SkillIcon");
        touxiang.spriteName = skillbase.icon.ToString();
        touxiang.width = 60;
        touxiang.height = 60;
        skillname.text = skillbase.name;
        // The level shown is the id's last digit plus one, so id 1003 shows 4.
        grade.text = LanguageManager.GetWord("SkilltipsView_600") + (skillbase.id % 10 + 1);
        skillxg.text = skillbase.desc;
    }

    private void OnCloseClick(GameObject obj)
    {
        CloseView();
    }

    /// <summary>
    /// Takes the value of the entry whose key equals pos, keeping the last match if there are
    /// several. With no match, num stays 0 and record 0 is looked up.
    /// </summary>
    public void Update()
    {
        uint num = 0u;
        for (int i = 0; i < Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.skillupdata.skillList.Count; i++)
        {
            if (pos == Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.skillupdata.skillList[i].key)
            {
                num = Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.skillupdata.skillList[i].val;
            }
        }
        // From here on, it redraws like the active branch of HandleAfterOpenView, but it leaves
        // the activation label untouched.
        skillbase = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(num);
        if (skillbase.id % 10 + 1 == 10)
        {
            uptj.text = LanguageManager.GetWord("GuardSkillTipsView_700");
        }
        else
        {
            SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)skillbase.goods_need[0]);
            string text = GoodsConst.ConvertColorFormat(dataById.color, true);
            int getGoodsCountInBag = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)skillbase.goods_need[0], -1);
            string text2 = null;
            text2 = ((getGoodsCountInBag < skillbase.goods_need[1]) ? string.Format("[f51d00]{0}[-]", getGoodsCountInBag) : string.Format("[9cff00]{0}[-]", getGoodsCountInBag));
            uptj.text = LanguageManager.GetWord("GuardSkillTipsView_800") + string.Format(text, dataById.name) + "x(" + text2 + "/" + skillbase.goods_need[1] + ")";
        }
        touxiang.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("SkillIcon");
        touxiang.spriteName = skillbase.icon.ToString();
        touxiang.width = 60;
        touxiang.height = 60;
        skillname.text = skillbase.name;
        grade.text = LanguageManager.GetWord("GuardSkillTipsView_900") + (skillbase.id % 10 + 1);
        skillxg.text = skillbase.desc;
    }

    /// <summary>
    /// Order matters: an inactive skill gives one message and the top level another. A shortage
    /// opens the acquisition guide for the needed item, and only otherwise is the upgrade requested
    /// for pos. The bag count is read fresh here, not stored.
    /// </summary>
    private void OnUseClick(GameObject obj)
    {
        if (!IsSkillActive)
        {
            MessageManager.Show(LanguageManager.GetWord("GuardSkillTipsView_1000"));
        }
        else if (skillbase.id % 10 + 1 == 10)
        {
            MessageManager.Show(LanguageManager.GetWord("GuardSkillTipsView_1100"));
        }
        else if (Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)skillbase.goods_need[0], -1) < skillbase.goods_need[1])
        {
            Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView((uint)skillbase.goods_need[0]);
        }
        else
        {
            Singleton<com.game.module.GuardSprite.GuardSpriteControl>.Instance.request5(pos);
        }
    }
}
