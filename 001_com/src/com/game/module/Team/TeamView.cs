/*
 * Team browser: a toggle list of maps and, for the selected map, the teams the server reports.
 * Selecting a map stores selectMapID and calls TeamControl.GetTeamList; the reply arrives through
 * TeamMode's dataUpdatedWithParam with code 1 and fills the team rows. Buttons refresh the list,
 * create a team or start/cancel matching for the selected map. The match label follows
 * TeamDungeonModel's isMatch and is refreshed on code 4. OpenView sends players who already have
 * team info to TeamInfoView, and an initMapId given to it is selected and scrolled into view once
 * the list is built.
 */
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using UnityEngine;
using com.game.module.test;

using Assets.Scripts.com.game.consts;

namespace com.game.module.Team
{
	class TeamView : BaseView<TeamView>
	{
		UITable mapListTable;
		GameObject mapListMode;
		UIGrid teamListGrid;
		GameObject teamListMode;
		Button btn_flash;
		Button btn_create;
		Button btn_match;

		/// <summary>
		/// Pools of list rows; index 0 of each is the scene template and clones are reused across
		/// refreshes.
		/// </summary>
		List<GameObject> teamListObj = new List<GameObject>();
		List<GameObject> mapListObj = new List<GameObject>();
		
		/// <summary>
		/// 0 when the chosen map equals MapParser.Instance.MapId, otherwise the map's id; every
		/// button action uses it.
		/// </summary>
		uint selectMapID = 0;
		TeampMap curMap;
		/// <summary>
		/// Map to preselect after opening; reset to 0 once found so later refreshes do not select
		/// it again.
		/// </summary>
		uint initMapId = 0;
		
		public override string url
        {
            get
            {
                return "UI/team/TeamView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer; 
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
			FindInChild<Button>("btn_close").onClick = delegate(GameObject o) 
			{
				this.CloseView();
			};
			
			mapListTable = FindInChild<UITable>("maplist/grid");
			mapListTable.onReposition = FindInChild<UIScrollView>("maplist").ResetPosition;
			mapListMode = this.FindChild("maplist/grid/0");
			mapListMode.SetActive(false);
			mapListObj.Add(mapListMode);
			
			teamListGrid = FindInChild<UIGrid>("teamlist/grid");
			teamListGrid.onReposition = FindInChild<UIScrollView>("teamlist").ResetPosition;
			teamListMode = this.FindChild("teamlist/grid/0");
			teamListMode.SetActive(false);
			teamListObj.Add(teamListMode);
			
			btn_flash =  FindInChild<Button>("btn_flash");
			btn_flash.onClick = OnFlash;
			
			btn_create = FindInChild<Button>("btn_create");
			btn_create.onClick = OnCreate;
			
			btn_match =  FindInChild<Button>("btn_match");
			btn_match.onClick = OnMatch;
		}
		
		void OnMatch(GameObject go)
		{
			// One button both starts and cancels matching, depending on the model's current
			// isMatch.
			if (Singleton<TeamDungeon.TeamDungeonModel>.Instance.isMatch)
			{
				Singleton<Com.Game.Module.TeamCopy.TeamCopyMode>.Instance.CancelMatch();
			}
			else
			{
				Singleton<Com.Game.Module.TeamCopy.TeamCopyMode>.Instance.Match(1, selectMapID);
			}
		}
		void OnCreate(GameObject go)
		{
			// The flag is set before the create request goes out.
			Singleton<TeamInfoView>.Instance.isMyCreateTeam = true;
			Singleton<TeamControl>.Instance.CreateTeam(selectMapID);
		}
		void OnFlash(GameObject go)
		{
			Singleton<TeamControl>.Instance.GetTeamList(selectMapID);
		}

		protected override void HandleAfterOpenView()
		{
			UpdateMapList(Singleton<TeamMode>.Instance.GetTeampMapList(),true);
			// Setting the first row on fires its onStateChange, which for a map row records the
			// selection and requests its team list.
			mapListObj[0].GetComponent<UIToggle>().value = true;
			UpdateMatchState();
		}
		/// <summary>
		/// Each subscription here is removed in CancelUpdateHandler; both must stay paired.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<TeamMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
			Singleton<TeamDungeon.TeamDungeonModel>.Instance.dataUpdated += DataUpdated;
		}
		public override void CancelUpdateHandler()
		{
			Singleton<TeamMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
			Singleton<TeamDungeon.TeamDungeonModel>.Instance.dataUpdated -= DataUpdated;
		}

        public override void DataUpdated(object sender, int code)
		{
			// Only code 4 from the dungeon model affects this view.
			if (code == 4)
			{
				UpdateMatchState();
			}
		}
		public void UpdateMatchState()
		{
            btn_match.label.text = Singleton<TeamDungeon.TeamDungeonModel>.Instance.isMatch ? 
                LanguageManager.GetWord("TeamView_100") : LanguageManager.GetWord("TeamView_200");
		}
		
		void DataUpdatedWithParam(object sender, int code, object param)
		{
			// Code 1 carries the team list reply as its param.
			if (code == 1)
			{
				Proto.TeamViewListMsg_50_15 msg = (Proto.TeamViewListMsg_50_15)param;
				UpdateTeamList(msg.list);
			}

		}
		
		void UpdateMapList(List<TeampMap> list, bool isInit = true)
		{
			// Uses the same pooling, header and visibility rules as the map list in TeamSetView.
			for (int i = 0; i < list.Count || i < mapListObj.Count; i++)
			{
				if (i < list.Count)
				{
					TeampMap ts = list[i];
					
					GameObject m = null;
					if (i < mapListObj.Count)
					{
						m = mapListObj[i];
					}
					else
					{
						m = NGUITools.AddChild(mapListTable.gameObject, mapListMode);
						mapListObj.Add(m);
					}
					m.SetActive (true);
					ts.obj = m;
					UIToggle toggle = m.GetComponent<UIToggle>();
					if (ts.superMap != null)
					{
						m.SetActive (ts.superMap.isOpen);
					}
					if (!isInit) continue;
					
					if (ts.mapId == 0)
					{
						toggle.group = 0;
						NGUITools.SetActive(toggle.activeSprite, false);
						// Headers also lose UIToggledObjects, so their state changes no longer
						// switch the objects it controls.
						NGUITools.RemoveComponent<UIToggledObjects>(toggle.gameObject);
					}
					
					UISprite unselect = m.GetComponent<UISprite>();
					UISprite select = NGUITools.FindInChild<UISprite>(m, "sp");
					UILabel name = NGUITools.FindInChild<UILabel>(m, "name");
					UILabel selectName = NGUITools.FindInChild<UILabel>(m, "sp/selectname");
					selectName.text = ts.mapName;
					name.text = ts.mapName;
					if (ts.superMap != null)
					{
						unselect.spriteName = "diban04";
						select.spriteName = "diban05";
					}
					else
					{
						unselect.spriteName = "anniu7";
						select.spriteName = "anniu6";
					}
					
					
					toggle.onStateChange = delegate(bool s)
					{
						if ( s )
						{
							if (ts.mapId == 0){
								ts.isOpen = true;
								UpdateMapList(list,false);
							}
							else
							{
								if (ts.mapId == MapParser.Instance.MapId)
								{
									selectMapID = 0;
								}
								else
								{
									selectMapID = ts.mapId;
								}
								// Every selection sends a new team list request, including a
								// repeat selection of the same map.
								Singleton<TeamControl>.Instance.GetTeamList(selectMapID);
                                if (curMap != null && !curMap.obj.activeInHierarchy)
                                {
                                    var last = curMap.obj.GetComponent<UIToggle>();
		                            last.optionCanBeNone = true;
                                    last.value = false;
		                            last.optionCanBeNone = false;
                                }
                                curMap = ts;
								
								// The match button is shown only for maps whose is_match is set.
								btn_match.SetActive(ts.is_match);
							}
							
							
						}
						else
						{
							if (ts.mapId == 0 && ts.isOpen == true)
							{
								ts.isOpen = false;
								UpdateMapList(list,false);
							}
							
						}
					};
					if (ts.superMap != null)
					{
						m.SetActive (ts.superMap.isOpen);
						m.transform.localScale = new UnityEngine.Vector3(0.9f, 0.9f, 0.9f);
					}
				}
				else
				{
					mapListObj[i].SetActive(false);
				}
			}
			
			// The preselection runs through vp_Timer rather than inline. The parent header is
			// switched on first so the child row is visible before its own toggle is set: for
			// initMapId 5 under a header, header on, rows expand, row 5 on, list scrolls to it.
			if (initMapId > 0)
			{
				vp_Timer.In(0, () => {
					foreach (var ts in list)
					{
						if (ts.mapId == initMapId)
						{
							initMapId = 0;
							// open super view first
							if (ts.superMap != null)
							{
								var toggle1 = ts.superMap.obj.GetComponent<UIToggle>();
								toggle1.value = true;
							}
							var toggle = ts.obj.GetComponent<UIToggle>();
							toggle.value = true;
							
							OnCenter(ts.obj);
							break;
						}
					}
				});
			}
			
			mapListTable.Reposition();
		}
		
		void OnCenter(GameObject obj)
		{
			// Scrolling applies only inside a panel that clips its contents.
			UIPanel panel = NGUITools.FindInParents<UIPanel>(obj);
			if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
			{
				UIScrollView sv = panel.GetComponent<UIScrollView>();
				// Figure out the offset
				UnityEngine.Vector3 offset = -panel.cachedTransform.InverseTransformPoint(obj.transform.position);
				
				// A row whose offset.y is under 220 leaves the panel where it is.
				if (offset.y < 220f)
				{
					return;
				}
				
				UnityEngine.Vector3 co = panel.cachedTransform.localPosition;
				// Only the vertical position changes; x keeps the panel's current value.
				offset.x = co.x;
				SpringPanel.Begin(panel.cachedGameObject, offset, 100f);
			}
		}
		
		void UpdateTeamList(List<PTeamSnapshot> list)
		{
			for (int i = 0; i < list.Count || i < teamListObj.Count; i++)
			{
				if (i < list.Count)
				{
					PTeamSnapshot ts = list[i];
					
					GameObject o = null;
					if (i < teamListObj.Count)
					{
						o = teamListObj[i];
					}
					else
					{
						o = NGUITools.AddChild(teamListGrid.gameObject, teamListMode);
						teamListObj.Add(o);
					}

                    // Rows alternate backgrounds: even indices use liebiaodi1, odd ones
                    // liebiaodi2.
                    if ((i % 2) != 0)
                    {
                        o.GetComponent<UISprite>().spriteName = "liebiaodi2";
                    }
                    else
                    {
                        o.GetComponent<UISprite>().spriteName = "liebiaodi1";
                    }

					o.SetActive (true);
					NGUITools.FindInChild<UILabel> (o, "name").text = ts.name;
					NGUITools.FindInChild<UILabel> (o, "lvl").text = Singleton<RoleReborn.RoleRebornMode>.Instance.GetRebornAndLv((int)ts.lvl) + LanguageManager.GetWord("TeamView_300");
					NGUITools.FindInChild<UILabel> (o, "job").text = PlayerConst.getJobNameById ((PlayerConst.PlayerJobConst)ts.job);
					NGUITools.FindInChild<UILabel> (o, "num").text = ts.memberNum.ToString();
					// The two labels together read as current over maximum, e.g. "3" and "/5".
					NGUITools.FindInChild<UILabel> (o, "num/num").text = "/" + ts.memberSum;
					// Handlers are reassigned on every refresh, so a reused row always acts on the
					// team it currently shows.
					NGUITools.FindInChild<Button>(o, "btn_join").onClick = delegate(GameObject g) 
					{
						Singleton<TeamControl>.Instance.ApplyTeam(ts.id);
						Singleton<TeamMode>.Instance.isJoin = true;
					};
					o.GetComponent<UIWidgetContainer>().onClick = delegate(GameObject g) 
					{
						Singleton<TeamControl>.Instance.ViewTeamInfo(ts.id);
					};
				}
				else
				{
					teamListObj[i].SetActive(false);
				}
			}
			
			teamListGrid.Reposition();
		}
		

		/// <summary>
		/// Hides the base OpenView. Only a player with no MyTeamInfo sees this window; otherwise it
		/// is closed if open and TeamInfoView opens instead, and initMapId is ignored.
		/// </summary>
		public void OpenView(uint initMapId = 0)
		{
			if (Singleton<TeamMode>.Instance.MyTeamInfo == null)
			{
				this.initMapId = initMapId;
				base.OpenView();
			}
			else
			{
				if (IsOpened)
				{
					CloseView();
				}
				Singleton<TeamInfoView>.Instance.OpenView();
			}
		}
	}
}
