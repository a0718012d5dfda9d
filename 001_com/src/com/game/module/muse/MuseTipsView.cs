/*
 * Shows a popup card for one fan or knight and offers management actions. MyOpenView fills the
 * name, level, VIP sprite, avatar and weekly reputation, then opens the view. HandleAfterOpenView
 * shows the remove and up buttons only when no other muse is being checked, museState is 3 and the
 * fan is not the player. The first knight gets no up button, non-knights get an invite action
 * instead of remove, and other knights get the up action; closing hides both buttons again.
 */
using UnityEngine;
using com.game.data;
using com.game.Public.UICommon;
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using com.game.module.main;
using Com.Game.Module.Manager;
using Com.Game.Module.Main;
using PCustomDataType;

namespace com.game.module.muse
{
	public class MuseTipsView : BaseView<MuseTipsView>
	{
		private Button btn_up;
		private Button btn_remove;
		private Button btn_mask;
		
		private UILabel lab_name;
		private UILabel lab_lvl;
		private UILabel lab_popular;

		private UISprite spr_icon;
		private UISprite spr_name;

		/// <summary>
		/// Fan currently shown; RemoveOnClick and UpOnClick act on its id.
		/// </summary>
		private PMuseFan fan;
		private bool isKnight;
		protected override void Init()
		{		
			btn_remove = this.FindInChild<Button>("remove");
			btn_remove.onClick = RemoveOnClick;
			btn_remove.SetActive(false);
			
			btn_up = this.FindInChild<Button>("up");
			btn_up.onClick = UpOnClick;
			
			btn_up.SetActive(false);
			
			lab_name = this.FindInChild<UILabel>("name");
			
			lab_lvl = this.FindInChild<UILabel>("lvl");

			lab_popular = this.FindInChild<UILabel>("tip");

			spr_icon = this.FindInChild<UISprite>("icon");

			spr_name = this.FindInChild<UISprite>("name/icon");

			btn_mask = this.FindInChild<Button>("mask");
			btn_mask.onClick = (GameObject o)=>{
				CloseView();
			};
		}

		public void MyOpenView(PMuseFan fan, bool isKnight = true)
		{
			this.isKnight = isKnight;

			// Callers passing false still get knight treatment if the fan's id appears in
			// knightList.
			if (!isKnight)
			{
				for (int i = 0; i < MuseMode.Instance.knightList.Count; ++i)
				{
					if (MuseMode.Instance.knightList[i].id == fan.id)
					{
						this.isKnight = true;
					}
				}
			}

			this.fan = fan;

			// Levels above 150 are split into quotient and remainder: 310 fills the format with 2
			// and 10.
			if (fan.lvl > 150)
			{
				lab_lvl.text = string.Format(LanguageManager.GetWord("MuseTipsView_100"), fan.lvl / 150, fan.lvl % 150);
			}
			else
			{
				lab_lvl.text = fan.lvl % 150 + LanguageManager.GetWord("MuseTipsView_200");
			}

			spr_name.spriteName = UIUtils.GetVipSpriteName(fan.vip);

			spr_icon.gameObject.AddMissingComponent<HeadSpriteIcon>().SetInfo(fan.id, fan.job, fan.customIcon, true);
			lab_name.text = fan.name;
			lab_popular.text = fan.weekRepu.ToString();

			OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			// Buttons stay hidden while another muse is being checked.
			if (MuseMode.Instance.checkMuseID != 0)
			{
				return;
			}

			if (MuseMode.Instance.museState == 3)
			{
				if (fan.id == MeVo.instance.Id)
				{
					return;
				}

				btn_remove.SetActive(true);
				btn_up.SetActive(true);

				if (MuseMode.Instance.knightList.Count > 0 && fan.id == MuseMode.Instance.knightList[0].id)
				{
					btn_up.SetActive(false);
				}
				else if (!isKnight)
				{
					btn_remove.SetActive(false);
					btn_up.FindInChild<UILabel>("label").text = LanguageManager.GetWord("MuseTipsView_300");
					// Replaces the handler on a reused view; the else branch below restores
					// UpOnClick for knights.
					btn_up.onClick = (GameObject o)=>{
						MuseMode.Instance.InviteKnight(fan.id);
					};
				}
				else
				{
					btn_up.FindInChild<UILabel>("label").text = LanguageManager.GetWord("MuseTipsView_400");
					btn_up.onClick = UpOnClick;
				}
			}
		}
		
		/// <summary>
		/// Sends removal, asks for fresh info on the player's own muse, then closes.
		/// </summary>
		private void RemoveOnClick (GameObject go)
		{
			MuseMode.Instance.RemoveKnight(fan.id);
			MuseMode.Instance.RefreshMuseInfo(MeVo.instance.Id);
			CloseView();
		}
		
		private void UpOnClick (GameObject go)
		{
			MuseMode.Instance.UpKnight(fan.id);
			MuseMode.Instance.RefreshMuseInfo(MeVo.instance.Id);
			CloseView();
		}

		protected override void HandleBeforeCloseView ()
		{
			// Resets both buttons so the next open starts hidden until HandleAfterOpenView
			// decides.
			btn_remove.SetActive(false);
			btn_up.SetActive(false);
		}
	}
}
