/*
 * Shows goddess-light bonuses, experience and quiz results in a top-layer panel. Init binds the
 * labels by child name and wires the close and rules buttons, and HandleAfterOpenView then fills
 * every label once. Later refreshes arrive through DataUpdated, which RegisterUpdateHandler
 * subscribes to both GoddessLightMode and QuizMode. The sender and code passed with each
 * notification pick which label group is redrawn. Closing cancels two named vp_Timer entries.
 */
using com.game.module.test;
using UnityEngine;
using com.game.module.map;
using com.game.Public.Message;
using com.game.vo;
using com.game.Public.Confirm;
using com.game.consts;
using Quiz = com.game.module.Quiz;
using Rules = com.game.Public.Rules;

namespace Assets.Scripts.com.game.module.GodnessLight
{
	internal class GoddessLightView : BaseView<GoddessLightView>
	{
		private UILabel labelAddGodness;
		private UILabel labelAddPet;
		private UILabel labelAddMount;
		private UILabel labelAddCouple;
		private UILabel labelAddLv;
		private UILabel labelExp;

		/// <summary>
		/// Quiz labels, written only by UpdateQuizInfo from QuizMode.
		/// </summary>
		private UILabel labelRight;
		private UILabel labelWrong;
		private UILabel labelRate;
		private UILabel labelGold;

		public override string url
		{
			get
			{
				return "UI/GodnessLight/GodnessLightView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopLayer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

        /// <summary>
        /// GodnessLightMainCityView returns the same id, so the rules button in both views requests
        /// the same rules window.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 161;
            }
        }

		protected override void Init()
		{
			labelRight = FindInChild<UILabel>("right");
			labelWrong = FindInChild<UILabel>("error");
			labelRate = FindInChild<UILabel>("rate");
			labelGold = FindInChild<UILabel>("get");

			labelAddGodness = FindInChild<UILabel>("addGodness");
			labelAddPet = FindInChild<UILabel>("addPet");
			labelAddMount = FindInChild<UILabel>("addMount");
			labelAddCouple = FindInChild<UILabel>("addCouple");
			labelAddLv = FindInChild<UILabel>("addLv");

			labelExp = FindInChild<UILabel>("exp");


			var closeBtn = FindInChild<Button>("btnClose");

			closeBtn.onClick = (go)=>
			{
				CloseView();
			};

			//规则面板按钮
			var ruleBtn = FindInChild<UIWidgetContainer>("rule");

			ruleBtn.onClick = (go)=>{
                Rules.RulesView.instance.ShowWindow(panelID);
			};
		}

        void UpdateQuizInfo()
        {
            // The total answered is correct plus wrong. The zero check below avoids dividing by it
            // when nothing has been answered yet.
            var total = Singleton<Quiz.QuizMode>.Instance.bingoNum + Singleton<Quiz.QuizMode>.Instance.wrongNum;
            labelRight.text = Singleton<Quiz.QuizMode>.Instance.bingoNum.ToString();
            labelWrong.text = Singleton<Quiz.QuizMode>.Instance.wrongNum.ToString();
            if (total != 0)
            {
                // 1.0f forces float division and the int cast truncates: 2 right out of 3 gives
                // 66.66, shown as 66%. Integer division would give 0%.
                labelRate.text = (int)(Singleton<Quiz.QuizMode>.Instance.bingoNum * 1.0f / total * 100) + "%";
            }
            else {
                labelRate.text = "0%";
            }
           // A localized prefix, then an NGUI color tag so the gold total that follows is drawn in
           // a different color.
           labelGold.text = LanguageManager.GetWord("GoddessLightView_500") +"[5b3818]" +  Singleton<Quiz.QuizMode>.Instance.totalGold;          
        }

		public override void RegisterUpdateHandler()
		{
			var godess = Singleton<GoddessLightMode>.Instance;
			// Both modes push notifications into the same DataUpdated. CancelUpdateHandler must
			// remove exactly these two subscriptions, or the singletons keep calling into this
			// view.
			godess.dataUpdated += DataUpdated;
			var quiz = Singleton<Quiz.QuizMode>.Instance;
            quiz.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			var godess = Singleton<GoddessLightMode>.Instance;
			godess.dataUpdated -= DataUpdated;
			var quiz = Singleton<Quiz.QuizMode>.Instance;
            quiz.dataUpdated -= DataUpdated;
		}


		public override void DataUpdated(object sender, int code)
		{

			// Goddess code 1 redraws only experience and code 0 only the bonuses. Quiz code 4
			// redraws the quiz labels, and any other sender or code is ignored.
			if(sender == Singleton<GoddessLightMode>.Instance)
			{
				if(code == 1)
				{
					updateExp();
				}else if(code == 0)
				{
					updateAddInfo();
				}
			}else if(sender == Singleton<Quiz.QuizMode>.Instance)
            {
                if (code == 4)
                {
                    UpdateQuizInfo();
                }
            }
		}

		protected override void HandleAfterOpenView()
		{
			updateAddInfo();
			updateExp();

            UpdateQuizInfo();
		}


		private void updateAddInfo()
		{
			// Each bonus label shows GetAdd for its type only when the matching Has check passes,
			// and the literal 0 otherwise.
			labelAddGodness.text = Singleton<GoddessLightMode>.Instance.HasGodnessAdd()?Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.Godness).ToString():"0";
			labelAddMount.text =  Singleton<GoddessLightMode>.Instance.HasMountAdd()?Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.Mount).ToString():"0";
			labelAddPet.text =  Singleton<GoddessLightMode>.Instance.HasLegendPetAdd()?Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.LegendPet).ToString():"0";
			labelAddCouple.text =  Singleton<GoddessLightMode>.Instance.HasCoupleAdd()?Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.Couple).ToString():"0";
			labelAddLv.text =  Singleton<GoddessLightMode>.Instance.HasLvAdd()?Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.Lv).ToString():"0";
		}

		private void updateExp()
		{
			labelExp.text = "[9d7354]" + LanguageManager.GetWord("GoddessLightView_100") + "[5b3818]" + Singleton<GoddessLightMode>.Instance.exp;
		}

		protected override void HandleBeforeCloseView()
		{
			base.HandleBeforeCloseView();
			// Stops pending vp_Timer callbacks registered under these two names so none of them
			// run after the panel closes.
			vp_Timer.CancelAll("updateGoldnessLeftTime1");
			vp_Timer.CancelAll("godnessLightGoArea");
		}
	}
}
