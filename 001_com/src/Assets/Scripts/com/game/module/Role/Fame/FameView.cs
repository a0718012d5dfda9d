/*
 * Shows the fame screen: a scrolling row of title cards built from the fame table, the current and
 * next title icons with their stars, and a bar of points toward the next title. On open it loads
 * the table, clones the cards only if none exist yet, and then refreshes the bar and the title
 * layout. While open it listens to the model's dataUpdated event. Code 1 refreshes only the bar,
 * and code 2 redoes the title layout first and then the bar. Clear destroys the cloned cards so
 * the next open builds them again.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using System;
using Com.Game.Module.Manager;
using com.game.data;
using com.game;
using Com.Game.Module.Waiting;
using com.game.manager;
using com.game.vo;
using com.game.Public.Rules;
using com.game.Public;
using Assets.Scripts.com.game.consts;
using XLua;
using com.game.module.effect;

namespace Assets.Scripts.com.game.module.Role.Fame
{
	public class FameView:BaseView<FameView>
	{
		/// <summary>
		/// Keyed by fame title id. It is read with the current title id for the current icon and
		/// with id + 1 for the next title.
		/// </summary>
		Dictionary<uint , object> dictFameVo;

		private UILabel exp_planTxt;
		private UILabel curTitleTxt;
		private UISprite curTitleIcon;
		private UISprite nextTitleIcon;
		

		private Button btn_up;
		private Button btn_left;
		private Button btn_right;
		private UISlider exp_slider;

		private UIScrollView scrollView;
		private UIGrid grid;

		private GameObject fameItem;
		private UIArrowScrollMove ScrollArrow;
		private ItemAsynCreater itemCreat;
		List<GameObject> itemList;

		/// <summary>
		/// Every cloned card, in dictionary enumeration order. itemList holds only the visible
		/// subset that is handed to itemCreat.
		/// </summary>
		List<GameObject> itemAllList=new List<GameObject>();
		private bool isCloneItem;

        Color gray = new Color(0x46 / 255f, 0x46 / 255f, 0x46 / 255f, 1f);
        Color white = new Color(1f, 1f, 1f, 1f);
		#region 继承父类
		public override string url
		{
			get
			{
				return "UI/Role/FameView.assetbundle";
			}
		}
		public override int panelID
		{
			get
			{
				return 180;
			}
		}
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		protected override void Init()
		{
			itemList = new List<GameObject>();
			FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
			{
				CloseView();
			};
			FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject o)
			{
				RulesView.instance.ShowWindow(180, null);
			};
			
			nextTitleIcon = FindInChild<UISprite>("top/nextTitleIcon");
			curTitleTxt = FindInChild<UILabel>("top/tetleTxt");
			curTitleIcon = FindInChild<UISprite>("top/titleIcon");
			nextTitleIcon.atlas = curTitleIcon.atlas = AtlasManager.Instance.GetAtlas("TitleIcon");

			btn_up = FindInChild<Button>("top/btn_up");
			btn_up.onClick = btn_upClick;
			exp_slider = FindInChild<UISlider>("top/exp_progress");
			exp_planTxt = FindInChild<UILabel>("top/exp_progress/value");
			

			scrollView = FindInChild<UIScrollView>("list");
			itemCreat = FindChild("list/grid").AddMissingComponent<ItemAsynCreater>();
			ScrollArrow = FindChild("arrow").AddMissingComponent<UIArrowScrollMove>().Init(scrollView.gameObject, itemCreat);
			grid = FindInChild<UIGrid>("list/grid");
			fameItem = FindChild("list/grid/item");
			fameItem.SetActive(false);
		}

		protected override void HandleAfterOpenView()
		{
			dictFameVo = BaseDataMgr.instance.GetDicByType<SysfameVo>();
			// An empty itemList means no cards have been cloned since the last Clear. Later opens
			// reuse the existing cards instead of cloning duplicates.
			if (itemList.Count == 0)
			{
				updateFameInfo();
			}
			updateFameData();
			updateFameLvlInfo();
			WaitingView.Instance.CloseView();
		}
		#endregion

		void updateFameInfo()
		{
			foreach (KeyValuePair<uint, object> kvp in dictFameVo)
			{
				byte cur_titleID =(byte)MeVo.instance.FameTitleId;
				GameObject go = NGUITools.AddChild(grid.gameObject ,fameItem);
				go.SetActive(true);
				go.name = kvp.Key + "";
				setItemData(go, kvp.Value as SysfameVo);
				// Cards keyed up to seven past the current title stay visible, and the rest are
				// hidden. With title 3, keys up to 10 are shown.
				if (kvp.Key <= cur_titleID + 7)
				{
					itemList.Add(go);
				}
				else
				{
					go.SetActive(false);
				}

				itemAllList.Add(go);
			}
			// The asynchronous creator and the scroll arrow work from this visible list only.
			itemCreat.itemList = itemList;
			scrollView.ResetPosition();
		}

		void updateFameLvlInfo(bool isDataUpdate = false)
		{
			if(dictFameVo != null)
			{
				byte cur_titleID = (byte)MeVo.instance.FameTitleId;
				itemList.Clear();
				// Rebuilds the visible list from the first cur_titleID + 7 cards by position,
				// placing each at cellWidth × index. With title 2, that is positions 0 to 8.
				for (int i = 0; i < cur_titleID + 7; i++)
				{
					if(i < itemAllList.Count)
					{
						itemList.Add(itemAllList[i]);
						itemAllList[i].SetActive(true);
						itemAllList[i].transform.localPosition = new Vector3(grid.cellWidth * i, 0, 0);
					}
				}
				grid.Reposition();
				for (int i = 0; i < itemList.Count; i++)
				{
					// Cards at positions from cur_titleID onward are grayed, and earlier ones are
					// un-grayed. With title 3, positions 0–2 are normal and positions 3 onward are
					// gray.
					if (i >= cur_titleID)
					{
						UISprite[] allSp = itemList[i].GetComponentsInChildren<UISprite>();
						for (int j = 0; j < allSp.Length; j++)
						{
							allSp[j].IsGray = true ;
						}
						UILabel[] allLab = itemList[i].GetComponentsInChildren<UILabel>();
						for (int j = 0; j < allLab.Length; j++)
						{
							allLab[j].IsGray =true;
						}
					}
					else {
						UISprite[] allSp = itemList[i].GetComponentsInChildren<UISprite>();
						for (int j = 0; j < allSp.Length; j++)
						{
							allSp[j].IsGray = false;
						}
						UILabel[] allLab = itemList[i].GetComponentsInChildren<UILabel>();
						for (int j = 0; j < allLab.Length; j++)
						{
							allLab[j].IsGray = false;
						}
					}
				}					
				uint nextLvl = cur_titleID + 1u;
				ScrollArrow.AutoMoveAppointedPosion(cur_titleID);
				// Title id 0 has no table row to show, so the text label replaces the icon.
				if (cur_titleID != 0)
				{
					SysfameVo vo = dictFameVo[cur_titleID] as SysfameVo;
					curTitleIcon.SetActive(true);
					curTitleIcon.spriteName = vo.res_id.ToString();
					curTitleIcon.MakePixelPerfect();
					curTitleTxt.SetActive(false);
					UIGrid tempGrid = curTitleIcon.gameObject.FindInChild<UIGrid>("grid");
					// The three star slots are centred on the count. One star sits at 0. Two stars
					// sit at ±0.5 cellWidth, so with cellWidth 40 they land at -20 and +20. Three
					// stars sit at -1, 0 and +1 cellWidth. Any other count leaves the positions
					// untouched.
					for (int i = 0; i < 3; i++)
					{
						GameObject tempGo = tempGrid.gameObject.FindChild("item" + i);
						tempGo.SetActive(i < vo.star);
						switch (vo.star)
						{
							case 1:
								tempGo.transform.localPosition = new Vector3(0, 0, 0);
								break;
							case 2:
								tempGo.transform.localPosition = new Vector3(tempGrid.cellWidth * (i - 0.5f), 0, 0);
								break;
							case 3:
								tempGo.transform.localPosition = new Vector3(tempGrid.cellWidth * (i - 1), 0, 0);
								break;
							default:
								break;
						}

					}

					// The star row is shifted vertically by the row's star_height.
					tempGrid.transform.localPosition = new Vector3(0, vo.star_height, 0);
				}
				else
				{
					curTitleIcon.SetActive(false);
					curTitleTxt.SetActive(true);
				}
					
				// When the title id equals the table count there is no next title. The next icon
				// and the upgrade button are hidden, and the method returns before the id + 1
				// lookup.
				if(cur_titleID == dictFameVo.Count)
				{
					nextTitleIcon.SetActive(false);
					btn_up.SetActive(false);
					return;
				}
				SysfameVo nextVo = dictFameVo[nextLvl] as SysfameVo;
				nextTitleIcon.SetActive(true);
				nextTitleIcon.spriteName = nextVo.res_id.ToString();
				nextTitleIcon.MakePixelPerfect();

				UIGrid tempGrid1 = nextTitleIcon.gameObject.FindInChild<UIGrid>("grid");
				// Same star centring as the current icon, using the next title's star count.
				for (int i = 0; i < 3; i++)
				{
					GameObject tempGo = tempGrid1.gameObject.FindChild("item" + i);
					tempGo.SetActive(i < nextVo.star);
					switch (nextVo.star)
					{
						case 1:
							tempGo.transform.localPosition = new Vector3(0, 0, 0);
							break;
						case 2:
							tempGo.transform.localPosition = new Vector3(tempGrid1.cellWidth * (i - 0.5f), 0, 0);
							break;
						case 3:
							tempGo.transform.localPosition = new Vector3(tempGrid1.cellWidth * (i - 1), 0, 0);
							break;
						default:
							break;
					}
				}

				tempGrid1.transform.localPosition = new Vector3(0, nextVo.star_height, 0);
			}
		}

		void updateFameData()
		{
			if(dictFameVo != null)
			{
				// At the top title the bar is shown full with a fixed language text instead of a
				// point ratio.
				if(MeVo.instance.FameTitleId == dictFameVo.Count)
				{
					exp_slider.value = 1f;
                    exp_planTxt.text = LanguageManager.GetWord("FameView_100");
					return;
				}
				SysfameVo vo = dictFameVo[(uint)(MeVo.instance.FameTitleId + 1)] as SysfameVo;
				// The bar value is points divided by the next title's requirement. 150 of 300
				// gives 0.5 and leaves the upgrade button disabled. 300 of 300 gives 1 and enables
				// it.
				exp_slider.value = FameModel.Instance.MyPoint == 0 ? 0: (float)FameModel.Instance.MyPoint / vo.fame;
				btn_up.isEnabled = exp_slider.value == 1f;
				exp_planTxt.text = FameModel.Instance.MyPoint + "/" + vo.fame;
			}
		}

		/// <summary>
		/// Fills one card: the title sprite from res_id, up to five attribute rows from att, where
		/// each entry holds a property id and a value, and the star row centred as in
		/// updateFameLvlInfo.
		/// </summary>
		void setItemData(GameObject item, SysfameVo vo)
		{
			UISprite t_sprite = NGUITools.FindInChild<UISprite>(item, "txt");
			t_sprite.atlas = AtlasManager.Instance.GetAtlas("TitleIcon");
			t_sprite.spriteName = vo.res_id.ToString();
			t_sprite.MakePixelPerfect();
			string propertyName = string.Empty;
			string propertyValue = string.Empty;
			UIGrid descGrid = NGUITools.FindInChild<UIGrid>(item, "descGrid");
			// The description grid must have at least five children. Slots past the att length
			// stay hidden, so two att entries show slots 0 and 1.
			for (int i = 0; i < 5; i++)
			{
				GameObject tempGo = descGrid.transform.GetChild(i).gameObject;
				tempGo.SetActive(false);
				if (vo.att.Length > i)
				{
					tempGo.SetActive(true);
					propertyName = PlayerConst.getPropertyNameById((PropertyConst)vo.att[i][0]);
					propertyValue = vo.att[i][1].ToString();
					NGUITools.FindInChild<UILabel>(tempGo, "desc1").text = propertyName + "：";
					NGUITools.FindInChild<UILabel>(tempGo, "desc2").text = propertyValue;
				}
			}
			UIGrid t_grid = NGUITools.FindInChild<UIGrid>(t_sprite.gameObject, "grid");
			for (int i = 0; i < 3; i++)
			{
				GameObject tempGo = t_grid.gameObject.FindChild("item" + i);
				tempGo.SetActive(i < vo.star);
				switch (vo.star)
				{
					case 1:
						tempGo.transform.localPosition = new Vector3(0, 0, 0);
						break;
					case 2:
						tempGo.transform.localPosition = new Vector3(t_grid.cellWidth * (i - 0.5f), 0, 0);
						break;
					case 3:
						tempGo.transform.localPosition = new Vector3(t_grid.cellWidth * (i - 1), 0, 0);
						break;
					default:
						break;
				}

			}

			t_grid.transform.localPosition = new Vector3(0, vo.star_height, 0);
		}

		#region 事件注册
		public override void RegisterUpdateHandler()
		{
			// Paired with CancelUpdateHandler so the view stops reacting to the model once the
			// handler is removed.
			FameModel.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{

			FameModel.Instance.dataUpdated -= DataUpdated;
		}
		/// <summary>
		/// Only the two model codes are handled, and any other code is ignored.
		/// </summary>
		public override void DataUpdated(object sender, int code)
		{
			if (code == FameModel.UPDATE_fameValue)
			{
				updateFameData();
			}
			else if(code == FameModel.UPDATE_lvl)//升级
			{
				updateFameLvlInfo(true);
				updateFameData();
			}
		}

		public override void Clear()
		{
			// Emptying itemList here makes HandleAfterOpenView clone the cards again on the next
			// open.
			itemList.Clear();
			foreach (GameObject item in itemAllList)
			{
				if (item != null)
				{
					UnityEngine.Object.Destroy(item);
				}
			}
			itemAllList.Clear();
			base.Clear();
		}
		#endregion

		void btn_upClick(GameObject go)
		{
			// Only sends the request. Nothing on screen changes here until a dataUpdated code
			// reaches DataUpdated.
			FameModel.Instance.request84_2LvlUp();
		}
	}
}
