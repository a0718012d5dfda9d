/*
 * Shows a popup with the equipment total strengthen or polish level and the property bonuses that
 * total gives. OpenView(type) stores the mode in tt and then opens the view. After opening,
 * HandleAfterOpenView calls update, which uses tt to choose setPolish or setStrength. Each of
 * those reads a total and a property dictionary from its singleton, writes the total into the
 * heading label and deals the formatted properties alternately into two column labels.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using com.game.module.test;


namespace com.game.module.Alchemy.Target
{
	/// <summary>
	/// 装备总炼化等级界面
	/// </summary>
    class EquipTargetView:BaseView<EquipTargetView> 
      
	{

        /// <summary>
        /// labelTotal holds the formatted total, and labelAttrTotal and labelAttrTotal2 hold the
        /// left and right columns of properties.
        /// </summary>
        private UILabel labelTotal;
        private UILabel labelAttrTotal;
        private UILabel labelAttrTotal2;
        private UILabel labelAttr;
        private UIGrid grid;

        //界面类型
        public enum TargetType
        {
            Polish, 
            Strength,
        }

        //界面加载Url
        public override string url
        {
            get { return "UI/Alchemy/EquipTargetView.assetbundle"; }
        }

        //界面加载类型
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        //是否释放回池
        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Decides which data the view shows, and is set only by OpenView(TargetType); if it is
        /// never set, it keeps the default Polish, the enum member with value 0.
        /// </summary>
        private TargetType tt;

        protected override void Init()
        {
            base.Init();

            labelTotal = FindInChild<UILabel>("total");
            labelAttrTotal = FindInChild<UILabel>("attrTotal");
            labelAttrTotal2 = FindInChild<UILabel>("attrTotal2");
            grid = FindInChild<UIGrid>("attr/grid");
            labelAttr = FindInChild<UILabel>("attr/grid/0");

            FindInChild<Button>("btn_close").onClick = copy => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            // The refresh runs on every open, so the tt set by the latest OpenView call decides
            // the content.
            update();
        }
            
		/// <summary>
		/// 描述：刷新界面
		/// </summary>
		private void update()
		{
            switch (tt)
            {
                case TargetType.Polish:
                    setPolish();
                    break;
                case TargetType.Strength:
                    setStrength();
                    break;
            }
		}


        //显示强化总等级
        private void setStrength()
        {
            int attrTotal = StrengthenMode.Instance.GetStrengthLvTotal();
            labelTotal.text = string.Format(LanguageManager.GetWord("EquipTargetView_100"),attrTotal);

            string attr = string.Empty;
            Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> dict = StrengthenMode.Instance.GetTargetProperty();
            // The first grid entry label is cleared, because the properties are shown in the two
            // column labels instead.
            labelAttr.text = attr;

            int curIndex = 0;
            string attrtmp = string.Empty;
            string attrtmp2 = string.Empty;
            // Entries alternate between columns by index: for entries A, B, C, the left column
            // gets "A\nC\n" and the right gets "B\n". An empty dictionary leaves both labels
            // empty.
            foreach (KeyValuePair<Assets.Scripts.com.game.consts.PropertyConst, int> kvp in dict)
            {
                string str = VoUtils.RoleAttrFormat(kvp.Key, (uint)kvp.Value, false, true, false, "：", string.Empty, string.Empty, false) + "\n";
                if (curIndex % 2 == 0)
                {
                    attrtmp += str;
                }
                else
                {
                    attrtmp2 += str;
                }

                curIndex += 1;
            }

            labelAttrTotal.text = attrtmp;
            labelAttrTotal2.text = attrtmp2;
        }


        //显示炼化总等级
        private void setPolish()
        {
            // Uses the same layout as setStrength, but takes its data from PolishMode and its
            // heading from the text key EquipTargetView_300.
            int attrTotal = PolishMode.Instance.GetPolishLvTotal();
            labelTotal.text = string.Format(LanguageManager.GetWord("EquipTargetView_300"), attrTotal);

            string attr = string.Empty;
            Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> dict = PolishMode.Instance.GetTargetProperty();
            labelAttr.text = attr;

            int curIndex = 0;
            string attrtmp = string.Empty;
            string attrtmp2 = string.Empty;
            foreach (KeyValuePair<Assets.Scripts.com.game.consts.PropertyConst, int> kvp in dict)
            {
                string str = VoUtils.RoleAttrFormat(kvp.Key, (uint)kvp.Value, false, true, false, "：", string.Empty, string.Empty, false) + "\n";
                if (curIndex % 2 == 0)
                {
                    attrtmp += str;
                }
                else
                {
                    attrtmp2 += str;
                }

                curIndex += 1;
            }

            labelAttrTotal.text = attrtmp;
            labelAttrTotal2.text = attrtmp2;
        }
        

        //打开界面,重装方法不能修改
        public void OpenView(TargetType type)
        {
            // tt must be assigned before base.OpenView, because the refresh that runs after
            // opening reads it.
            tt = type;
            base.OpenView();
        }
	};
}
