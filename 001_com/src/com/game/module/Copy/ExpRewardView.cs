/*
 * Shows the experience reward after a daily dungeon run, then leaves the dungeon.
 * HandleAfterOpenView fills in the wave count and either the reward item or an empty placeholder,
 * then starts a five-tick countdown on autoStepHandler. The get button and the last countdown tick
 * both go to CloseOnClick. It cancels the timer, closes the view and, unless the map type is 1,
 * opens the loading screen and reports the copy end. The shared timer handle is cancelled on open,
 * on click and before close, so no tick from an earlier showing survives.
 */
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.loading;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Copy
{
	public class ExpRewardView : BaseView<ExpRewardView>
	{
		public override string url
		{
			get
			{
				return "UI/CopyMain/ExpRewardView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}

		public override ViewType viewType
		{
			get
			{
				return ViewType.NormalView;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		private GameObject noneObj;

		private GameObject item;

		private UILabel name;

		private UILabel lab_count;

		private UILabel lab_time;

		private Button btn_get;

		/// <summary>
		/// Shared by the countdown and every cancel call; cancelling through it stops any remaining
		/// ticks.
		/// </summary>
		private vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();

		protected override void Init()
		{
			lab_count = FindInChild<UILabel>("top/count");
			lab_count.text = string.Empty;
			noneObj = FindChild("top/none");
			item = FindChild("top/rank_up/body/item1");
			name = FindInChild<UILabel>("top/rank_up/body/item1/name");
			btn_get = FindInChild<Button>("top/rank_up/btn_danbei");
			btn_get.onClick = CloseOnClick;
			lab_time = FindInChild<UILabel>("top/time");
		}

		public override void OpenView()
		{
			// Closes every other view first, so this one is shown alone.
			ViewManager.CloseAllView(false, null);
			base.OpenView();
		}

		private void CloseOnClick(GameObject go)
		{
			autoStepHandler.Cancel();
			CloseView();
		    if (MapParser.Instance.MapVo.type != 1)
		    {
		        Singleton<StartLoadingView>.Instance.OpenView();
		        Singleton<CopyControl>.Instance.CopyEnd(true, Singleton<AwardMode>.Instance.award.isFirstPass);
		    }
		}

		protected override void HandleAfterOpenView()
		{
			autoStepHandler.Cancel();
			lab_count.text = string.Format(LanguageManager.GetWord("ExpRewardView_100"),Singleton<DailyDungeonMode>.Instance.wave-1u);
			// An exp value of zero hides the item slot and shows the none object instead.
			if (Singleton<DailyDungeonMode>.Instance.expvalue == 0)
			{
				item.SetActive(false);
				noneObj.SetActive(true);
			}
			else
			{
				SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(900000u);
				string color_format = GoodsConst.ConvertColorFormat(dataById.color, true);
				name.text = string.Format(color_format, dataById.name);
				ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
				itemContainer.setGoods(900000u, 0u, true, 0);
				itemContainer.setItemCount(Singleton<DailyDungeonMode>.Instance.expvalue, true, false);
				itemContainer.updateGoodsSprite(true);
			}
			// okAutoHandler(5) shows 5 at once. The five ticks then show 4, 3, 2, 1, 0. On the
			// tick that shows 0, iterator drops to -1 and the view closes itself through
			// CloseOnClick(null).
			int iterator = 4;
			okAutoHandler(iterator + 1);
			vp_Timer.In(1f, delegate
			{
				okAutoHandler(iterator);
				iterator--;
				if (iterator < 0)
				{
					CloseOnClick(null);
				}
			}, 5, autoStepHandler);
		}

		protected override void HandleBeforeCloseView()
		{
			autoStepHandler.Cancel();
		}

		private void okAutoHandler(int iterator)
		{
			lab_time.text = string.Format(LanguageManager.GetWord("ExpRewardView_200"),iterator);
		}
	}
}
