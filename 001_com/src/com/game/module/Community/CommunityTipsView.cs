/*
 * Runs the community notice screen, which has a list of comment tips on moments and a list of
 * follows, each shown or hidden by its own toggle. Init turns the children already under each
 * container into pooled item wrappers and requests follow info from CommunityControl. UpdateTips
 * reads the tip and follow lists from CommunityMode. It reuses pooled items, clones the first item
 * when more are needed, and hides any items left over. TipsItem fills one moment row, and
 * FollowItem fills one follow row and opens that role's community page when clicked.
 */
using com.game;
using com.game.module.test;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;
using PCustomDataType;
using com.game.utils;
using com.game.module.main;
using com.game.vo;

namespace com.game.module.Community
{
	internal  class  CommunityTipsView   :   BaseView<CommunityTipsView>
	{
		List<TipsItem> items = new List<TipsItem>();

		List<FollowItem> followItems = new List<FollowItem>();

		UIVerticalLayout dynamicLayout;

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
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
			// The back button hides this view and reactivates the dynamics view.
			FindInChild<Button>("top_def/btn_back").onClick = (go) =>
			{
				gameObject.SetActive(false);
				Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(true);
			};
			dynamicLayout = FindInChild<UIVerticalLayout>("body/history");
			followGrid = FindInChild<UIGrid>("body/follow");
			FindInChild<UIToggle>("top_def/btn_follow").onStateChange = OnFollow;
			FindInChild<UIToggle>("top_def/btn_history").onStateChange = OnHistory;
			// UpdateTips clones items[0] and followItems[0] when the data outgrows the pool. Each
			// container therefore needs at least one starting child whenever its list can be
			// non-empty.
			foreach (Transform child in dynamicLayout.transform)
			{
				TipsItem item = new TipsItem(child.gameObject, dynamicLayout);
				items.Add(item);
			}
			foreach (Transform child in followGrid.transform)
			{
				FollowItem item = new FollowItem(child.gameObject);
				followItems.Add(item);
			}
			Singleton<CommunityControl>.Instance.GetFollowInfo(1);
		}

		private void OnFollow(bool state)
		{
			followGrid.gameObject.SetActive(state);
		}

		private void OnHistory(bool state)
		{
			dynamicLayout.gameObject.SetActive(state);
		}

		UIToggle btn_follow;

		UIToggle btn_history;

		UIGrid followGrid;

		public void UpdateTips()
		{
			// Reading the tips clears the reply-comment tip flag.
			Singleton<CommunityMode>.Instance.IsReplyCommentTips = false;
			List<PZoneMoment> tips = Singleton<CommunityMode>.Instance.zoneMomentCommentTips;
			// The loop runs to the longer of the data list and the pool. For example, with 3 tips
			// and 5 items, items 0–2 are filled and items 3–4 are hidden. With 6 tips, one new
			// item is cloned from items[0].
			for (int i = 0; i < tips.Count || i < items.Count; i++)
			{
				if (i < tips.Count)
				{
					TipsItem item = null;
					if (i < items.Count)
					{
						item = items[i];
					}
					else
					{
						item = new TipsItem(dynamicLayout.gameObject.AddChild(items[0].gameObject), dynamicLayout);
						items.Add(item);
					}
					item.gameObject.SetActive(true);
					item.SetData(tips[i]);
				}
				else
				{
					items[i].gameObject.SetActive(false);
				}
			}
			List<PZoneMomentFollow> follows = Singleton<CommunityMode>.Instance.followInfo;
			for (int i = 0; i < follows.Count || i < followItems.Count; i++)
			{
				if (i < follows.Count)
				{
					FollowItem item = null;
					if (i < followItems.Count)
					{
						item = followItems[i];
					}
					else
					{
						item = new FollowItem(followGrid.gameObject.AddChild(followItems[0].gameObject));
						followItems.Add(item);
					}
					item.gameObject.SetActive(true);
					item.SetData(follows[i]);
				}
				else
				{
					followItems[i].gameObject.SetActive(false);
				}
			}
			// Only the follow grid is repositioned here. Tip rows lay themselves out through their
			// own layouts, which forward to dynamicLayout.
			followGrid.Reposition();
		}
	}

	internal class TipsItem
	{
		public GameObject gameObject;

		UILabel labName;

		UILabel labAge;

		UILabel labSex;

		UILabel labDesc;

		UILabel labTime;

		UILabel labComment;

		UISprite spSex;

		HeadSpriteIcon headSprite;

		UIVerticalLayout layout;

		PZoneMoment zoneMomentTips;

		/// <summary>
		/// The row starts hidden until UpdateTips activates it. Its layout's onReposition calls the
		/// parent layout's Reposition, so a change in the row's height also updates the list.
		/// </summary>
		public TipsItem(GameObject obj, UIVerticalLayout dynamicLayout)
		{
			gameObject = obj;
			obj.SetActive(false);
			layout = obj.GetComponent<UIVerticalLayout>();
			layout.onReposition = dynamicLayout.Reposition;
			labName = obj.FindInChild<UILabel>("base/name");
			labAge = obj.FindInChild<UILabel>("base/age");
			labSex = obj.FindInChild<UILabel>("base/age/sex");
			spSex = obj.FindInChild<UISprite>("base/age/Sprite");
			labDesc = obj.FindInChild<UILabel>("base/desc");
			labTime = obj.FindInChild<UILabel>("base/time");
			headSprite = obj.FindChild("base/head").AddMissingComponent<HeadSpriteIcon>();
			obj.FindInChild<UIWidgetContainer>("base").onClick = OnZoneClick;
			labComment = obj.FindInChild<UILabel>("comment");
			labComment.text = null;
			
		}

		/// <summary>
		/// Hides the tips view, opens the reply view with this moment and the tips view, then
		/// reports the moment as read by its id.
		/// </summary>
		void OnZoneClick(GameObject go)
		{
			Singleton<CommunityTipsView>.Instance.gameObject.SetActive(false);
			Singleton<CommunityReplyView>.Instance.SetPZoneMoment(zoneMomentTips, Singleton<CommunityTipsView>.Instance);
			Singleton<CommunityControl>.Instance.MomentsRead(zoneMomentTips.id);
		}

		

		public void SetData(PZoneMoment zoneTips)
		{
			zoneMomentTips = zoneTips;
			// A roleId of 0 shows a fixed localized name and hides the age label.
			if (zoneTips.roleId == 0)
			{
				labName.text = LanguageManager.GetWord("CommunityTipsView_100");
			}
			else
			{
				labName.text = "[5b3818]" + Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(zoneMomentTips.name, (uint)zoneMomentTips.servId);
			}
			labAge.SetActive(zoneMomentTips.roleId != 0);
			CommunityView.SetBirthday(labAge, zoneMomentTips.birthday);
			labSex.text = zoneMomentTips.sex == 1 ? "♂" : "♀";
			spSex.spriteName = zoneMomentTips.sex == 1 ? "shequ_boydi" : "shequ_girldi";
			labDesc.text = zoneMomentTips.content;
			labTime.text = TimeUtil.GetTimeYyyymmddHhmmss(zoneMomentTips.time);
			headSprite.SetInfo(zoneMomentTips.roleId, zoneMomentTips.job, zoneMomentTips.customIcon, true, false);
			labComment.text = null;
			// A comment is listed only when it has at least two role names and the second one is
			// the player's id. The first listed line gets the color tag, later lines are separated
			// by newlines, and each line fills the localized template with both names in green and
			// the comment text.
			foreach (var comment in zoneTips.comments)
			{
				if (comment.roleName.Count > 1 && comment.roleName[1].id == MeVo.instance.Id)
				{
					if (string.IsNullOrEmpty(labComment.text))
					{
						labComment.text = "[5b3818]";
					}
					else
					{
						labComment.text += "\n";
					}
					labComment.text += string.Format(LanguageManager.GetWord("CommunityTipsView_200"), string.Format("[09C600]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(comment.roleName[0])), string.Format("[09C600]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(comment.roleName[1])), comment.content);
				}
			}
			// Re-lays out the row after the comment text changes, which through onReposition also
			// updates the parent list.
			layout.Reposition();
		}
	}

	internal class FollowItem
	{
		public GameObject gameObject;
		UILabel labName;
		UILabel labAge;
		UILabel labSex;
		GameObject desc;
		HeadSpriteIcon headSprite;
		UIWidgetContainer container;
		UISprite spSex;
		PZoneMomentFollow zoneFollow;

		public FollowItem(GameObject obj)
		{
			gameObject = obj;
			obj.SetActive(false);
			labName = obj.FindInChild<UILabel>("name");
			labAge = obj.FindInChild<UILabel>("age");
			labSex = obj.FindInChild<UILabel>("age/sex");
			spSex = obj.FindInChild<UISprite>("age/Sprite");
			headSprite = obj.FindChild("head").AddMissingComponent<HeadSpriteIcon>();
			desc = obj.FindChild("desc");
			container = obj.FindInChild<UIWidgetContainer>("home");
			container.onClick = OnHome;
		}

		/// <summary>
		/// Closes the community view and reopens it on the followed role's page.
		/// </summary>
		private void OnHome(GameObject go)
		{
			Singleton<CommunityView>.Instance.CloseView();
			Singleton <CommunityView>.Instance.OpenView(zoneFollow.roleId, false);
		}

		public void SetData(PZoneMomentFollow zoneFollow)
		{
			this.zoneFollow = zoneFollow;
			if (zoneFollow.roleId == 0)
			{
				labName.text = LanguageManager.GetWord("CommunityTipsView_100");
			}
			else
			{
				labName.text = "[5b3818]" + Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(zoneFollow.name, (uint)zoneFollow.servId);
			}
			headSprite.SetInfo(zoneFollow.roleId, zoneFollow.job, zoneFollow.customIcon, true, false);
			// The description object is shown only when isFollowMe equals 1.
			desc.SetActive(zoneFollow.isFollowMe == 1);
		}
	}
}
