/*
 * Shows a tooltip for a spellbook skill slot (icon, name, level, description and the item cost to
 * activate or raise the skill) and a button that acts on that cost. OpenView stores the slot and
 * skill id and decides active or inactive from the skill's level before opening the view. Init
 * binds widget references and click handlers, and HandleAfterOpenView fills them. Update refills
 * the same widgets from the slot's current skill in SpellbookMode, always with the upgrade
 * wording. Both fill paths store the cost array in goodsneeds, which OnUseClick reads to choose
 * between SkillUp and the item guide.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.Role;
using com.game.vo;
using System;
using UnityEngine;
using com.game.Public.Message;
using com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;

namespace com.game.module.Spellbook
{
   public  class SpellbookSkillTipsView: BaseView<SpellbookSkillTipsView>
    {

        Button btn_close;
        Button btn_use;
        UILabel active;
        UILabel skillname;
        UILabel grade;
        UILabel skillxg;
        UILabel upgradelabel;
        UILabel uptj;
        UISprite touxiang;
        /// <summary>
        /// Slot index sent to SkillUp and matched against normalSkills keys in Update; it starts at
        /// 1 until OpenView sets it.
        /// </summary>
        byte pos = 1;
      /// <summary>
      /// Record whose icon, name, level and description are displayed; it can differ from
      /// skillIsActive.
      /// </summary>
      SysSkillBaseVo skillbase;
      /// <summary>
      /// Record for the skill id passed to OpenView, used for the active test and, when inactive,
      /// for the cost and the next id.
      /// </summary>
      SysSkillBaseVo skillIsActive;
        public override bool isDestroy { get { return true; } }
        public override string url { get { return "UI/Tips/WingTips/skilltip.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }

        uint skillid;
      
        bool isActive;
       
        /// <summary>
        /// Cost pair read as item id at index 0 and required count at index 1; the code reads both
        /// indexes whenever the array is not empty.
        /// </summary>
        int[] goodsneeds;
        public void OpenView(uint skillid, uint pos)
        {
            // The cast keeps only the low byte, so a slot of 257 would be stored as 1.
            this.pos = (byte)pos;
            this.skillid = skillid;
            skillIsActive = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillid);          
            // A level above zero counts as activated; level 0 means the tip describes activation
            // instead of upgrade.
            isActive = skillIsActive.skill_lvl > 0 ? true : false;
            OpenView();
        }

        protected override void Init()
        {
            upgradelabel = FindInChild<UILabel>("upgrade");
            upgradelabel.text = "";

            UIWidgetContainer mask = FindInChild<UIWidgetContainer>("mask");
            // Clicking the mask behind the tip closes it, the same as the close button.
            mask.onClick = (items) =>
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
            if (isActive)
            {
              
                skillbase = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillid);
                active.text = LanguageManager.GetWord("SkilltipsView_100");//"已激活:";               
                goodsneeds = skillbase.goods_need;

                btn_use.label.text = LanguageManager.GetWord("SkilltipsView_1300");//"提升";
               
                upgradelabel.text = LanguageManager.GetWord("SkilltipsView_1500");//"提升条件";
            }
            else
            {
                // An inactive skill shows the next record's icon, name, level and description,
                // while the cost still comes from the current record.
                int nextSkillid = skillIsActive.next;               
                skillbase = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((UInt32)nextSkillid);
                active.text = LanguageManager.GetWord("SkilltipsView_400");
                
                goodsneeds = skillIsActive.goods_need;

                btn_use.label.text = LanguageManager.GetWord("SkilltipsView_1200");//"激活";
                upgradelabel.text = LanguageManager.GetWord("SkilltipsView_1400");//"激活条件";
 
            }

            // The empty check reads goodsneeds, the same array the item shown comes from.
            if (goodsneeds.Length == 0)
            {
                uptj.text = LanguageManager.GetWord("SkilltipsView_200");//"无";
                
            }
            else
            {
                // With cost {id, 5} and 3 in the bag, the count is wrapped in the shortfall colour
                // tag and the label ends in "3/5"; with 5 or more it uses the other tag.
                SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goodsneeds[0]);
                string name_text = GoodsConst.ConvertColorFormat(item.color, true);

                //获得物品数量
                int countfrom = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)goodsneeds[0]);
                string countToStr = null;

                // The colour choice here matches the test OnUseClick applies, so a count shown in
                // the first tag means the button will send SkillUp.
                if (countfrom >= goodsneeds[1])
                {
                    countToStr = String.Format("[9cff00]{0}[-]", countfrom);
                }
                else //不足时为红色
                {
                    countToStr = String.Format("[f51d00]{0}[-]", countfrom);
                }
                uptj.text = LanguageManager.GetWord("SkilltipsView_300") + String.Format(name_text, item.name) + "[9D7354]x([-]" + countToStr + "[9D7354]/"+ goodsneeds[1] + ")[-]";
            }

            // Icon size is set to 60 by 60 on every refresh, whatever size the sprite has in the
            // atlas.
            touxiang.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
                touxiang.spriteName = skillbase.icon.ToString();
            touxiang.width = 60;
            touxiang.height = 60;

            skillname.text = skillbase.name;
            grade.text= LanguageManager.GetWord("SkilltipsView_600")+skillbase.skill_lvl;
            skillxg.text = skillbase.desc;
        }
        void OnCloseClick(GameObject obj)
        {
            CloseView();
        }
        public void Update()
        {
            upgradelabel.text = LanguageManager.GetWord("SkilltipsView_1500");//"提升条件";
            btn_use.label.text = LanguageManager.GetWord("SkilltipsView_1300");//"提升";
            active.text = LanguageManager.GetWord("SkilltipsView_100"); //"已激活：";
            UInt32 skillidPos = 0;
           
            // The loop does not stop at a match, so if several entries share the slot key the last
            // one wins; if none matches, skillidPos stays 0 and record 0 is looked up.
            for (int i = 0; i < Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.normalSkills.Count; i++)
            {
                if(pos== Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.normalSkills[i].key)
                {
                    skillidPos = Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.normalSkills[i].val;
                }
            }
            skillbase = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillidPos);          
            // Updating goodsneeds here keeps OnUseClick in step with the refreshed display.
            goodsneeds = skillbase.goods_need;
            if (skillbase.goods_need.Length == 0)
            {
                uptj.text = LanguageManager.GetWord("SkilltipsView_700");//"无";
            }
            else
            {
                SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)skillbase.goods_need[0]);
                string name_text = GoodsConst.ConvertColorFormat(item.color, true);

                //获得物品数量
                int countfrom = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)skillbase.goods_need[0]);
                string countToStr = null;
             
                if (countfrom >= skillbase.goods_need[1])
                {
                    countToStr = String.Format("[9cff00]{0}[-]", countfrom);
                }
                else //不足时为红色
                {
                    countToStr = String.Format("[f51d00]{0}[-]", countfrom);
                }
                // Same label layout as the open path, but with different language keys for the
                // prefix and level text.
                uptj.text = LanguageManager.GetWord("SkilltipsView_800") + String.Format(name_text, item.name) + "[9D7354]x([-]" + countToStr + "[9D7354]/" + skillbase.goods_need[1] + ") [-]";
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
        /// Both checks use the current goodsneeds, so they follow whichever of
        /// HandleAfterOpenView or Update ran last.
        /// </summary>
        void OnUseClick(GameObject obj)
        {
            // With no cost, a message is shown and no request is sent.
            if(goodsneeds.Length==0)
            {
                MessageManager.Show(LanguageManager.GetWord("SkilltipsView_1100"),MessageManager.ShowType.NORMAL);
                return;
            }

            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)goodsneeds[0]) >= goodsneeds[1])
            {
                // The request is sent by slot, not by skill id, so the server side decides which
                // skill in that slot rises.
                Singleton<SpellbookControl>.Instance.SkillUp(pos);
            }
            else
            {
                // When the bag holds too few of the cost item, the guide for obtaining that item
                // opens instead.
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView((uint)goodsneeds[0]);
            }
        }

      
    }
}
