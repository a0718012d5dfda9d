/*
 * Edits the player's own team settings: a level range and a target map. On open it copies minLvl,
 * maxLvl and mapId from TeamMode's MyTeamInfo and builds a toggle list from GetTeampMapList. The
 * +/- buttons step the bounds through properties that clamp to 1..3000 and keep low ≤ high.
 * Picking a map stores selectMapID and may raise the low bound to that map's level. OK closes the
 * view and calls TeamControl.ChangeMap only when the chosen values differ from MyTeamInfo.
 */
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using UnityEngine;
using com.game.module.test;
using com.game.consts;

namespace com.game.module.Team
{
	class TeamSetView : BaseView<TeamSetView>
	{
		UITable mapListTable;
		GameObject mapListMode;
		Button btn_ld;
		Button btn_li;
		Button btn_hd;
		Button btn_hi;
		UILabel labLow;
		UILabel labHight;
		Button btn_ok;
		/// <summary>
		/// Row pool for the map list: index 0 is the scene template, and later rows are clones of
		/// it that stay alive and are reused on every refresh.
		/// </summary>
		List<GameObject> mapListObj = new List<GameObject>();
		ushort _lowValu = 0;
		ushort _hightValu = 0;
		
		/// <summary>
		/// Set to 0 instead of the map's id when the chosen map equals MapParser.Instance.MapId.
		/// </summary>
		uint selectMapID = 0;
		/// <summary>
		/// Last selected map row, kept so its toggle can be forced off once its row has been
		/// hidden.
		/// </summary>
		TeampMap curMap;
		
		
		public override string url
        {
            get
            {
                return "UI/team/TeamSetView.assetbundle";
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
			
			btn_ld = FindInChild<Button>("lvl_low/btn_decrease");
			btn_ld.onClick = OnLowDecrease;
			btn_li = FindInChild<Button> ("lvl_low/btn_increase");
			btn_li.onClick = OnLowIncrease;
			btn_hd = FindInChild<Button>("lvl_hight/btn_decrease");
			btn_hd.onClick = OnHightDecrease;
			btn_hi = FindInChild<Button> ("lvl_hight/btn_increase");
			btn_hi.onClick = OnHightIncrease;
			
			labLow = FindInChild<UILabel>("lvl_low/use_count/Label");
			labHight = FindInChild<UILabel>("lvl_hight/use_count/Label");
			btn_ok =  FindInChild<Button>("btn_ok");
			btn_ok.onClick = OnOk;
			
		}
		
		void OnOk(GameObject go)
		{
			CloseView();
			
			// No request is sent when level range and map all match the stored team info.
			if (LowValu != Singleton<TeamMode>.Instance.MyTeamInfo.minLvl || 
			    HightValu != Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl ||
			    selectMapID != Singleton<TeamMode>.Instance.MyTeamInfo.mapId)
			{
				Singleton<TeamControl>.Instance.ChangeMap(selectMapID, LowValu, HightValu);
			}
		}
		
		ushort LowValu
		{
			get
			{
				return _lowValu;
			}
			set
			{
				// Clamping maps a decrement from 1 (value 0) back to 1 and an increment from 3000
				// back to 3000. The high bound is pushed up before _lowValu changes, so the nested
				// HightValu setter compares against the old low and does not call back here: high
				// 10, low set to 15 gives high 15, then low 15.
				if (value > 3000) value = 3000;
				if (value < 1) value = 1;
				if (HightValu <  value) HightValu = value;
				_lowValu = value;
				labLow.text = _lowValu.ToString();
			}
		}
		ushort HightValu
		{
			get
			{
				return _hightValu;
			}
			set
			{
				if (value > 3000) value = 3000;
				if (value < 1) value = 1;
				// Lowering high below low drags low down with it: low 20, high 30, high set to 15
				// gives low 15, then high 15.
				if (value <  LowValu) LowValu = value;
				_hightValu = value;
				labHight.text = _hightValu.ToString();
			}
		}
		
		
		void OnHightIncrease(GameObject go)
		{
			HightValu++;
		}
		void OnHightDecrease(GameObject go)
		{
			HightValu--;
		}
		
		void OnLowIncrease(GameObject go)
		{
			LowValu++;
		}
		void OnLowDecrease(GameObject go)
		{
			LowValu--;
		}
		
		
		protected override void HandleAfterOpenView()
		{
			// Low is set first; on a first open _hightValu is still 0, so the low setter lifts
			// high to the same value before the next line sets the real maximum.
			LowValu = Singleton<TeamMode>.Instance.MyTeamInfo.minLvl;
			HightValu = Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl;
			selectMapID = Singleton<TeamMode>.Instance.MyTeamInfo.mapId;
			
			UpdateMapList(Singleton<TeamMode>.Instance.GetTeampMapList(), true);
		}
		void UpdateMapList(List<TeampMap> list, bool isInit)
		{
			// Runs to the longer of the data list and the row pool, so surplus rows from an
			// earlier, longer list are hidden.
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
					// Rows with a superMap show only while that parent entry is open.
					if (ts.superMap != null)
					{
						m.SetActive (ts.superMap.isOpen);
					}
					// A call with isInit false is a visibility pass only; sprites, names and
					// handlers are set once, on the initial build.
					if (!isInit) continue;
					
					// Entries with mapId 0 act as expandable headers: group 0 takes them out of
					// the radio group and their check sprite is hidden.
					if (ts.mapId == 0)
					{
						toggle.group = 0;
						NGUITools.SetActive(toggle.activeSprite, false);
					}
					
					UISprite unselect = m.GetComponent<UISprite>();
					UISprite select = NGUITools.FindInChild<UISprite>(m, "sp");
					
					if (ts.superMap == null)
					{
						unselect.spriteName = "diban05";
						select.spriteName = "diban04";
					}
					else
					{
						unselect.spriteName = "diban06";
						select.spriteName = "diban07";
					}
					
					UILabel labName = NGUITools.FindInChild<UILabel> (m, "name");
                    labName.text = ts.mapName;
					
					toggle.onStateChange = delegate(bool s)
					{
						if ( s )
						{
							// Turning a header on marks it open and reruns the visibility pass, so
							// its child rows appear; turning it off below collapses them.
							if (ts.mapId == 0){
								ts.isOpen = true;
								UpdateMapList(list,false);
							}
							else
							{
								labName.color = ColorConst.WHITE_COLOR;
								if (ts.mapId == MapParser.Instance.MapId)
								{
									selectMapID = 0;
								}
								else
								{
									selectMapID = ts.mapId;
								}

								// If the previous selection now sits in a collapsed group, its
								// toggle is cleared; optionCanBeNone briefly lets the radio group
								// have nothing selected.
								if (curMap != null && !curMap.obj.activeInHierarchy)
								{
									var last = curMap.obj.GetComponent<UIToggle>();
									last.optionCanBeNone = true;
									last.value = false;
									last.optionCanBeNone = false;
								}
								curMap = ts;
								// Compares with the stored team minimum, not the current LowValu,
								// when deciding to raise low to the map's level.
								if (Singleton<TeamMode>.Instance.MyTeamInfo.minLvl < ts.lvl)
								{
									LowValu = (ushort)ts.lvl;
								}
							}
							
						}
						else
						{
							labName.color = ColorConst.Color1_color;
							if (ts.mapId == 0 && ts.isOpen == true)
							{
								ts.isOpen = false;
								UpdateMapList(list,false);
							}
							
						}
					};
					
					// Child rows are drawn at 90% scale.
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
			
			// Rows changed visibility, so the table is laid out again; its onReposition resets the
			// scroll view.
			mapListTable.Reposition();
		}
	}
}
