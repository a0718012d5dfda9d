/*
 * Lists knight applications in a grid and lets each one be handled from its own row or all at
 * once. UpdateRank reuses grid children named by their index and clones the hidden template row
 * when the list is longer than the grid. It runs whenever MuseMode raises update code 2. Closing
 * the view refreshes the tips on MuseSuccessView and MuseView.
 */
using System;
using System.Collections.Generic;
using com.game.module.main;
using com.game.module.test;
using com.game.module.muse;
using com.game.vo;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace com.game.module.muse
{
	public class MuseApplyView : BaseView<MuseApplyView>
	{
		private Button btn_close, btn_onekey;
		private UIGrid grid;
		private GameObject item;

		protected override void Init()
		{
			btn_close = FindInChild<Button>("btn_close");
			btn_onekey = FindInChild<Button>("btn");
			btn_close.onClick = delegate(GameObject o)
			{
				CloseView();
			};
			btn_onekey.onClick = OnkeyOnClick;
			grid = FindInChild<UIGrid>("scrollView/grid");
			// The template is the grid child named "0", so UpdateRank finds it again and reuses it
			// as row 0.
			item = FindChild("scrollView/grid/0");
			item.SetActive(false);
		}

		public void UpdateRank(List<PCustomDataType.PMuseKnightApply> list)
		{
			// A null list leaves the grid untouched.
			if (list != null)
			{
				// The loop runs to the larger of the child count and the list length. With 5
				// children and 3 entries, rows 0 to 2 are filled and rows 3 and 4 are hidden; with
				// 2 children and 4 entries, rows 2 and 3 are cloned from the template.
				for (int i = 0; i < grid.transform.childCount || i < list.Count; i++)
				{
					GameObject go = grid.gameObject.FindChild(i.ToString());
					if (go == null)
					{
						go = grid.gameObject.AddChild(item);
					}
					if (i < list.Count)
					{
						go.name = i.ToString();
						go.SetActive(true);
						go.name = i.ToString();
						go.FindInChild<UILabel>("name").text = list[i].name;
						go.FindInChild<UILabel>("num").text = list[i].weekRepu.ToString();
						// The id is copied per row so each closure keeps its own row's id rather
						// than the shared loop variable.
						var tmpI = list[i].id;
						go.FindInChild<Button>("add").onClick = delegate(GameObject o)
						{
							// The add button passes 0 as the second argument and also refreshes
							// the player's muse info; the sub button passes 1 without that
							// refresh.
							MuseMode.Instance.KnightApplyDispose(tmpI, 0);
							MuseMode.Instance.RefreshMuseInfo(MeVo.instance.Id);
						};
						go.FindInChild<Button>("sub").onClick = delegate(GameObject o)
						{
							MuseMode.Instance.KnightApplyDispose(tmpI, 1);
						};
						// Even rows use the first background sprite and odd rows the second,
						// alternating down the list.
						if(i%2 == 0)
						{
							go.FindInChild<UISprite>("neikuang").spriteName = "liebiaodi1";
						}
						else
						{
							go.FindInChild<UISprite>("neikuang").spriteName = "liebiaodi2";
						}
					}
					else
					{
						go.SetActive(false);
					}
				}
				grid.Reposition();
			}
		}

		private void OnkeyOnClick(GameObject go)
		{
			// The one-key button passes 0 as both the id and the second argument.
			MuseMode.Instance.KnightApplyDispose(0, 0);
		}

		protected override void HandleBeforeCloseView()
		{
            MuseSuccessView.Instance.UpdateTips();
            MuseView.Instance.UpdateTips();
        }

		public override void RegisterUpdateHandler()
		{
			MuseMode.Instance.dataUpdated += UpdateHander;
		}

		public override void CancelUpdateHandler()
		{
			MuseMode.Instance.dataUpdated -= UpdateHander;
		}

		private void UpdateHander(object sender, int code)
		{
			if (code == 2)
			{
				UpdateRank(MuseMode.Instance.knightApplyList);
			}
		}
	}
}
