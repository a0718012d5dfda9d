/*
 * Shows a top-layer popup describing one skill. A caller passes the skill id and a flag to
 * OpenView, which stores them and opens the view; once it is open, UpdateInfo reads that skill's
 * config row and fills the title, icon, name, level and description. Both the mask and the close
 * button close it, and isDestroy returns true.
 */
using UnityEngine;
using com.game.module.test;
using com.game.Public.Message;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.net;
using Com.Game.Module.Dancer;
using Com.Game.Utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class DancerSkillTipsView : BaseView<DancerSkillTipsView>
{
    UILabel lab_Active;
    UILabel skillname;
    UILabel grade;
    UILabel skillxg;
    UILabel lab_title;
    UISprite touxiang;
    private uint m_SkillID;
    private int m_ActivityLvl;
    private bool m_IsNormal;
    private SysSkillBaseVo m_SkillVo;

    public override bool isDestroy
    {
        get { return true; }
    }

    public override string url
    {
        get { return "UI/Dancer/DancerSkillTipsView.assetbundle"; }
    }

    public override com.game.module.test.ViewLayer layerType
    {
        get { return ViewLayer.TopLayer; }
    }


    /// <summary>
    /// Hooks both close targets and caches the label and sprite references that UpdateInfo writes
    /// to.
    /// </summary>
    protected override void Init()
    {
        FindInChild<UIWidgetContainer>("mask").onClick = delegate (GameObject e) { CloseView(); };
        FindInChild<Button>("close").onClick = delegate (GameObject e) { CloseView(); };
        lab_title = FindInChild<UILabel>("title/lab_title");
        lab_Active = FindInChild<UILabel>("touxiang/activated");
        skillname = FindInChild<UILabel>("touxiang/skillname");
        grade = FindInChild<UILabel>("touxiang/grade");
        touxiang = FindInChild<UISprite>("touxiang");
        skillxg = FindInChild<UILabel>("attr/Grid/item");
    }

    /// <summary>
    /// The arguments are stored before the base OpenView so that UpdateInfo, run from
    /// HandleAfterOpenView, reads the new skill and flag.
    /// </summary>
    public void OpenView(uint skillid,bool isNormal)
    {
        m_IsNormal = isNormal;
        m_SkillID = skillid;
        OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        UpdateInfo();
    }

    public void UpdateInfo()
    {
        m_SkillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(m_SkillID);
        // The flag only chooses which of two localized titles is shown; everything else on the
        // panel is filled the same way.
        if (m_IsNormal)
        {
            lab_title.text = LanguageManager.GetWord("TrumpSkillTipsView_100");
        }
        else
        {
            lab_title.text = LanguageManager.GetWord("TrumpSkillTipsView_200");
        }
        lab_Active.text = LanguageManager.GetWord("TrumpSkillTipsView_300");
        touxiang.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
        touxiang.spriteName = m_SkillVo.icon.ToString();
        // Forces a fixed 60 by 60 size whatever the sprite's own dimensions are.
        touxiang.width = 60;
        touxiang.height = 60;
        skillname.text = m_SkillVo.name;
        grade.text = LanguageManager.GetWord("TrumpSkillTipsView_400") + m_SkillVo.skill_lvl;
        skillxg.text = m_SkillVo.desc;
    }
}
