/*
 * Shows a date picker with year, month and day columns and returns the picked date through a
 * callback. Dragging a column up or down changes its value, and the value wraps around at the ends
 * of its range. OpenView stores the callback and a start date, then opens the view. Init wires the
 * drag handlers and fills each column's labels. OnItem changes one value and redraws its column,
 * and OnOk passes all three values to the callback and closes the view.
 */
using com.game;
using com.game.module.test;
using com.game.vo;
using System;
using UnityEngine;
using XLua;

namespace com.game.module.Community
{
	internal  class  CommunityTimeSetView   :   BaseView<CommunityTimeSetView>
	{
		public delegate void SetDataCallBack( uint year, uint month,  uint day);
		public override string url
	    {
	    	get
	    	{
	    		return "UI/Community/CommunityTimeSetView.assetbundle";
	    	}
	    }
		
		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}
		
		UILabel[] labYears;
		private UILabel[] labMonths;
		private UILabel[] labDays;
		/// <summary>
		/// These are floats because each drag adds or subtracts half a step. The integer part is
		/// what is shown and what is reported.
		/// </summary>
		float selectYear;
		float selectMonth;
		float selectDay;
		SetDataCallBack callback;

		/// <summary>
		/// These defaults apply only when the view is opened without the OpenView overload that
		/// takes a date.
		/// </summary>
		public CommunityTimeSetView()
		{
			selectYear = 2000;
			selectMonth = 8;
			selectDay = 8;
		}
		
		protected override void Init()
		{
			FindInChild<Button>("btn_ok").onClick = OnOk;
			// Years run from 1949 to the current year.
			UIEventListener.Get(FindChild("year")).onDrag = (go, delta) =>
			{
				OnItem(go, delta, labYears, ref selectYear, 1949, DateTime.Now.Year);
			};
			labYears = FindChild("year").GetComponentsInChildren<UILabel>();
			InstantiateData(labYears, (int)selectYear, 1949, DateTime.Now.Year);
			UIEventListener.Get(FindChild("month")).onDrag = (go, delta) =>
			{
				OnItem(go, delta, labMonths, ref selectMonth, 1, 12);
			};
			labMonths = FindChild("month").GetComponentsInChildren<UILabel>();
			InstantiateData(labMonths, (int)selectMonth, 1, 12);
			UIEventListener.Get(FindChild("day")).onDrag = (go, delta) =>
			{
				OnItem(go, delta, labDays, ref selectDay, 1, 31);
			};
			labDays = FindChild("day").GetComponentsInChildren<UILabel>();
			InstantiateData(labDays, (int)selectDay, 1, 31);
		}

		/// <summary>
		/// Because v becomes 1 after the sign check, each drag event moves the value by exactly
		/// 0.5. A positive delta.y moves it up; zero or negative moves it down. Going past max
		/// wraps to min, and going below min wraps to max. With month 11, two upward drags give
		/// 11.5 and then 12. From 12, one upward drag gives 12.5, which is above 12 and wraps to 1.
		/// </summary>
		private void OnItem(GameObject go, Vector2 delta, UILabel[] labs, ref float item, int min, int max)
		{
			int v = delta.y > 0 ? 1 : -1;
			float stride = 0.5f;
			if (v < 0)
			{
				v = -v;
				stride = -0.5f;
			}
			for(int i = 0; i < v; i++)
			{
				item = item + stride;
				if (item > max)
				{
					item = min;
				}
				else if (item < min)
				{
					item = max;
				}
			}
			InstantiateData(labs, (int)item, min, max);
		}

		/// <summary>
		/// Counts dat back four places, wrapping to max below min, then writes consecutive values
		/// into the labels in order. The picked value therefore lands on the fifth label. With dat
		/// 2 in the range 1–12, counting back gives 1, 12, 11, 10, so the labels read 10, 11, 12,
		/// 1, 2 and so on.
		/// </summary>
		private void InstantiateData(UILabel[] labs, int dat, int min, int max)
		{
			for(int i = 0; i < 4; i++)
			{
				dat--;
				if (dat < min)
				{
					dat = max;
				}
			}
			for (int i = 0; i < labs.Length; i++)
			{
				labs[i].text = dat.ToString();
				dat++;
				if (dat > max)
				{
					dat = min;
				}
			}
		}


		void OnOk(GameObject go)
		{
			if (callback != null)
			{
				callback((uint)selectYear, (uint)selectMonth, (uint)selectDay);
			}
			CloseView();
		}

		public void OpenView(SetDataCallBack callback, uint year, uint month, uint day)
		{
			this.callback = callback;
			selectYear = (int)year;
			selectMonth = (int)month;
			selectDay = (int)day;
			OpenView();
		}
	}
}
