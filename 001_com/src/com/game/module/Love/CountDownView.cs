/*
 * Counts down on a label once per second, replaying a scale tween for each number, then closes the
 * view.
 */
using UnityEngine;
using com.game.module.test;

namespace com.game.module.Love
{
	public class CountDownView : BaseView<CountDownView>
	{
		private UILabel lab_ds;
		private int TimeCount;

		public override string url
		{
			get { return "UI/Main/CountDownView.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.TopUILabyer; }
		}

		protected override void Init()
		{
			lab_ds = FindInChild<UILabel>("lab_ds");
			NGUITools.SetActive(lab_ds, true);
		}

		/// <summary>
		/// The start value is stored before opening because the first tick runs after opening; a
		/// value of 0 or less closes the view on that first tick.
		/// </summary>
		public void OpenView(int time = 10)
		{
			TimeCount = time;
			base.OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			CommonCountDown();
		}

		protected override void HandleBeforeCloseView()
		{
			// Cancels pending ticks by the method's name so none run after the view closes.
			vp_Timer.CancelAll("CommonCountDown");
		}

		private void CommonCountDown()
		{
			if (gameObject == null || lab_ds == null)
			{
				return;
			}

			if (TimeCount <= 0)
			{
				OnComplete();
				return;
			}

			int current = TimeCount;
			TweenScale tween = lab_ds.GetComponent<TweenScale>();
			tween.ResetToBeginning();
			tween.PlayForward();
			lab_ds.text = current.ToString();

			TimeCount = TimeCount - 1;
			// Each tick schedules the next one: a start of 3 shows 3, 2 and 1, and the fourth tick
			// closes the view.
			vp_Timer.In(1f, CommonCountDown);
		}

		private void OnComplete()
		{
			CloseView();
		}
	}
}
