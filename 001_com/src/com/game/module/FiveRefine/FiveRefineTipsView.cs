/*
 * Battle overlay for refine trial maps that shows an end-of-run message. TryOpen opens it only
 * when FiveRefineMode.IsStrenStoneMap accepts the current map, and closes it otherwise. Over shows
 * the result text.
 */
using com.game;
using com.game.module.battle;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.FiveRefine
{
	public class FiveRefineTipsView : BaseView<FiveRefineTipsView>, BattleViewNode, IView
	{
		private UILabel labOver;

		private float quitTime;

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		protected override void Init()
		{
			labOver = FindInChild<UILabel>("over");
		}

		protected override void HandleAfterOpenView()
		{
			// The result label is hidden on every open so a previous run's message does not carry
			// over.
			NGUITools.SetActive(labOver, false);
			quitTime = 0f;
		}

		public override void RegisterUpdateHandler()
		{
		}

		public override void CancelUpdateHandler()
		{
		}

		private void UpdateBossHandler(object sender, int code)
		{
		}

		public override void Update()
		{
		}

		public void Over(byte type)
		{
			// Only types 1 to 3 have text; any other type returns without showing the label.
			switch (type)
			{
			case 1:
				labOver.text = LanguageManager.GetWord("FiveRefineTipsView_300");
				break;
			case 2:
				labOver.text = LanguageManager.GetWord("FiveRefineTipsView_400");
				break;
			case 3:
				labOver.text = LanguageManager.GetWord("FiveRefineTipsView_500");
				break;
			default:
				return;
			}
			NGUITools.SetActive(labOver, true);
			// The label starts at three times its size and shrinks to normal over 0.2 seconds.
			labOver.transform.localScale = new Vector3(3f, 3f, 3f);
			TweenScale.Begin(labOver.gameObject, 0.2f, Vector3.one);
		}

		public bool TryOpen(BattleView battle)
		{
			// Besides answering, IsStrenStoneMap sets FiveRefineMode.isFiveRedinr for the current
			// map.
			if (Singleton<FiveRefineMode>.Instance.IsStrenStoneMap(MapParser.Instance.MapId))
			{
				battle.OpenTopView();
				OpenView();
				battle.SetDropItemPos(new Vector3(-55f, -184.6f, 0f));
				battle.SetDropItemIocn("100001");
				return true;
			}
			CloseView();
			return false;
		}
	}
}
