/*
 * Shows a guild ranking inside the top-list window. SetRank receives a rank message from
 * TopListView and fills a reusable list of rows on the right. It marks the player's own position
 * and shows the details and 3D model of the selected entry on the left. Rows are cloned from a
 * hidden template and named by their zero-padded index, and click handlers parse that name back
 * into an index into the stored RankMsg. Selection, the name link and the show button all read
 * RankMsg.info, so SetRank must have stored a non-null message before any of them fire.
 */
using com.game.consts;
using com.game.module.test;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.TopList
{
    class GuildRankView : BaseView<GuildRankView>
    {
	
		#region Construction

	    public GuildRankView()
	    {

	    }

	    public override ViewLayer layerType
	    {
	        get { return ViewLayer.NoneLayer; }
	    }

		protected override void Init()
		{

            // type starts at 0, so any other type in the first SetRank counts as a change and
            // selects the first row; init lets the first non-empty list reset the scroll once.
            init = false;
            type = 0;
            rankInfoList = new List<GameObject>();
            grid = this.FindInChild<UIGrid>(@"right/container/oncenter");
            scrollView = this.FindInChild<UIScrollView>(@"right/container");

            //load item
            itemMode = FindChild(@"right/container/oncenter/0");
            // The template row stays hidden; SetRankInfo clones it under the grid for each entry.
            itemMode.SetActive(false);

            addMore = FindChild(@"right/container/oncenter/z");
            // The load-more entry sits in the same grid as the rows; clicking it asks TopListView
            // for the next page.
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;

            self = FindChild(@"right/self");

            left = FindChild(@"left");
            // The details panel and selection highlight stay hidden until SetRank gets a non-empty
            // list.
            left.SetActive(false);

            selected = FindChild(@"right/select");
            selected.SetActive(false);

            rightObj = FindChild("right");
            name = this.FindInChild<UILabel>(@"left/name");
            guildName = this.FindInChild<UILabel>(@"left/guildName");
            sprVip = this.FindInChild<UISprite>(@"left/vip");
            timeLabel = this.FindInChild<UILabel>(@"right/Time");
            spin = this.FindInChild<SpinWithMouse>(@"left/modelbg");
            btnShow = this.FindInChild<Button>(@"left/btn_show");
            btnShow.onClick = ShowOnClick;
        }
        #endregion

        #region

	    private void AddMore(GameObject obj)
	    {
            Singleton<TopListView>.Instance.AddMore();
	    }

        private List<GameObject> rankInfoList;
        private GameObject self;
        private GameObject selected;
        private int selectedPos;
        private readonly int RankNum = 10;
        private GameObject left;
        private GameObject role;
        private SpinWithMouse spin;
        private GameObject rightObj;
        private GameObject itemMode;
        private GameObject addMore;
        private UIGrid grid;
        private UIScrollView scrollView;
        private PCustomDataType.PRank currentPRank;
        private UILabel name;
        private UILabel guildName;
        private UISprite sprVip;
        private UILabel timeLabel;

        private ushort type;
        private bool init;

		private Button btnShow;
		/// <summary>
		/// Opens the profile of the first role in the selected entry and closes the whole top-list
		/// window. selectedPos is set only by SetSelectedPos, so before any selection it is 0.
		/// </summary>
		void ShowOnClick(GameObject go)
		{
            var rank = RankMsg.info[selectedPos];
            Singleton<Com.Game.Module.Role.OtherInfoView>.Instance.OpenView(rank.role[0].userid);
            Singleton<TopListView>.Instance.CloseView();
		}

        /// <summary>
        /// Reuses rows built before and clones new ones only when the message holds more entries
        /// than exist, then repositions the grid so the new rows are laid out.
        /// </summary>
        private void SetRankInfo(ushort type, RankInfoMsg_20_1 msg)
        {
            List<PCustomDataType.PRank> ranks = msg.info;
            int total = ranks.Count;
            for (int i = 0; i < total; i++)
            {
                if (i >= rankInfoList.Count)
                {
                    rankInfoList.Add(NGUITools.AddChild(grid.gameObject, itemMode));
                    // The four-digit name, e.g. "0012" for index 12, is what OnRoleRankInfoClick
                    // and onNameClick parse back into an index into RankMsg.info.
                    rankInfoList[i].name = string.Format(@"{0:d4}", i);
                    rankInfoList[i].GetComponent<UIWidgetContainer>().onClick = OnRoleRankInfoClick;
                }
                setSingleRankInfo(rankInfoList[i], ranks[i], i);
            }
            grid.Reposition();
            setSelfRankInfo(msg);
            // The time label is filled only in TopListView's normal mode, and it takes the current
            // server timestamp rather than any value from the message.
            if(Singleton<TopListView>.Instance.isNormal)
            {
                timeLabel.text = string.Format(LanguageManager.GetWord("GuildRankView_100"), TimeUtil.GetTime(com.game.module.SystemData.ServerTime.Instance.Timestamp));
            }
            else
            {
                timeLabel.text = string.Empty;
            }
        }

        private void setSelfRankInfo(RankInfoMsg_20_1 msg)
        {
            // pos 0 means the player has no place in this list, and the text then depends on
            // whether the player belongs to a guild at all.
            if(msg.pos != 0)
            {
				NGUITools.FindInChild<UILabel>(self, "numvalue").text = msg.pos.ToString();
            }
            else
            {
                if(MeVo.instance.guildId >0)
                {
					NGUITools.FindInChild<UILabel>(self, "numvalue").text = LanguageManager.GetWord("TopListVIew.OutRank");
                }
                else
                {
					NGUITools.FindInChild<UILabel>(self, "numvalue").text = LanguageManager.GetWord("GuildRankView_200");//无榜位
                }
            }
        }
		
        private void setSingleRankInfo(GameObject obj, PCustomDataType.PRank rank, int index)
        {
            UILabel label = NGUITools.FindInChild<UILabel>(obj, "name");
            // The name is wrapped in NGUI underline markup and its collider is resized to the
            // text, so the name works as a link to the player's profile.
            label.text = "[u]" + rank.role[0].name + "[-]";
            label.ResizeCollider();
            label.GetComponent<UIWidgetContainer>().onClick = onNameClick;


            UILabel gbtn = NGUITools.FindInChild<UILabel>(obj, "guildName");
            gbtn.text = rank.guildName;

            UILabel zhanli = NGUITools.FindInChild<UILabel>(obj, "zhanli");
            // For type 4 the value label is not written and keeps whatever text the row had
            // before.
            if (type != 4)
            {
                zhanli.text = StringUtils.formatFight(rank.data[0]);
            }
            UILabel num = NGUITools.FindInChild<UILabel>(obj, "num");

            UISprite bgImg = NGUITools.FindInChild<UISprite>(obj, "background");
            UISprite bg = NGUITools.FindInChild<UISprite>(obj, "bg");
            switch (index)
            {
                // The first three rows show a place sprite instead of a number, e.g. index 0 uses
                // GetRankSpriteName(1). The sprite is set only when the image is inactive and has
                // no children.
                case 0:
                case 1:
                case 2:
                    if (!bgImg.gameObject.activeSelf && bgImg.gameObject.gameObject.transform.childCount == 0)
                    {
                        bgImg.spriteName = UIUtils.GetRankSpriteName((byte)(index + 1));
                        NGUITools.SetActive(bgImg, true);
                    }

                    NGUITools.SetActive(num, false);
                    break;
                default:
                    // Later rows show their one-based place, e.g. index 3 shows 4.
                    num.text = (index + 1).ToString();

                    NGUITools.SetActive(num, true);
                    NGUITools.SetActive(bgImg, false);
                    break;
            }

            obj.SetActive(true);

            // The player's own row gets the highlight colour and background; other rows alternate
            // two backgrounds by even and odd index.
            if (rank.role[0].userid == MeVo.instance.Id)
            {

                label.color = ColorConst.Color1_color;
                gbtn.color = ColorConst.Color1_color;
                num.color = ColorConst.Color1_color;
                zhanli.color = ColorConst.Color1_color;

                bg.spriteName = @"liebiaodi3";
            }
            else
            {
                label.color = ColorConst.Color4_color;
                gbtn.color = ColorConst.Color4_color;
                num.color = ColorConst.Color4_color;
                zhanli.color = ColorConst.Color4_color;
                bg.spriteName = index%2==0 ? @"liebiaodi1" : @"liebiaodi2";
            }
        }

        private void onNameClick(GameObject go)
        {
			// Relies on the name label's parent being the row itself, whose name holds the index
			// set in SetRankInfo.
			int index = int.Parse(go.transform.parent.name);

            var rank = RankMsg.info[index];
            Singleton<Com.Game.Module.Role.OtherInfoView>.Instance.OpenView(rank.role[0].userid);
            Singleton<TopListView>.Instance.CloseView();
        }

        /// <summary>
        /// Called when the rank type changes, so rows left from the previous list are hidden and
        /// the scroll starts at the top.
        /// </summary>
        private void disableAllRankInfo()
        {
            scrollView.ResetPosition();
            foreach (GameObject go in rankInfoList)
            {
                go.SetActive(false);
            }
        }

        private void SetSelectedPos(int pos)
        {
            // Reparenting the highlight under the row and zeroing its local position makes it sit
            // on and follow that row.
            selected.transform.parent = rankInfoList[pos].transform;
            selected.transform.localPosition = Vector3.zero;
            selected.SetActive(true);

            selectedPos = pos;
            SetSelectedRoleInfo(pos);
        }

        private void SetSelectedRoleInfo(int pos)
        {
            var rank = RankMsg.info[pos];
            // The model and labels are rebuilt only when a different entry is selected; selecting
            // the same entry again leaves the loaded model in place.
            if (currentPRank != rank)
            {

				var RoleModel = new Com.Game.Module.Role.RoleDisplay();
				// The model loads asynchronously, and LoadRoleImage receives it once it is ready.
				RoleModel.CreateRole(rank.role[0].job, rank.role[0].weapon, rank.role[0].weaponStar, rank.role[0].fashion, 0, rank.role[0].wing, 0, obj => LoadRoleImage(RoleModel, obj));

				var lvl = Singleton<com.game.module.RoleReborn.RoleRebornMode>.Instance.GetRebornAndLv((int)rank.role[0].lvl);
				name.text = lvl + "  " + rank.role[0].name;
				guildName.text = rank.guildName + LanguageManager.GetWord("GuildRankView_300");
                sprVip.spriteName = UIUtils.GetVipSpriteName(rank.role[0].vip);
                // The VIP sprite is hidden in TW_CHECK mode and for entries with vip 0.
                NGUITools.SetActive(sprVip, GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK && rank.role[0].vip > 0);
            }
            currentPRank = rank;
        }

        private void LoadRoleImage(Com.Game.Module.Role.RoleDisplay RoleModel,GameObject obj)
        {
            // Any earlier model is destroyed first, so only one sits in the container even when
            // several loads finish one after another.
            if (role != null)
            {
                UnityEngine.Object.Destroy(role);
                role = null;
            }

			// If the view was closed while the model loaded, the display is disposed and nothing
			// is attached.
			if (!IsOpened) {
				RoleModel.Dispose();
				return;
			}

            role = obj;
            role.transform.parent = FindChild(@"left/modelbg/modelContianer").transform;
            role.transform.localPosition = Vector3.zero;
            //180
            role.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            role.transform.localScale *= 1f;

            // Dragging the spinner turns the model's first child.
            spin.target = role.transform.GetChild(0);
            // The model's collider is disabled and the model is put into the win action state.
            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(ActionState.WIN, 1, true);
        }

        private void OnRoleRankInfoClick(GameObject obj)
        {
            int index = int.Parse(obj.name);
            SetSelectedPos(index);
        }

	    #endregion

        RankInfoMsg_20_1 RankMsg;

        bool isNew;//当前查看的排行榜被关闭后重新打开，需要重新选取第一名

        public void SetRank(ushort type, RankInfoMsg_20_1 msg)
        {
            // A new rank type clears the rows and forces the first entry to be selected again.
            if (this.type != type)
            {
                isNew = true;
                disableAllRankInfo();
            }

            RankMsg = msg;
            this.type = type;

            // A null message means there is no data yet: the load-more entry is hidden, a request
            // goes out through TopListView and the waiting view opens.
            if (RankMsg == null)
            {
                addMore.SetActive(false);
                Singleton<TopListView>.Instance.AddMore();
                Singleton<WaitingView>.Instance.OpenView();
            }
            else
            {
                // e.g. page 2 of pageSum 5 keeps the load-more entry visible, and on page 5 it is
                // hidden.
                addMore.SetActive(RankMsg.page < RankMsg.pageSum);

                spin.gameObject.SetActive(true);
                left.SetActive(true);
                rightObj.SetActive(true);
                Singleton<TopListView>.Instance.noneObj.SetActive(false);

                SetRankInfo(type, RankMsg);

                if (RankMsg.info.Count > 0)
                {
                    if (isNew)
                    {
                        SetSelectedPos(0);
                        isNew = false;
                    }

                    // The scroll reset happens only for the first non-empty list after Init.
                    if (!init)
                    {
                        init = true;
                        scrollView.ResetPosition();
                    }
                }
                else//列表为空时，隐藏信息
                {
                    spin.gameObject.SetActive(false);
                    left.SetActive(false);
                    rightObj.SetActive(false);
                    selected.SetActive(false);

                    Singleton<TopListView>.Instance.noneObj.SetActive(true);
                }
            }
            // In TW_CHECK mode the VIP sprite is hidden again after everything else has run.
            if(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                NGUITools.SetActive(sprVip,false);
            }
        }
    }
}
