/*
 * Shows a wing skill tip for one skill slot: icon, name, level, description and the item needed to
 * activate or upgrade it. OpenView records the slot and skill id and marks the skill active when
 * its record has a level above zero. HandleAfterOpenView then fills the labels. An inactive skill
 * shows its next record, with the cost taken from the current one. Update redraws in the activated
 * wording for whatever skill WingNewMode now lists for the slot. OnUseClick checks the stored cost
 * and then either sends request5 for the slot or opens the obtain guide for the missing item.
 */
using UnityEngine;
using Com.Game.Module.Manager;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.consts;
using Proto;
using com.game.data;
using com.game.module.test;
using com.game.Public.Message;
using com.game.consts;
using com.game.utils;
using com.game.manager;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class SkilltipsView : BaseView<SkilltipsView> {
    
    
    private Button btn_close;
    
    private Button btn_use;
    
    private UILabel active;
    
    private UILabel skillname;
    
    private UILabel grade;
    
    private UILabel skillxg;
    
    private UILabel uptj;
    
    private UISprite touxiang;
    
    /// <summary>
    /// Slot key; Update matches it against skillList keys and OnUseClick sends it with request5.
    /// </summary>
    private byte pos = 1;
    
    private SysSkillBaseVo skillbase;
    
    /// <summary>
    /// Record of the skill id passed to OpenView; its level picks the active or inactive wording.
    /// </summary>
    private SysSkillBaseVo skillIsActive;
    
    private uint skillid = 0;
    
    private bool isActive = false;
    
    /// <summary>
    /// Cost as [item id, required count]; an empty array means no further cost and blocks the use
    /// button.
    /// </summary>
    private int[] goodsneeds;
    
    private UILabel upgradelabel;
    
    public override bool isDestroy {
        get {
            return true;
        }
    }
    
    public override string url {
        get {
            return "UI/Tips/WingTips/skilltip.assetbundle";
        }
    }
    
    public override ViewLayer layerType {
        get {
            return ViewLayer.TopLayer;
        }
    }
    
    public void OpenView(uint skillid, int pos) {
        this.pos = ((byte)(pos));
        this.skillid = skillid;
        skillIsActive = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillid);
        // Level 0 counts as not activated.
        isActive = (skillIsActive.skill_lvl > 0);
        OpenView();
    }
    
    protected override void Init() {
        upgradelabel = FindInChild<UILabel>("upgrade");
        upgradelabel.text = string.Empty;
        FindInChild<UIWidgetContainer>("mask").onClick =  (e) => {
			                                          	CloseView();
		                                          };
        btn_close = FindInChild<Button>("close");
        (btn_close as UIWidgetContainer).onClick = new UIWidgetContainer.VoidDelegate(OnCloseClick);
        btn_use = FindInChild<Button>("use");
        (btn_use as UIWidgetContainer).onClick = new UIWidgetContainer.VoidDelegate(OnUseClick);
        active = FindInChild<UILabel>("touxiang/activated");
        skillname = FindInChild<UILabel>("touxiang/skillname");
        grade = FindInChild<UILabel>("touxiang/grade");
        touxiang = FindInChild<UISprite>("touxiang");
        skillxg = FindInChild<UILabel>("attr/Grid/item");
        uptj = FindInChild<UILabel>("upgrade/Grid/item");
    }
    
    protected override void HandleAfterOpenView() {
        if (isActive) {
            skillbase = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(this.skillid);
            active.text = LanguageManager.GetWord("SkilltipsView_100");
            goodsneeds = skillbase.goods_need;
            btn_use.label.text = LanguageManager.GetWord("SkilltipsView_1300");
            upgradelabel.text = LanguageManager.GetWord("SkilltipsView_1500");
        }
        else {
            // An inactive skill previews the record it becomes, while the cost still comes from
            // the current record.
            int idd = skillIsActive.next;
            skillbase = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)(idd));
            active.text = LanguageManager.GetWord("SkilltipsView_400");
            goodsneeds = skillIsActive.goods_need;
            btn_use.label.text = LanguageManager.GetWord("SkilltipsView_1200");
            upgradelabel.text = LanguageManager.GetWord("SkilltipsView_1400");
        }
        // The empty check and the item shown both read goodsneeds, so they describe the same
        // record.
        if ((goodsneeds.Length == 0)) {
            uptj.text = LanguageManager.GetWord("SkilltipsView_200");
        }
        else {
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)(goodsneeds[0]));
            string pz = GoodsConst.ConvertColorFormat(item.color);
            int haveNum = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)(goodsneeds[0]));
            string colors = null;
			// Owning 3 against a need of 5 picks the shortfall colour, and the label ends "(3/5)".
			if(haveNum>=goodsneeds[1])
			{
				colors = string.Format("[9cff00]{0}[-]", haveNum);//绿色
			}
			else
				colors = string.Format("[f51d00]{0}[-]", haveNum);//红色
            uptj.text = LanguageManager.GetWord("SkilltipsView_300") + string.Format(pz, item.name) + "[9D7354]" + "x" + "([-]"  +　colors + "[9D7354]" + "/"  +　goodsneeds[1] + ")" + "[-]";
        }
        // The icon atlas is set before the sprite name so that the name resolves in the skill
        // atlas; the size is fixed at 60 by 60.
        touxiang.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
        touxiang.spriteName = skillbase.icon.ToString();
        touxiang.width = 60;
        touxiang.height = 60;
        skillname.text = skillbase.name;
        grade.text = LanguageManager.GetWord("SkilltipsView_600") + skillbase.skill_lvl;
        skillxg.text =　skillbase.desc;
    }
    
    private void OnCloseClick(GameObject obj) {
        CloseView();
    }
    
    /// <summary>
    /// Unlike HandleAfterOpenView, this takes the skill id from WingNewMode.skillupdata for pos
    /// rather than from the stored skillid.
    /// </summary>
    public void Update() {
			upgradelabel.text = LanguageManager.GetWord("SkilltipsView_1500");
			btn_use.label.text = LanguageManager.GetWord("SkilltipsView_1300");
		active.text = LanguageManager.GetWord("SkilltipsView_100");
		uint skillsID = 0;
		// If several entries share the key, the last one wins; if none match, the id stays 0.
		for (int i = 0; i < Singleton<WingNewMode>.Instance.skillupdata.skillList.Count; i++)
		{
			if (pos == Singleton<WingNewMode>.Instance.skillupdata.skillList[i].key)
				skillsID = Singleton<WingNewMode>.Instance.skillupdata.skillList[i].val;
		}
        skillbase = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillsID);
        // Refreshing goodsneeds makes OnUseClick check the cost of the newly shown record.
        goodsneeds = skillbase.goods_need;
        if ((skillbase.goods_need.Length == 0)) {
            uptj.text = LanguageManager.GetWord("SkilltipsView_700");
        }
        else {
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)(skillbase.goods_need[0]));
            string pz = GoodsConst.ConvertColorFormat(item.color);
            int haveNum = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)(skillbase.goods_need[0]));
            string colors = null;
			if(haveNum>=skillbase.goods_need[1])
			{
				colors = string.Format("[9cff00]{0}[-]", haveNum);//绿色
			}
			else
				colors = string.Format("[f51d00]{0}[-]", haveNum);//红色
            uptj.text = LanguageManager.GetWord("SkilltipsView_800") + string.Format(pz, item.name) + "[9D7354]" + "x" + "(" + "[-]"　+ colors + "[9D7354]" + "/"　+ skillbase.goods_need[1] + ") " + "[-]";
        }
        touxiang.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
        touxiang.spriteName = skillbase.icon.ToString();
        touxiang.width = 60;
        touxiang.height = 60;
        skillname.text = skillbase.name;
		grade.text = LanguageManager.GetWord("SkilltipsView_900") + skillbase.skill_lvl;
        skillxg.text = skillbase.desc;
    }
    
    private void OnUseClick(GameObject obj) {
		// No cost left means no request is sent.
		if ((goodsneeds.Length == 0))
		{
			MessageManager.Show(LanguageManager.GetWord("SkilltipsView_1100"));
			return;
		}
        // Enough items send request5 for this slot; otherwise the guide opens for the required
        // item.
        if (Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)(goodsneeds[0])) >= goodsneeds[1]) 
		{
			Singleton<WingControl>.Instance.request5(pos);
		}
        else {
			Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)(goodsneeds[0]));
        }
    }
}
