/*
 * Drives a panel showing a muse's profile: avatar, heat level with a progress bar, weekly and
 * total popularity, four gift slots and a grid of knights. Init binds child objects and hands four
 * sub-views their game objects. After each open, the panel fills gifts, info, buttons and tip
 * markers from MuseMode and GoodsMode. Layout and click targets depend on MuseMode state: a
 * nonzero checkMuseID means another muse is being viewed, and museState 3 enables the player's
 * own-muse controls. Later changes arrive through dataUpdated events, which UpdateHander routes by
 * code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.data;
using com.game.Public.UICommon;
using com.game.Public.Rules;
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using com.game.module.main;
using com.game.module.Community;
using Com.Game.Module.Manager;
using Com.Game.Module.Main;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Role.Goods;
using PCustomDataType;

namespace com.game.module.muse
{
	public class MuseSuccessView : BaseView<MuseSuccessView>
	{
		/// <summary>
		/// Item ids for the four gift slots. Index i feeds the child named i under the gift grid,
		/// so the length must match the loop bound of 4 in UpdateGiftInfo.
		/// </summary>
		private UInt32 []giftID = new UInt32[] { 100092, 100093, 100094, 100095 };

		private UIGrid grid_knight;
		
		private Button btn_apply;
		private Button btn_rule;
		private Button btn_privilege;
		private Button btn_log;
		private Button btn_give;
		private Button btn_return;
		private Button btn_invite;
		
		private UILabel lab_lvl;
		private UILabel lab_value;
		private UILabel lab_name;
		private UILabel lab_popularNum;
		private UILabel lab_popularSum;
		private UISlider sli_zhi;

		private HeadSpriteIcon photo;
		private GameObject go_giftGrid;

		private GameObject log_tips;
		private GameObject apply_tips;

		public override int panelID
		{
			get
			{
				// Also passed to RulesView in RuleOnClick to pick which rules window to show.
				return 307;
			}
		}
		
		protected override void Init()
		{
			// Each sub-view is bound to a child of this panel's hierarchy, which the OpenView
			// calls from this panel's buttons rely on.
			Singleton<MuseApplyView>.Instance.gameObject = FindChild ("knightApply");
			Singleton<MuseTipsView>.Instance.gameObject = FindChild ("tips");
			Singleton<MusePrivilegeView>.Instance.gameObject = FindChild ("privilegeView");
			Singleton<MuseGiftLogView>.Instance.gameObject = FindChild("Rank");

			btn_return = this.FindInChild<Button> ("right/return");
			// Hidden until UpdateButton finds a checked muse.
			btn_return.SetActive (false);
			btn_return.onClick = ReturnOnClick;
			
			btn_apply = this.FindInChild<Button> ("left/apply");
			btn_apply.onClick = ApplyOnClick;
			
			btn_rule = this.FindInChild<Button> ("left/rule");
			btn_rule.onClick = RuleOnClick;
			
			btn_privilege = this.FindInChild<Button> ("left/privilege");
			btn_privilege.onClick = PrivilegeOnClick;
			
			btn_log = this.FindInChild<Button> ("right/log");
			btn_log.onClick = RankOnClick;
			
			btn_give = this.FindInChild<Button>("right/give");
			
			lab_lvl = this.FindInChild<UILabel>("left/lvl");
			
			lab_value = this.FindInChild<UILabel>("left/zhi/value");
			
			lab_name = this.FindInChild<UILabel>("left/name");
			
			lab_popularNum = this.FindInChild<UILabel>("left/num");
			
			lab_popularSum = this.FindInChild<UILabel>("left/sum");
			
			sli_zhi = this.FindInChild<UISlider>("left/zhi");

			grid_knight = this.FindInChild<UIGrid>("right/grid");
			
			photo = FindChild("left/photo/photo").AddMissingComponent<HeadSpriteIcon>();

			go_giftGrid = FindChild("right/giftGrid");

			btn_invite = this.FindInChild<Button>("left/invite");
			btn_invite.onClick = (GameObject o)=>{
				Singleton<MuseMode>.Instance.WorldInvite();
			};

			log_tips = FindChild("right/log/tips");
			apply_tips = FindChild("left/apply/tips");
		}
		
		/// <summary>
		/// Leaves the checked-muse view by clearing checkMuseID. It then reloads the bound muse if
		/// there is one, or the player's own record when museState is 3; otherwise it closes this
		/// panel and opens MuseStartView.
		/// </summary>
		private void ReturnOnClick (GameObject go)
		{
			MuseMode.Instance.checkMuseID = 0;
			if (MuseMode.Instance.museID != 0)
			{
				MuseMode.Instance.RefreshMuseInfo (MuseMode.Instance.museID);
			}
			else if (MuseMode.Instance.museState == 3)
			{
				MuseMode.Instance.RefreshMuseInfo(MeVo.instance.Id);
			}
			else
			{
				CloseView();
				Singleton<MuseStartView>.Instance.OpenView();
			}
		}

		public void UpdateTips()
		{
			log_tips.SetActive(MuseMode.Instance.CheckGiftLogTips());

			apply_tips.SetActive(MuseMode.Instance.CheckApplyTips());
		}

		/// <summary>
		/// Each slot reuses or adds an ItemContainer on the child named by its index and shows the
		/// gift item. Count and click come from GoodsMode.CountDic: with a count above zero, for
		/// example 3, the slot shows 3 and opens MuseGivingView for that id; a missing or zero
		/// entry shows 0 and opens the where-to-get guide.
		/// </summary>
		public void UpdateGiftInfo()
		{
			for (int i = 0; i < 4; ++i) 
			{
				ItemContainer container = NGUITools.FindChild(go_giftGrid.gameObject, i.ToString ()).AddMissingComponent<ItemContainer> ();

				container.initContainer ();
				
				container.setGoods (giftID [i], 0, true);
				container.updateGoodsSprite(true);
				
				// Copied into a local so each lambda captures its own id rather than the shared
				// loop variable.
				UInt32 id = giftID[i];
				
				if (GoodsMode.Instance.CountDic.ContainsKey(giftID [i]) && GoodsMode.Instance.CountDic[giftID[i]] > 0)
				{
					container.setItemCount ((UInt32)GoodsMode.Instance.CountDic[giftID [i]]);
					container.onClick = (GameObject o)=> {
						MuseGivingView.Instance.MyOpenView(id);
					};
				}
				else
				{
					container.setItemCount (0);
					container.onClick = (GameObject o)=> {
						GoodsGuideToGetView.Instance.OpenTheView(id);
					};
				}

			}
		}
		
		/// <summary>
		/// Walks as many slots as the larger of the knight list and the grid's child count, looking
		/// up children by index name. For example, 2 knights and 5 children fill slots 0 and 1 with
		/// knights and render slots 2 to 4 as empty or locked.
		/// </summary>
		public void UpdateRank()
		{
			List<PMuseFan> list = Singleton<MuseMode>.Instance.knightList;

			for (int i = 0; i < list.Count || i < grid_knight.transform.childCount; ++i)
			{
				GameObject go = NGUITools.FindChild(grid_knight.gameObject, i.ToString());

				NGUITools.FindInChild<UISprite>(go, "icon").atlas = AtlasManager.Instance.GetAtlas("CommonIcon");

				UILabel lab_name = NGUITools.FindInChild<UILabel>(go, "player");
				UILabel lab_num = NGUITools.FindInChild<UILabel>(go, "num");

				GameObject go_lock = NGUITools.FindChild(go, "lock");

				GameObject go_player = NGUITools.FindChild(go, "name");

				lab_name.text = string.Empty;
				GameObject go_icon = NGUITools.FindChild(go, "photo");


				// Empty slot: the click is replaced by a no-op so an earlier knight's handler does
				// not stay attached.
				if (i >= list.Count)
				{
					go.GetComponent<Button>().onClick =  (GameObject o)=>{};
					go_icon.SetActive(false);
					go_player.SetActive(false);
					NGUITools.SetActive(lab_num, false);
					NGUITools.FindChild(lab_name.gameObject, "bg").SetActive(true);
					
					// Slot i matches the SysMuse row whose nub is i+1. Slot 0 is never shown
					// locked; other slots lock while hotLvl is below that row's lvl, and that
					// level is formatted into the text.
					SysMuse muse = Singleton<MuseMode>.Instance.SysMuseList.Find(o => o.nub == i + 1);

					if (i > 0 && Singleton<MuseMode>.Instance.hotLvl < muse.lvl)
					{
						lab_name.text = string.Format(LanguageManager.GetWord("MuseSuccessView_200"), muse.lvl);
						go_lock.SetActive(true);
					}
					else
					{
						lab_name.text = LanguageManager.GetWord("MuseSuccessView_100");
						go_lock.SetActive(false);
					}
				}
				else
				{
					go_lock.SetActive(false);
					go_player.SetActive(true);
					NGUITools.SetActive(lab_num, true);

					NGUITools.FindChild(go, "photo").SetActive(true);
					
					HeadSpriteIcon head = go_icon.AddMissingComponent<HeadSpriteIcon>();

					head.SetInfo(list[i].id, list[i].job, list[i].customIcon, true);

					lab_name.text = list[i].name;
					lab_num.text = list[i].repu.ToString();
					
					NGUITools.FindChild(lab_name.gameObject, "bg").SetActive(true);
					
					// Per-iteration copy so each button's lambda opens its own fan.
					PMuseFan museFan = list[i];

					go.GetComponent<Button>().onClick =  (GameObject o)=>{

						MuseTipsView.Instance.MyOpenView(museFan);
					};
				}
			}
		}

		/// <summary>
		/// Clears the checked muse on close, so the next open starts from the player's own state.
		/// </summary>
		protected override void HandleBeforeCloseView ()
		{
			MuseMode.Instance.checkMuseID = 0;
		}
		
		protected override void HandleAfterOpenView ()
		{
			UpdateGiftInfo ();
			UpdateInfo();
			UpdateButton();
			UpdateTips ();
		}

		/// <summary>
		/// Restarts the 0.5 second SetCanChange timer on MuseView, cancelling pending ones first so
		/// refreshes do not stack. It then picks one of three layouts. With a checked muse, apply
		/// opens that muse's community page and return is shown. Without one and with museState
		/// other than 3, apply opens the bound muse's community page and log is shown. With
		/// museState 3, apply opens the apply list and log and invite are shown.
		/// </summary>
		private void UpdateButton()
		{
			vp_Timer.CancelAll("SetCanChange");
			vp_Timer.In(.5f, MuseView.Instance.SetCanChange);
			if (MuseMode.Instance.checkMuseID != 0)
			{
				btn_apply.FindInChild<UILabel>("name").text = LanguageManager.GetWord("MuseSuccessView_300");
				btn_apply.onClick = (GameObject o)=>{
					Singleton<CommunityView>.Instance.OpenView(MuseMode.Instance.checkMuseID);
				};
				
				btn_return.SetActive(true);
				btn_log.SetActive(false);
				btn_invite.SetActive(false);
			}
			else if (MuseMode.Instance.museState != 3)
			{
				btn_apply.FindInChild<UILabel>("name").text = LanguageManager.GetWord("MuseSuccessView_300");
				btn_apply.onClick = (GameObject o)=>{
					Singleton<CommunityView>.Instance.OpenView(MuseMode.Instance.museID);
				};
				
				btn_return.SetActive(false);
				btn_log.SetActive(true);
				btn_invite.SetActive(false);
			}
			else
			{
				btn_apply.FindInChild<UILabel>("name").text = LanguageManager.GetWord("MuseSuccessView_400");
				btn_apply.onClick = ApplyOnClick;
				
				btn_return.SetActive(false);				
				btn_log.SetActive(true);
				btn_invite.SetActive(true);
			}
		}

		/// <summary>
		/// Uses the same priority as UpdateButton: the checked muse first, then the player when no
		/// muse is bound, else the bound muse.
		/// </summary>
		private void UpdateAvatar()
		{
			if (MuseMode.Instance.checkMuseID != 0)
			{
				photo.SetInfo(MuseMode.Instance.checkMuseID, MuseMode.Instance.checkMuse.job, MuseMode.Instance.checkMuse.customIcon, true);
			}
			else if (MuseMode.Instance.museID == 0)
			{
				photo.SetInfo(MeVo.instance.Id, MeVo.instance.job, MeVo.instance.custom_icon, true);
			}
			else
			{				
				photo.SetInfo(MuseMode.Instance.museID, MuseMode.Instance.museJob, MuseMode.Instance.customIcon, true);
			}
		}

		/// <summary>
		/// Also calls UpdateButton, so the code-3 event path refreshes buttons and avatar along
		/// with the labels.
		/// </summary>
		public void UpdateInfo()
		{
			UpdateButton();
			UpdateAvatar();
			lab_lvl.text = LanguageManager.GetWord("MuseSuccessView_500") + MuseMode.Instance.hotLvl.ToString();
			lab_value.text = MuseMode.Instance.hot + "/" + BaseDataMgr.instance.GetDataById<SysMuse>((uint)MuseMode.Instance.hotLvl).goods;
			// Float division for the bar: hot 30 against a level requirement of 120 gives 0.25.
			sli_zhi.value = (float)MuseMode.Instance.hot / (float)BaseDataMgr.instance.GetDataById<SysMuse>((uint)MuseMode.Instance.hotLvl).goods;
			lab_name.text = MuseMode.Instance.museName.ToString();
			lab_popularNum.text = MuseMode.Instance.hotWeek.ToString();
			lab_popularSum.text = MuseMode.Instance.hotSum.ToString();
			// At hotLvl 10 the bar is forced full and the text replaced, overriding the values set
			// above.
			if (MuseMode.Instance.hotLvl == 10)
			{
				sli_zhi.value = 1;
				lab_value.text = "MAX";
			}
		}
		
		/// <summary>
		/// Opens the apply view and requests a fresh knight list to fill it.
		/// </summary>
		private void ApplyOnClick (GameObject go)
		{
			MuseApplyView.Instance.OpenView();			
			MuseMode.Instance.RefreshKnightList();
		}
		
		private void RuleOnClick (GameObject go)
		{
			RulesView.instance.ShowWindow (panelID);
		}
		
		private void PrivilegeOnClick (GameObject go)
		{
			MusePrivilegeView.Instance.OpenView();
		}
		
		/// <summary>
		/// Opens the gift log and requests fans with argument 1, for the bound muse or, when none
		/// is bound, for the player after UpdateReturnGift.
		/// </summary>
		private void RankOnClick (GameObject go)
		{
			MuseGiftLogView.Instance.OpenView();
			if (MuseMode.Instance.museID != 0)
			{
				MuseMode.Instance.RefreshFansList(MuseMode.Instance.museID, 1);
			}
			else
			{
				MuseMode.Instance.UpdateReturnGift();
				MuseMode.Instance.RefreshFansList(MeVo.instance.Id, 1);
			}
		}

		/// <summary>
		/// Paired with CancelUpdateHandler, which removes exactly these two subscriptions.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			MuseMode.Instance.dataUpdated += UpdateHander;
			GoodsMode.Instance.dataUpdated += UpdateHander;
		}

		public override void CancelUpdateHandler()
		{
			MuseMode.Instance.dataUpdated -= UpdateHander;
			GoodsMode.Instance.dataUpdated -= UpdateHander;
		}


		/// <summary>
		/// MuseMode code 1 refreshes gifts, code 3 refreshes rank and info, and code 4 refreshes
		/// tips here and on MuseView. GoodsMode's UPDATE_GOODS refreshes gifts, and any other
		/// sender or code is ignored.
		/// </summary>
		private void UpdateHander(System.Object sender, int code)
		{
			if (sender == MuseMode.Instance)
			{
				if (code == 1)
				{
					UpdateGiftInfo();
				}
				else if (code == 3)
				{
					UpdateRank();
					UpdateInfo();
				}
				else if (code == 4)
				{
					UpdateTips();
					MuseView.Instance.UpdateTips();
				}
			}

			if (sender == GoodsMode.Instance && code == GoodsMode.Instance.UPDATE_GOODS)
			{
				UpdateGiftInfo();
			}
		}
	}
}
