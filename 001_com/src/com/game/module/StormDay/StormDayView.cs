/*
 * Shows the first storm day entry in a closable panel and lets the player jump to its guide
 * target. On open it sends a fresh info request and at once draws whatever the mode already holds.
 * When the reply arrives, the mode's dataUpdated event redraws the labels. That handler is
 * attached in RegisterUpdateHandler and detached in CancelUpdateHandler.
 */
using System.Collections.Generic;
using PCustomDataType;
using UnityEngine;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using com.game.module.StormDay;

namespace com.game.module.StormDay
{
	public class StormDayView : BaseView<StormDayView>
	{
		private UILabel Lab1;
		private UILabel Lab2;
		private Button btn_go;
		private UILabel Lab3;

		public override string url
		{
			get
			{
				return "UI/StormDay/StormDay.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

		public override ViewType viewType
		{
			get { return ViewType.CityView; }
		}

		public override int panelID
		{
			get
			{
				return 356;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		protected override void Init()
		{
			FindInChild<Button>("btn_close").onClick = delegate
			{
				CloseView();
			};
			Lab1 = FindInChild<UILabel>("lab_1");
			Lab2 = FindInChild<UILabel>("lab_2");
			Lab3 = FindInChild<UILabel>("lab_3");
			btn_go = FindInChild<Button>("btn_go");
			btn_go.onClick = delegate
			{
				CloseView();
				// The panel closes first, and the guide then opens with the GuideId from the last
				// non-empty reply.
				UIGuideConst.openByUIGuideID2(Singleton<StormDayMode>.Instance.GuideId);
			};
		    string text;
		    // Clears all three labels so that no old text shows before data is drawn.
		    Lab3.text = (text = string.Empty);
		    Lab2.text = (text = text);
		    Lab1.text = text;

		    List = new List<PStormDay>();
		}

	    protected override void HandleAfterOpenView()
		{
			Singleton<StormDayControl>.Instance.GetInfo();
		    // Draws the data already cached; the reply to GetInfo updates the labels later through
		    // UpdateMemberHandle.
		    UpdateStormDayInfo();
		}

		List<PStormDay> List;
    
		private void UpdateStormDayInfo()
		{
			List = Singleton<StormDayMode>.Instance.StormDayList;
            // A null or empty list leaves the labels as they were.
            if (List != null && List.Count > 0)
            {
                Lab1.text = List[0].name;
                // Divides value by 100 before adding the percent sign, so 1500 shows as 15%.
                Lab2.text = List[0].value / 100 + "%";
                Lab3.text = List[0].name;
            }
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<StormDayMode>.Instance.dataUpdated += UpdateMemberHandle;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<StormDayMode>.Instance.dataUpdated -= UpdateMemberHandle;
		}

		private void UpdateMemberHandle(object sender, int code)
		{
			// Ignores events from other senders and events with other update codes.
			if (Singleton<StormDayMode>.Instance == sender && code == Singleton<StormDayMode>.Instance.UPDATE_STORM_DAY_INFO)
			{
				UpdateStormDayInfo();
			}
		}
	}

}
