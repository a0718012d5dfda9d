/*
 * Shows a tip for one skill slot of a mount or dancer and lets the player activate or upgrade it
 * with an item. OpenView records the skill id, the slot and the system type, and decides
 * activation from the skill level. HandleAfterOpenView then fills the icon, name, level,
 * description and the item cost line. Update is the public refresh: it re-reads the skill id held
 * in the slot from the mode singleton and redraws the panel as an active skill. OnUseClick checks
 * the cost held in goodsneeds, then either sends the slot's upgrade request or opens the
 * item-source view.
 */
using UnityEngine;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.Public;
using Com.Game.Module.Manager;
using Com.Game.Module.Mount;
using Com.Game.Module.Dancer;
using com.game.module.Tips;
using Assets.Scripts.com.game.module.Role.Goods;

/// <summary>
/// 坐骑成长技能升级
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MountSkillTipsView : BaseView<MountSkillTipsView>
{

    /// <summary>
    ///  关闭按钮
    /// </summary>
    private Button btn_close;
    /// <summary>
    ///  使用按钮
    /// </summary>
    private Button btn_use;
    /// <summary>
    /// 激活
    /// </summary>
    private UILabel active;
    /// <summary>
    /// 	技能名称
    /// </summary>
    private UILabel skillname;
    /// <summary>
    /// 技能等级
    /// </summary>
    private UILabel grade;

    /// <summary>
    /// 技能效果
    /// </summary>
    private UILabel skillxg;
    /// <summary>
    ///  升级条件
    /// </summary>
    private UILabel uptj;
    /// <summary>
    /// 头像
    /// </summary>
    private UISprite touxiang;
    /// <summary>
    /// 	技能位置
    /// </summary>
    private byte pos = 1;
    /// <summary>
    /// skillbase is the entry being displayed; skillIsActive is the entry for the id passed to
    /// OpenView, which also decides isActive.
    /// </summary>
    private SysSkillBaseVo skillbase;
    private SysSkillBaseVo skillIsActive;
    /// <summary>
    /// 技能ID
    /// </summary>
    private uint skillid;
    private bool isActive;
    /// <summary>
    /// A cost pair: index 0 is the item id and index 1 the count needed; an empty array means no
    /// further cost is defined, which both the cost line and OnUseClick handle separately.
    /// </summary>
    private int[] goodsneeds;
    private UILabel upgradelabel;
    /// <summary>
    /// Only Mount and Dancer have branches in Update and OnUseClick.
    /// </summary>
    private AdvancetipsView.Tipstype openType;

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

            return "UI/Tips/MountTips/MountSkillTipsView.assetbundle";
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
    /// 打开界面
    /// </summary>
    /// <param name="skillid"></param>
    /// <param name="pos"></param>
    public void OpenView(uint skillid, int pos, AdvancetipsView.Tipstype openType)
    {
        this.openType = openType;
        // The slot is narrowed to byte, so in an unchecked context values above 255 wrap (256
        // becomes 0); this same byte is later passed to the upgrade request.
        this.pos = (byte)pos;
        this.skillid = skillid;
        skillIsActive = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillid);
        // A level above zero means the skill is already active; a level-zero entry is the
        // unactivated form, and its next field links to the entry shown in its place.
        isActive = skillIsActive.skill_lvl > 0 ? true : false;

        OpenView();
    }

    /// <summary>
    /// init
    /// </summary>
    protected override void Init()
    {
        upgradelabel = FindInChild<UILabel>("upgrade");
        // Cleared at init; HandleAfterOpenView and Update later set it to the activate or upgrade
        // caption.
        upgradelabel.text = string.Empty;
        FindInChild<UIWidgetContainer>("mask").onClick = (GameObject e) =>
         {
             CloseView();
         };

        btn_close = FindInChild<Button>("close");
        ((UIWidgetContainer)btn_close).onClick = OnCloseClick;
        btn_use = FindInChild<Button>("use");
        ((UIWidgetContainer)btn_use).onClick = OnUseClick;
        active = FindInChild<UILabel>("touxiang/activated");
        skillname = FindInChild<UILabel>("touxiang/skillname");
        grade = FindInChild<UILabel>("touxiang/grade");
        touxiang = FindInChild<UISprite>("touxiang");
        skillxg = FindInChild<UILabel>("attr/Grid/item");
        uptj = FindInChild<UILabel>("upgrade/Grid/item");
    }


    /// <summary>
    /// 面板打开
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        //激活
        if (isActive)
        {
            // Active: the displayed entry and its cost both come from the current level's entry.
            skillbase = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillid);
            active.text = LanguageManager.GetWord("SkilltipsView_100");
            goodsneeds = skillbase.goods_need;
            btn_use.label.text = LanguageManager.GetWord("SkilltipsView_1300");
            upgradelabel.text = LanguageManager.GetWord("SkilltipsView_1500");
        }
        //未激活
        else
        {

            uint skil = (uint)skillIsActive.next;
            // Inactive: name, icon, level and description come from the next entry.
            skillbase = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skil);
            active.text = LanguageManager.GetWord("SkilltipsView_400");
            // The cost comes from the level-zero entry, and the empty-cost check below reads
            // the same array.
            goodsneeds = skillIsActive.goods_need;
            btn_use.label.text = LanguageManager.GetWord("SkilltipsView_1200");
            upgradelabel.text = LanguageManager.GetWord("SkilltipsView_1400");
        }


        //升级条件
        if (goodsneeds.Length == 0)
        {
            // An empty cost shows a fixed text instead of an item line.
            uptj.text = LanguageManager.GetWord("SkilltipsView_200");
        }
        else
        {
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goodsneeds[0]);
            string color = GoodsConst.ConvertColorFormat(item.color, true);
            int num = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)goodsneeds[0]);
            string txt = null;
            // The owned count turns green when it meets the requirement and red otherwise; for
            // example, holding 2 of 5 shows a red 2 in "(2/5)".
            if (num >= goodsneeds[1])
            {
                txt = string.Format("[9cff00]{0}[-]", num);
            }
            else
            {
                txt = string.Format("[f51d00]{0}[-]", num);
            }
            uptj.text = LanguageManager.GetWord("SkilltipsView_300") + string.Format(color, item.name) + "[9D7354]x([-]" + txt + "[9D7354]/" + goodsneeds[1] + ")[-]";
        }
        touxiang.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
        touxiang.spriteName = skillbase.icon.ToString();
        touxiang.width = 60;
        touxiang.height = 60;
        skillname.text = skillbase.name;
        grade.text = LanguageManager.GetWord("SkilltipsView_600") + skillbase.skill_lvl;
        skillxg.text = skillbase.desc;

    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    /// <param name="obj"></param>
    private void OnCloseClick(GameObject obj)
    {
        CloseView();
    }

    /// <summary>
    /// 更新界面
    /// </summary>
    public void Update()
    {
        // Update always redraws in the active state, so it shows the upgrade captions whatever
        // isActive was at open.
        upgradelabel.text = LanguageManager.GetWord("SkilltipsView_1500");
        btn_use.label.text = LanguageManager.GetWord("SkilltipsView_1300");
        active.text = LanguageManager.GetWord("SkilltipsView_100");
        uint id = 0;
        // The slot's current skill id is found by matching pos against each key. The loop does not
        // break, so with duplicate keys the last match wins; with no match, or a type other than
        // Mount or Dancer, id stays 0.
        if (openType == AdvancetipsView.Tipstype.Mount)
        {
   
            for (int i = 0; i < Singleton<MountAdvanceMode>.Instance.m_CurSkillInfo.skillList.Count; i++)
            {
                if (pos == Singleton<MountAdvanceMode>.Instance.m_CurSkillInfo.skillList[i].key)
                {
                    id = Singleton<MountAdvanceMode>.Instance.m_CurSkillInfo.skillList[i].val;
                }
            }
        }
        else if (openType == AdvancetipsView.Tipstype.Dancer)
        {
            for (int i = 0; i < Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.normalSkills.Count; i++)
            {
                if (pos == Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.normalSkills[i].key)
                {
                    id = Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.normalSkills[i].val;
                }
            }
        }
        skillbase = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(id);
        // goodsneeds is refreshed as well, so OnUseClick checks the new level's cost.
        goodsneeds = skillbase.goods_need;
        //激活条件
        if (skillbase.goods_need.Length == 0)
        {
            // Uses a different fixed text from HandleAfterOpenView for the empty-cost case.
            uptj.text = LanguageManager.GetWord("SkilltipsView_700");
        }
        else
        {
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)skillbase.goods_need[0]);
            string color = GoodsConst.ConvertColorFormat(item.color, true);
            int num = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)skillbase.goods_need[0]);
            string txt = null;
            if (num >= skillbase.goods_need[1])
            {
                txt = string.Format("[9cff00]{0}[-]", num);
            }
            else
            {
                txt = string.Format("[f51d00]{0}[-]", num);
            }
            uptj.text = LanguageManager.GetWord("SkilltipsView_800") + string.Format(color, item.name) + "[9D7354]x([-]" + txt + "[9D7354]/" + skillbase.goods_need[1] + ") [-]";
        }

        touxiang.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
        touxiang.spriteName = skillbase.icon.ToString();
        touxiang.width = 60;
        touxiang.height = 60;
        skillname.text = skillbase.name;
        grade.text = LanguageManager.GetWord("SkilltipsView_900") + skillbase.skill_lvl;
        skillxg.text = skillbase.desc;
    }

    private void OnUseClick(GameObject obj)
    {
        // With no cost defined, the click only shows a message.
        if (goodsneeds.Length == 0)
        {
            MessageManager.Show(LanguageManager.GetWord("SkilltipsView_1100"), MessageManager.ShowType.NORMAL);
            return;
        }
        // With enough items, the slot request is sent for Mount or Dancer, and other types send
        // nothing; with too few, the item-source view opens for the cost item.
        if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)goodsneeds[0]) >= goodsneeds[1])
        {
            if (openType == AdvancetipsView.Tipstype.Mount )
            {
                Singleton<MountAdvanceControl>.Instance.request5(pos);
            }
            else if (openType ==AdvancetipsView.Tipstype.Dancer )
            {
                Singleton<DancerControl>.Instance.Send_124_11(pos);
            }
          
        }
        else
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)goodsneeds[0]);
        }
        
    }

}
