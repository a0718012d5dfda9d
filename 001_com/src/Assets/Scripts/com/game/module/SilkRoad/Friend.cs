/*
 * Fills one friend row from a relation record: init caches the row's name label and icon sprite
 * and must run before setInfo, which shows the row and sets the name and a job-based head icon.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
namespace Assets.Scripts.com.game.module.SilkRoad
{
	internal class Friend : MonoBehaviour
	{
		public void init()
		{
			this.labelName = NGUITools.FindInChild<UILabel>(base.gameObject, "name");
			this.spIcon = NGUITools.FindInChild<UISprite>(base.gameObject, "icon");
		}

		public void setInfo(PCustomDataType.PRelationInfo vo)
		{
			base.gameObject.SetActive(true);
			this.info = vo;
			this.labelName.text = this.info.name;
			this.spIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			this.spIcon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(this.info.job);
		}

		private UISprite spIcon;

		private UILabel labelName;

		/// <summary>
		/// Read back by the help view's toggle handler to get the chosen friend's role id.
		/// </summary>
		public PCustomDataType.PRelationInfo info;
	}
}
