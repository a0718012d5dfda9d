/*
 * Shows the guild gift box count and a pooled list of guild members, leaving out any member whose
 * id is in GuildMode.GrantRoles. Member data comes from GuildMode.GetGuildMembers(1). When that
 * data is missing, the view requests it and opens a waiting view, and the list redraws when
 * UPDATE_GUILD_MEMBERS2 is raised. A "z" grid entry requests more members and is shown only while
 * the current page is below the page total. As in the other lists, rows are cloned from a hidden
 * template and reused, never destroyed.
 */
using System.Collections.Generic;
/// <summary>
/// 工会礼包
/// </summary>
namespace Com.Game.Module.Guild
{
	using Com.Game.Module.Waiting;
	using com.game.module.test;
	using PCustomDataType;
	using Proto;
	using UnityEngine;

	public class GuildGiftView : BaseView<GuildGiftView>
	{
		#region component
		private UILabel labNum;                 //礼包数量
		private Button btnClose;                //按钮（关闭）
		private UIGrid memberGrid;
		private UIScrollView memberScrollView;
		#endregion
		//member obj
		private List<GuildBoxItem> memberItemList;
		private GameObject memberItemObj;
		private GameObject memberAddMore;

		/// <summary>
		/// Set on each open so that only the first fill after opening resets the scroll view; later
		/// refreshes, such as loading more members, keep the scroll position.
		/// </summary>
		private bool resetScrollView;

		public GuildGiftView()
			: base()
		{

		}

		public override string url//面板路径
		{
			get
			{
				return "UI/Guild/GuildGiftBox.assetbundle";
			}
		}
		public override ViewLayer layerType//面板层级
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}
		public override int panelID//面板ID（方便管理）
		{
			get
			{
				return 130;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// 绑定组件
		/// </summary>
		protected override void Init()
		{
			labNum = FindInChild<UILabel>("num");
			btnClose = FindInChild<Button>("btn_close");
			btnClose.onClick = (go) => { CloseView(); };

			memberGrid = FindInChild<UIGrid>("memberlist/ScrolView/grid");
			memberScrollView = FindInChild<UIScrollView>("memberlist/ScrolView");
			memberItemList = new List<GuildBoxItem>();
			memberItemObj = memberGrid.transform.Find("item").gameObject;
			GuildBoxItem main = new GuildBoxItem();
			main.Init(memberItemObj);
			// The template is pooled as the first row, so a single member needs no clone.
			memberItemList.Add(main);
			memberItemObj.SetActive(false);
			memberAddMore = FindChild("memberlist/ScrolView/grid/z");
			memberAddMore.SetActive(false);
			memberAddMore.GetComponent<UIWidgetContainer>().onClick = MemberAddMoreOnClick;
		}
		/// <summary>
		/// 打开视图后操作
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			resetScrollView = true;
			UpdateBoxInfo();
		}
		public override void RegisterUpdateHandler()
		{
			Singleton<GuildMode>.Instance.dataUpdated += UpdateBoxHandle;
		}
		public override void CancelUpdateHandler()
		{
			Singleton<GuildMode>.Instance.dataUpdated -= UpdateBoxHandle;
		}
		private void UpdateBoxHandle(object sender, int type)
		{
			if (Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS2 == type)
			{
				UpdateBoxInfo();
			}
		}

		private void MemberAddMoreOnClick(GameObject go)
		{
			// Requests member data and opens the waiting view; the list redraws when
			// UPDATE_GUILD_MEMBERS2 is raised.
			Singleton<GuildMode>.Instance.GetMemberList(1);
			Singleton<WaitingView>.Instance.OpenView();
		}

		private void UpdateBoxInfo()
		{
			//礼包信息
			GuildWelfareMsg_31_45 msg = Singleton<GuildMode>.Instance.GiftInfo;
			//成员信息
			if (msg != null)
			{
				// The count line is updated only when gift info exists; otherwise the label keeps
				// its previous text.
				labNum.text = string.Format(LanguageManager.GetWord("GuildGiftView_100"), msg.boxCount, msg.boxCountMax);
			}
			GuildBoxRoleMsg_31_53 frinendAssistData = Singleton<GuildMode>.Instance.GetGuildMembers(1);
			if (frinendAssistData == null)
			{
				// Without member data, the same request as the more entry is sent and nothing else
				// is drawn.
				MemberAddMoreOnClick(null);
				return;
			}
			List<PGuildMember> guildMembers = new List<PGuildMember>();
			List<ulong> grantRoleIds = Singleton<GuildMode>.Instance.GrantRoles;
			for (int i = 0; i < frinendAssistData.list.Count; i++)
			{
				// For example, 5 members with 2 of them in GrantRoles leaves 3 rows.
				if (!grantRoleIds.Contains(frinendAssistData.list[i].id))
				{
					guildMembers.Add(frinendAssistData.list[i]);
				}
			}
			int num = guildMembers.Count;
			int prevNum = memberItemList.Count;
			// Clones only the shortfall; rows left over from a longer list are hidden below, never
			// destroyed.
			for (int i = 0; i < num - prevNum; i++)
			{
				GameObject temp = GameObject.Instantiate(memberItemObj) as GameObject;
				temp.gameObject.name = memberItemObj.gameObject.name;
				temp.transform.parent = memberItemObj.transform.parent.transform;
				temp.transform.localPosition = Vector3.zero;
				temp.transform.localRotation = Quaternion.identity;
				temp.transform.localScale = Vector3.one;
				GuildBoxItem item = new GuildBoxItem();
				item.Init(temp);
				memberItemList.Add(item);
			}
			for (int i = 0; i < memberItemList.Count; i++)
			{
				if (i < num)
				{
					// The row index is passed along with the member.
					memberItemList[i].SetMemberInfo(guildMembers[i], i);
				}
				else
				{
					memberItemList[i].guildMemberGameObejct.SetActive(false);

				}
			}
			//查看更多
			memberAddMore.SetActive(frinendAssistData.page < frinendAssistData.sum);
			// The grid is repositioned after the more entry is shown or hidden, so it stays laid
			// out with the rows.
			memberGrid.Reposition();
			if (resetScrollView)
			{
				memberScrollView.ResetPosition();
				resetScrollView = false;
			}
		}
	}
}
