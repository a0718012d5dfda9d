/*
 * Main-city panel on the middle layer with the same goddess-light bonus and experience readout as
 * GoddessLightView, plus a button that travels to map 10000. Init binds labels by child name and
 * wires the close, rules and go buttons. HandleAfterOpenView fills the labels once, and
 * DataUpdated, subscribed only to GoddessLightMode, redraws them afterwards. Quiz notifications
 * are not subscribed here.
 */
using com.game;
using com.game.module.test;
using UnityEngine;
using com.game.module.map;
using com.game.Public.Message;
using com.game.vo;
using Rules = com.game.Public.Rules;

namespace Assets.Scripts.com.game.module.GodnessLight
{
	internal class GodnessLightMainCityView : BaseView<GodnessLightMainCityView>
	{
		private UILabel labelAddGodness;
		private UILabel labelAddPet;
		private UILabel labelAddMount;
		private UILabel labelAddCouple;
		private UILabel labelAddLv;
		private UILabel labelExp;

		private UILabel labelRight;
		private UILabel labelWrong;
		private UILabel labelRate;
		private UILabel labelGold;

		public override string url
		{
			get
			{
				return "UI/GodnessLight/GodnessLightMainCityView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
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
        /// Shared with GoddessLightView, so both panels open the same rules window.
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

            // If the current map id is already 10000, the go button only shows a localized
            // message. Otherwise it closes this panel, turns half AI off on MeVo's controller,
            // then asks MapMode to change to scene 10000.
            var btnGo = FindInChild<Button>("btn_go");
            btnGo.onClick = (go) =>
            {
                if (MapParser.Instance.MapId == 10000)
                {
                    MessageManager.Show(LanguageManager.GetWord("GodnessLightMainCityView_100"));
                }
                else
                { 
                    CloseView();
                    MeVo.instance.Controller.AiController.SetHalfAi(false);
                    Singleton<MapMode>.Instance.changeScene(10000);
                }
            };
		}

		public override void RegisterUpdateHandler()
		{
			var godess = Singleton<GoddessLightMode>.Instance;
			// Only GoddessLightMode is subscribed. CancelUpdateHandler removes this same handler
			// so the singleton stops calling into a closed view.
			godess.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			var godess = Singleton<GoddessLightMode>.Instance;
			godess.dataUpdated -= DataUpdated;
		}


		public override void DataUpdated(object sender, int code)
		{
			// Code 1 redraws experience and code 0 the bonuses. Other codes and senders change
			// nothing.
			if(sender == Singleton<GoddessLightMode>.Instance)
			{
				if(code == 1)
				{
					updateExp();
				}else if(code == 0)
				{
					updateAddInfo();
				}
			}
		}

		protected override void HandleAfterOpenView()
		{
			// Initial fill on open, because DataUpdated covers only later changes.
			updateAddInfo();
			updateExp();
		}


		private void updateAddInfo()
		{
			// Shows GetAdd for each type only when its Has check passes, and 0 otherwise.
			// LegendPet feeds the pet label.
			labelAddGodness.text = Singleton<GoddessLightMode>.Instance.HasGodnessAdd()?Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.Godness).ToString():"0";
			labelAddMount.text =  Singleton<GoddessLightMode>.Instance.HasMountAdd()?Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.Mount).ToString():"0";
			labelAddPet.text =  Singleton<GoddessLightMode>.Instance.HasLegendPetAdd()?Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.LegendPet).ToString():"0";
			labelAddCouple.text =  Singleton<GoddessLightMode>.Instance.HasCoupleAdd()?Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.Couple).ToString():"0";
			labelAddLv.text =  Singleton<GoddessLightMode>.Instance.HasLvAdd()?Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.Lv).ToString():"0";
		}

		private void updateExp()
		{
			// Reuses the GoddessLightView_100 language key. The bracketed hex tags set NGUI text
			// colors for the caption and the value.
			labelExp.text = "[9d7354]" + LanguageManager.GetWord("GoddessLightView_100") + "[5b3818]" + Singleton<GoddessLightMode>.Instance.exp;
		}

		/// <summary>
		/// Unlike GoddessLightView, no named timers are cancelled here, so only the base close
		/// handling runs.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			base.HandleBeforeCloseView();
		}
	}
}
