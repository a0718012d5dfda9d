/*
 * Shows the red-packet replay room list with the player's ingot balance, and passes join, create,
 * fast-join and exchange requests to RedPacketReplayControl. Opening the view hides it and asks
 * the control for room info. The view reappears only when RedPacketReplayMode raises update code
 * 1, which rebuilds the room rows from ListRoom; code 9 refreshes the ingot label. Room rows are
 * reused children of the grid, and the left and right buttons page the scroll panel one grid cell
 * at a time.
 */
using System.Collections.Generic;
using System;
using Com.Game.Module.Manager;
using UnityEngine;
using com.game.module.test;
using com.game.Public.Rules;
using PCustomDataType;

namespace com.game.module.RedPacketReplay
{
	internal class RedPacketReplayEnterView : BaseView<RedPacketReplayEnterView>
	{
		private UIGrid grids;
		private UILabel labelIngot;

		private GameObject roomTemplate;
		private UIScrollView svRooms;
		private UIPanel panelRooms;
		/// <summary>
		/// Last list drawn; scrollRight uses its count to find the right scroll limit.
		/// </summary>
		private List<PChainRoom> listRooms;

		/// <summary>
		/// The panel's x at Init, used as the scroll origin by both scroll methods.
		/// </summary>
		private float panelX;

		public override string url
		{
			get { return "UI/RedPacketReplay/RedPacketReplayEnterView.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

		public override bool IsShowMoney
		{
			get { return true; }
		}

		public override bool isDestroy
		{
			get { return true; }
		}

		public override int panelID
		{
			get
			{
				return 196;
			}
		}

		protected override void Init()
		{
			base.Init();
			FindInChild<Button>("btn_close").onClick = (o) => { CloseView(); };
			grids = FindInChild<UIGrid>("rooms/grids");
			svRooms = FindInChild<UIScrollView>("rooms");
			panelRooms = FindInChild<UIPanel>("rooms");
			panelX = panelRooms.transform.localPosition.x;
			// After each grid Reposition the scroll view re-fits its position, so a rebuilt list
			// is laid out from the scroll origin.
			grids.onReposition = svRooms.ResetPosition;
			// The grid's first child also serves as the template cloned for extra rows.
			roomTemplate = FindChild("rooms/grids/0");
			labelIngot = FindInChild<UILabel>("ingotNum");
			FindInChild<Button>("btnFastJoin").onClick =
				(o) => { Singleton<RedPacketReplayControl>.Instance.Join(RedPacketReplayControl.JoinType.Fast, 0); };
			FindInChild<Button>("btnCreate").onClick =
				(o) => { Singleton<RedPacketReplayControl>.Instance.Join(RedPacketReplayControl.JoinType.Create, 0); };
			FindInChild<Button>("btnExchange").onClick =
				(o) => { Singleton<RedPacketReplayExchangeView>.Instance.Open(true); };
			var loadIcon = FindInChild<UISprite>("iconIngot");
			loadIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			loadIcon.spriteName = 900035u.ToString();
			FindInChild<Button>("btnLeft").onClick = scrollLeft;
			FindInChild<Button>("btnRight").onClick = scrollRight;
			FindInChild<UIWidgetContainer>("rule").onClick =
				o => RulesView.instance.ShowWindow(panelID, null);
		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			// Kept hidden until room data arrives through DataUpdated with code 1.
			gameObject.SetActive(false);
			Singleton<RedPacketReplayControl>.Instance.GetRoomInfo();
			updateIngot();
		}

		private void updateIngot()
		{
			labelIngot.text = Singleton<RedPacketReplayMode>.Instance.Ingot.ToString();
		}

		public override void RegisterUpdateHandler()
		{
			base.RegisterUpdateHandler();
			Singleton<RedPacketReplayMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			base.CancelUpdateHandler();
			Singleton<RedPacketReplayMode>.Instance.dataUpdated -= DataUpdated;
		}

		public override void DataUpdated(object sender, int code)
		{
			base.DataUpdated(sender, code);
			// Only RedPacketReplayMode events are handled; code 1 also shows the view hidden at
			// open.
			if (sender == Singleton<RedPacketReplayMode>.Instance)
			{
				if (code == 1)
				{
					gameObject.SetActive(true);
					updateRooms(Singleton<RedPacketReplayMode>.Instance.ListRoom);
				}
				else if (code == 9)
				{
					updateIngot();
				}
			}
		}

		private void updateRooms(List<PChainRoom> list)
		{
			// A null list is treated as empty, which hides every existing row.
			list = list ?? new List<PChainRoom>();
			listRooms = list;
			var len = list.Count;
			var childCount = grids.transform.childCount;
			// Walks over the larger of the room count and the row count. With 2 rooms and 4 rows,
			// rows 2 and 3 are hidden; with 5 rooms and 3 rows, rows 3 and 4 are cloned from the
			// template. The hide check comes first, so GetChild is only called on indices below
			// childCount.
			var maxLen = Math.Max(len, childCount);
			for (var ei = 0; ei < maxLen; ei++)
			{
				if (ei >= len)
				{
					grids.transform.GetChild(ei).gameObject.SetActive(false);
				}
				else if (ei >= childCount)
				{
					var room = NGUITools.AddChild(grids.gameObject, roomTemplate);
					setRoomInfo(room, list[ei]);
				}
				else
				{
					setRoomInfo(grids.transform.GetChild(ei).gameObject, list[ei]);
				}
			}
			grids.Reposition();
		}

		private void setRoomInfo(GameObject room, PChainRoom vo)
		{
			room.SetActive(true);
			// The row name carries the room id; onEnter parses it back as a ushort from the
			// button's parent, so the button must sit directly under the row.
			room.name = vo.id.ToString();
			NGUITools.FindInChild<Button>(room, "btn").onClick = onEnter;
			NGUITools.FindInChild<UILabel>(room, "count").text = string.Format(LanguageManager.GetWord("RedPacketReplayEnterView_100"), vo.num, vo.maxNum);
			NGUITools.FindInChild<UILabel>(room, "num").text = string.Format(LanguageManager.GetWord("RedPacketReplayEnterView_200"), vo.id);
		}

		private void onEnter(GameObject go)
		{
			Singleton<RedPacketReplayControl>.Instance.Join(RedPacketReplayControl.JoinType.Normal, ushort.Parse(go.transform.parent.name));
		}

		/// <summary>
		/// Rounds the distance scrolled past panelX to a whole cell index and moves one cell back,
		/// clamped to panelX. With cellWidth 200, panelX 0 and the panel at x -400, the index is 2
		/// and the target x is -200.
		/// </summary>
		private void scrollLeft(GameObject go)
		{
			//当前滚动位置
			float x = -(getIndex(Math.Abs(svRooms.transform.localPosition.x) - Math.Abs(panelX)) - 1) * grids.cellWidth + panelX;
			//起始位置
			if (x > panelX) x = panelX;
			// SpringPanel animates the panel toward the target instead of jumping; y is kept.
			SpringPanel.Begin(panelRooms.gameObject, new Vector3(x, panelRooms.transform.localPosition.y, 0), 10);
		}

		/// <summary>
		/// Nearest whole cell for a distance, found by rounding its absolute value divided by
		/// cellWidth.
		/// </summary>
		private int getIndex(float x)
		{
			return (int)Math.Round(Math.Abs(x / grids.cellWidth));
		}

		/// <summary>
		/// Moves one cell forward, stopping at (room count − 3) cells past the origin. With 5
		/// rooms, cellWidth 200 and panelX 0, the limit is -400, so from -400 the computed -600 is
		/// clamped back to -400.
		/// </summary>
		private void scrollRight(GameObject go)
		{
			//滚到有边界坐标
			float rightEdge = (listRooms.Count - 3) * grids.cellWidth - panelX;
			//当前滚动位置
			float x = -(getIndex(Math.Abs(svRooms.transform.localPosition.x) - Math.Abs(panelX)) + 1) * grids.cellWidth + panelX;
			//以右边距为限底
			if (x < -rightEdge) x = -rightEdge;
			SpringPanel.Begin(panelRooms.gameObject,
				new Vector3(x, panelRooms.transform.localPosition.y, 0), 10);
		}
	}
}
