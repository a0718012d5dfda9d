/*
 * Shows a trump's rebirth screen: two skill slots open a choice panel, and upgrading needs item
 * 100095. OpenView(uint) loads currentTrumpVo from TrumpMode before the base open. Init wires the
 * close buttons and sends every add button, and the rebirth button, to the get-item guide for that
 * item. SetSkillChoicePanel fills the choice panel for a skill, shows what the next level costs,
 * and sends the upgrade request if enough items are held. DataUpdated reloads the trump on every
 * TrumpMode update and runs SetRebirthButton again for rebirth-skill or trump updates.
 */
using System.Reflection;
using XLua;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Com.Game.Module.Trump
{
    class TrumpRebirthView : BaseView<TrumpRebirthView>
    {
        #region 构造

        public TrumpVo currentTrumpVo;
        private UIPanel skillChoicePanel;
        private GameObject demand;
        private byte CurrentSkill;
        #endregion
        #region 重写父类方法
        #region 固有属性

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 225;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = obj =>
            {
                CloseView();
            };
            skillChoicePanel = FindInChild<UIPanel>("ChoicePanel");
            demand = NGUITools.FindChild(skillChoicePanel.gameObject, "demand");
            //添加道法
            FindInChild<Button>("body/zhuansheng/demand/Sprite/add").onClick = OnAddUpgradeItemClick;
            //添加符石
            NGUITools.FindInChild<Button>(demand, "Sprite/Sprite/add").onClick = OnAddUpgradeItemClick;
            // This closes only the skill choice panel, not the whole view.
            NGUITools.FindInChild<Button>(skillChoicePanel.gameObject, "btn_close").onClick = obj =>
              {
                  NGUITools.SetActive(skillChoicePanel, false);
              };
            //转生
            FindInChild<Button>("body/zhuansheng/btn_trans").onClick = obj =>
            {
                int sunStoneNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100095u, -1);
                // The rebirth click opens the same get-item guide as the add buttons.
                OnAddUpgradeItemClick(null);
            };
        }

        public void OpenView(uint trumpId)
        {
            currentTrumpVo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trumpId);
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // These handlers are bound on every open. Each slot stores 1 or 2 in CurrentSkill and
            // shows the choice panel.
            UIWidgetContainer skill1 = FindInChild<UIWidgetContainer>("body/skill1");
            skill1.onClick = obj =>
            {
                CurrentSkill = 1;
                NGUITools.SetActive(skillChoicePanel, true);
            };

            UIWidgetContainer skill2 = FindInChild<UIWidgetContainer>("body/skill2");
            skill2.onClick = obj =>
            {
                CurrentSkill = 2;
                NGUITools.SetActive(skillChoicePanel, true);
            };
            SetRebirthButton();
        }

        /// <summary>
        /// 设置技能选择
        /// </summary>
        private void SetSkillChoicePanel(SysSkillBaseVo skillvo , byte type)
        {
            NGUITools.FindInChild<UILabel>(skillChoicePanel.gameObject, "text/skill1").text = "[009CED]" + LanguageManager.GetWord("TrumpRebirthView_100") + skillvo.skill_lvl + "[-]";
            NGUITools.FindInChild<UILabel>(skillChoicePanel.gameObject, "text/skill1/skilltxt").text = "[7A93B1]" + skillvo.desc + "[-]";
            // A type of 1 selects the first title key; any other value selects the second.
            if (type == 1)
            {
                NGUITools.FindInChild<UILabel>(skillChoicePanel.gameObject, "title").text = LanguageManager.GetWord("TrumpRebirthView_200");
            }
            else
            {
                NGUITools.FindInChild<UILabel>(skillChoicePanel.gameObject, "title").text = LanguageManager.GetWord("TrumpRebirthView_300");
            }

            if (skillvo.next == 0)//无第二技能
            {
                // Hiding the cost block also hides btn_skillup, so no upgrade can be sent from
                // this panel.
                demand.SetActive(false);
                NGUITools.SetActive(NGUITools.FindInChild<UILabel>(skillChoicePanel.gameObject, "text/skill2"), false);
            }
            else
            {
                demand.SetActive(true);
                // The next value is looked up as a skill id to show the upgraded level and
                // description.
                SysSkillBaseVo CurrentSkillvo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)skillvo.next);
                NGUITools.SetActive(NGUITools.FindInChild<UILabel>(skillChoicePanel.gameObject, "text/skill2"), true);
                NGUITools.FindInChild<UILabel>(skillChoicePanel.gameObject, "text/skill2").text = "[009CED]" + LanguageManager.GetWord("TrumpRebirthView_400") + CurrentSkillvo.skill_lvl + "[-]";
                NGUITools.FindInChild<UILabel>(skillChoicePanel.gameObject, "text/skill2/skilltxt").text = "[7A93B1]" + CurrentSkillvo.desc + "[-]";
                int sunStoneNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100095u, -1);
                // The fill is the held count divided by need_value. For example, 30 held against
                // 60 needed gives 0.5 and the label "30/60".
                NGUITools.FindInChild<UISlider>(demand, "stone").value = (float)sunStoneNum / skillvo.need_value;
                NGUITools.FindInChild<UILabel>(demand, "stone/num").text = sunStoneNum + "/" + skillvo.need_value;
                // The count was read when the panel was filled. The click compares that stored
                // value, so bag changes are not seen until the panel is filled again. If the count
                // is short, the guide opens; otherwise the upgrade request is sent with the trump
                // id and type.
                NGUITools.FindInChild<Button>(demand, "btn_skillup").onClick = obj =>
                    {
                        if (sunStoneNum < skillvo.need_value)
                        {
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100095u);
                        }
                        else
                            Singleton<TrumpControl>.Instance.SendUpgradeRebirthSkill(TrumpVo.long2int(currentTrumpVo.pTrump.trumpId), type);
                    };
            }
        }


        private void SetRebirthButton()
        {
            // Makes the rebirth section visible. It runs after each open and on qualifying data
            // updates.
            GameObject trans = FindChild("body/zhuansheng");
            trans.SetActive(true);

            int sunStoneInBagNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100095u, -1);
        }
        #endregion
        #region 界面刷新

        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Updates from any other sender are ignored.
            if (sender == Singleton<TrumpMode>.Instance)
            {
                // The trump is looked up again by Id on every TrumpMode update, so the view holds
                // the latest object even when the code does not trigger a redraw.
                currentTrumpVo = Singleton<TrumpMode>.Instance.GetTrumpById((uint)currentTrumpVo.Id);
                if (code == TrumpMode.UpdateRebirthSkill || code == TrumpMode.UpdatedTrump)
                {
                    SetRebirthButton();
                }
            }
        }

        private void OnAddUpgradeItemClick(GameObject go)
        {
            // The argument is not used, which is why the rebirth handler can pass null.
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100095u);
        }

        #endregion
        #endregion
    }
}
