/*
 * Shows the two rewards of function-trailer entry 6 and halts the player's walking and half AI.
 * The view closes on either button or ten seconds after Init. The container grows out of
 * MainTopLeftView's btnMarry on open and shrinks back into it on close; the closing flag makes the
 * shrink run once, and entry 6's reward is claimed just before the view closes.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.u3d.bases.controller;
using Proto;
using UnityEngine;

namespace com.game.module.Task
{
	class TaskLoveView : BaseView<TaskLoveView>
	{
		private SysFunctionTrailerVo ftVo;

		private GameObject container;

		private float closeTime;

		private bool closing;

		public override string url
		{
			get { return "UI/Task/TaskLoveView.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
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
			// Both buttons share OnGet. ftVo.reward needs at least two entries.
			FindInChild<UIWidgetContainer>("container/btn_close").onClick = go => { OnGet(null); };
			container = FindChild("container");
			FindInChild<UIWidgetContainer>("container/btn_get").onClick = OnGet;

			ftVo = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(6u);
			var itemPrefab0 = FindChild("container/item0").AddComponent<ItemContainer>().initContainer();
			itemPrefab0.setGoods(ftVo.reward[0]);
			itemPrefab0.updateGoodsSprite();
			var itemPrefab1 = FindChild("container/item1").AddComponent<ItemContainer>().initContainer();
			itemPrefab1.setGoods(ftVo.reward[1]);
			itemPrefab1.updateGoodsSprite();

			var controller = AppMap.Instance.me.Controller.AiController as MeAiController;
			controller.SetHalfAi(false);
			MeVo.instance.Controller.StopWalk(true);
			// The ten-second deadline is counted in real time from Init, not from the open.
			closeTime = Time.realtimeSinceStartup + 10;
		}

		private void OnGet(GameObject go)
		{
			if (closing)
			{
				return;
			}
			MyCloseView();

			var effectName = "20045";
			EffectMgr.Instance.CreateMainEffect(effectName, Vector3.zero, true, null, true, 0F, 0F, EffectLoadComplete, false, true);

		}

		private void EffectLoadComplete(GameObject go)
		{
			NGUITools.SetLayer(go, LayerMask.NameToLayer("UIEffect"));
		}

		private void MyCloseView()
		{
			if (closing)
			{
				return;
			}
			closing = true;
			FindInChild<UISprite>("mask").alpha = 0.1f;
			// Parenting under btnMarry keeps the world position, so tweening the local position to
			// zero moves the container onto the button while it scales to nothing; CloseView runs
			// when the 0.5 s tweens end.
			container.transform.SetParent(Singleton<MainTopLeftView>.Instance.btnMarry.transform);
			TweenScale.Begin(container, 0.5F, Vector3.zero);
			TweenPosition.Begin(container, 0.5f, Vector3.zero);
			vp_Timer.In(0.5f, CloseView);
		}

		private void MyOpenView()
		{
			closing = false;
			FindInChild<UISprite>("mask").alpha = 0.1F;
			// Zeroing the position and scale under the button, then moving back under this view
			// with the world position kept, starts the container as a point on btnMarry, from
			// which it grows to the view's centre.
			container.transform.SetParent(Singleton<MainTopLeftView>.Instance.btnMarry.transform);
			container.transform.localPosition = new Vector3(0, 0, 0);
			container.transform.localScale = new Vector3(0, 0, 0);
			container.transform.SetParent(gameObject.transform);
			TweenScale.Begin(container, 0.5F, Vector3.one);
			TweenPosition.Begin(container, 0.5f, Vector3.zero);
		}

		public override void Update()
		{
			if (Time.realtimeSinceStartup > closeTime)
			{
				// After the deadline, this runs every frame until the close completes; MyCloseView
				// only starts the close once.
				MyCloseView();
			}
		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			MyOpenView();
			// Overrides the 0.1 alpha set by MyOpenView, so the mask is fully opaque while the
			// view is open.
			FindInChild<UISprite>("mask").alpha = 1F;
		}

		protected override void HandleBeforeCloseView()
		{
			// Runs on every close of this view, so entry 6's reward is claimed whether the view
			// closed by a button or by the timeout.
			Singleton<TaskModel>.Instance.GetAward(6);
		}

		public override void OpenView()
		{
			base.OpenView();
		}
	}
}
