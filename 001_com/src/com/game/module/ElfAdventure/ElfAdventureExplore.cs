/*
 * Shows the elf adventure explore panel: a grid of task rows, a team counter "in progress/maximum"
 * and a countdown until the task list refreshes. The mode raises events with a code and a payload,
 * and DataUpdatedWithParam routes each one to rebuild the rows, set the maximum or reset the
 * refresh timer. Each row's SetData adds its running countdown label to the shared downTimeDic,
 * which Update decrements once per second. The shared dictionary is also how each row's finish
 * cost is found. When a countdown reaches zero, Update asks the control for a fresh task list.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Elf;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using UnityEngine;

namespace com.game.module.ElfAdventure
{
	class ElfAdventureExplore : BaseView<ElfAdventureExplore>
	{
		private UIGrid grid;
		private UILabel labTeam;
		private UILabel labTime;
		private Button btn_flash;
		private List<ExploreItem> items;
		/// <summary>
		/// Starts at float.MaxValue so the refresh-time request in Update cannot fire before the
		/// server sends a real refresh time.
		/// </summary>
		private float refreshTime = float.MaxValue;
		private float lastTime;
		/// <summary>
		/// Remaining seconds for each in-progress row's label. It is cleared on every task update
		/// and refilled by ExploreItem.SetData, which also uses the entry count as the row's pos
		/// index.
		/// </summary>
		public Dictionary<UILabel, long> downTimeDic = new Dictionary<UILabel, long>();
		private List<UILabel> dicKeys = new List<UILabel>();
		private int teamNum ;
		private int teamMaxNum;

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
			grid = FindInChild<UIGrid>("scroll/Grid");
			labTeam = FindInChild<UILabel>("team");
			labTime = FindInChild<UILabel>("time");
			btn_flash = FindInChild<Button>("btn_flash");
			btn_flash.onClick = OnFlash;
			items = new List<ExploreItem>();
			// Every child already placed under the grid becomes a row; rows beyond these are
			// cloned from the first one in DataUpdatedWithParam.
			for (int i = 0; i < grid.transform.childCount; i++)
			{
				items.Add(new ExploreItem(grid.transform.GetChild(i).gameObject));
			}
		}

		private void OnFlash(GameObject go)
		{
			// A null sender means the call did not come from the button, so the list refreshes
			// without the paid confirmation dialog.
			if (go == null)
			{
				Singleton<ElfAdventureControl>.Instance.RefreshTask();
			}
			else
			{
				ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("ElfAdventureExplore_100"), BaseDataMgr.instance.GetDataById<SysPriceVo>(4911u).diam[0]), string.Empty, () => {
					Singleton<ElfAdventureControl>.Instance.RefreshTask();
				});
			}
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<ElfAdventureMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<ElfAdventureMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
		}

		public override void Update()
		{
			// Throttles the countdowns to one step per real second, whatever the frame rate.
			if (Time.time - lastTime >= 1)
			{
				lastTime = Time.time;
				// Takes a copy of the keys because the loop writes to the dictionary while walking
				// it.
				dicKeys = new List<UILabel>(downTimeDic.Keys);
				for (int i = 0; i < dicKeys.Count; i++)
				{
					downTimeDic[dicKeys[i]]--;
					dicKeys[i].text = LanguageManager.GetWord("ElfAdventureExplore_300") + TimeUtil.GetCountdown((int)downTimeDic[dicKeys[i]]);
					// The entry stays in the dictionary, so the task list is requested again every
					// second until an UPDATE_TASK message clears it.
					if (downTimeDic[dicKeys[i]] <= 0)
					{
						Singleton<ElfAdventureControl>.Instance.GetAdventureTask();
					}
				}
				if (refreshTime == 0)
				{
					Singleton<ElfAdventureControl>.Instance.GetAdventureTask();
				}
				else
				{
					labTime.text = TimeUtil.GetCountdown((int)refreshTime);
					refreshTime--;
				}
			}
		}

		private void DataUpdatedWithParam(object sender, int code, object param)
		{
			switch (code)
			{
				case ElfAdventureMode.UPDATE_TASK:
					Proto.ElfAdventureTaskMsg_110_31 msg = (Proto.ElfAdventureTaskMsg_110_31)param;
					teamNum = 0;
					downTimeDic.Clear();
					// Runs to the larger of the task count and the row count. With 3 rows and 5
					// tasks, two clones of row 0 are added; with 5 rows and 3 tasks, rows 3 and 4
					// are hidden.
					for (int i = 0; i < msg.list.Count || i < items.Count; i++)
					{
						ExploreItem item = null;
						if (i < items.Count)
						{
							item = items[i];
						}
						else
						{
							item = new ExploreItem(grid.gameObject.AddChild(items[0].gameObject));
							items.Add(item);
						}
						item.gameObject.SetActive(i < msg.list.Count);
						if (i < msg.list.Count)
						{
							// Only tasks whose end timestamp is still in the future count as teams
							// in use.
							if (msg.list[i].time >  ServerTime.Instance.Timestamp)
							{
								teamNum++;
							}
							item.SetData(msg.list[i]);
						}
						labTeam.text = teamNum + "/" + teamMaxNum;
					}

					grid.Reposition();
					break;
				case ElfAdventureMode.UPDATE_LVL_AND_EXP:
					Proto.ElfAdventureLvlMsg_110_30 msg3 = (Proto.ElfAdventureLvlMsg_110_30)param;
					var data = BaseDataMgr.instance.GetDataById<SysAdventureBuildVo>((uint)msg3.lvl);
					// This table entry is the denominator of the team label; UpdateTaskTips in the
					// mode compares against the same entry.
					teamMaxNum = data.function_all[2][1];
					labTeam.text = teamNum + "/" + teamMaxNum;
					break;
				case ElfAdventureMode.UPDATE_REFRESHTIME:
					// The payload is a boxed uint from ElfAdventureMode.OnTask, so it must be
					// unboxed as uint before widening to float.
					refreshTime = (uint)param;
					labTime.text = TimeUtil.GetCountdown((int)refreshTime);
					break;
			}
		}
	}

	/// <summary>
	/// One task row. It picks which of three panels to show from the task's end timestamp and sends
	/// its button actions to the control using the task id.
	/// </summary>
	class ExploreItem
	{
		public GameObject gameObject;
		UILabel labName;
		UILabel labLvl;
		UILabel labNeed;
		GameObject done;
		GameObject goDo;
		UISprite head;
		GameObject go;
		UILabel labGoTime;
		UILabel labDoTime;
		UILabel type;
		ItemContainer[] ics;
		SysAdventureElfVo vo;
		PCustomDataType.PElfAdventureTask data;
		UISprite spr_type;
		Button btn_get;
		/// <summary>
		/// This row's index into the values of downTimeDic, set only while the task is in progress.
		/// </summary>
		int pos;
		/// <summary>
		/// Labels indexed directly by the config type value, so vo.type must lie in 0 to 5.
		/// </summary>
		string[] types = new string[]{LanguageManager.GetWord("ElfAdventureExplore_400"), LanguageManager.GetWord("ElfAdventureExplore_500"), LanguageManager.GetWord("ElfAdventureExplore_600"), LanguageManager.GetWord("ElfAdventureExplore_700"), LanguageManager.GetWord("ElfAdventureExplore_800"), LanguageManager.GetWord("ElfAdventureExplore_900")};

		public ExploreItem(GameObject obj)
		{
			gameObject = obj;
			labName = obj.FindInChild<UILabel>("name");
			labLvl = obj.FindInChild<UILabel>("lvl");
			labNeed = obj.FindInChild<UILabel>("need");
			head = obj.FindInChild<UISprite>("head");
			type = obj.FindInChild<UILabel>("type/n");
			spr_type = obj.FindInChild<UISprite>("type/icon");
			done = obj.FindChild("done");
			goDo = obj.FindChild("do");
			go = obj.FindChild("go");
			btn_get = done.FindInChild<Button>("btn_get");
			btn_get.onClick = OnClickGet;
			Button btn_go = go.FindInChild<Button>("btn_go");
			btn_go.onClick = OnClickGo;
			labGoTime = go.FindInChild<UILabel>("time");
			Button btn_c = goDo.FindInChild<Button>("btn_c");
			btn_c.onClick = OnClickCancel;
			UIWidgetContainer btn_q = goDo.FindInChild<UIWidgetContainer>("btn_q");
			btn_q.onClick = OnClickFinish;
			labDoTime = goDo.FindInChild<UILabel>("time");
			GameObject reward = obj.FindChild("reward");
			// The row shows at most three rewards; the prefab's reward node needs at least three
			// children.
			ics = new ItemContainer[3];
			for (int i = 0; i < ics.Length; i++)
			{
				ics[i] = reward.transform.GetChild(i).gameObject.AddMissingComponent<ItemContainer>().initContainer();
			}
		}

		public void SetData(PCustomDataType.PElfAdventureTask data)
		{
			this.data = data;
			vo = BaseDataMgr.instance.GetDataById<SysAdventureElfVo>(data.taskId);
			labName.text = vo.name;
			head.SetItemIcon(vo.icon);
			labLvl.text = GetQlty(vo.qlty);
			type.text = types[vo.type];
			type.transform.localPosition = vo.type == 0 ? Vector3.right * 127f : Vector3.right * 147f;
			labNeed.text = vo.request.ToString();
			// A time of 0 or less means not started, a future time means in progress, and a past
			// time means finished. For example, at timestamp 1000, a time of 1200 shows the "do"
			// panel and a time of 900 shows "done".
			done.SetActive(data.time > 0 && ServerTime.Instance.Timestamp >= data.time);
			goDo.SetActive(data.time > 0 && ServerTime.Instance.Timestamp < data.time);
			// A task that has not started shows the go panel only while its reward has not been
			// taken.
			go.SetActive(data.time <= 0 && data.isReward == 0);
			spr_type.spriteName = ElfMode.ElfTypeIconByType((uint)vo.type);
			if (data.time <= 0)
			{
				labGoTime.text = LanguageManager.GetWord("ElfAdventureExplore_1000") + TimeUtil.GetCountdown(vo.time);
			}
			else if (data.time > 0 && ServerTime.Instance.Timestamp < data.time)
			{
				labDoTime.text = LanguageManager.GetWord("ElfAdventureExplore_1100") + TimeUtil.GetCountdown((int)(data.time - ServerTime.Instance.Timestamp));
				pos = Singleton<ElfAdventureExplore>.Instance.downTimeDic.Count;
				Singleton<ElfAdventureExplore>.Instance.downTimeDic.Add(labDoTime,data.time -  ServerTime.Instance.Timestamp);
			}
			else if (data.isReward == 1)
			{
				btn_get.isEnabled = false;
				btn_get.label.text = LanguageManager.GetWord("ElfAdventureExplore_1200");
			}
			else
			{
				btn_get.isEnabled = true;
				btn_get.label.text = LanguageManager.GetWord("ElfAdventureExplore_1300");
			}

			for (int i = 0; i < ics.Length; i++)
			{
				ics[i].gameObject.SetActive(i < vo.reward.Length);
			}
			for (int i = 0; i < vo.reward.Length; i++)
			{
				ics[i].setGoods((uint)vo.reward[i][0], 0, true);
				ics[i].setItemCount((uint)vo.reward[i][1], true, false);
				ics[i].updateGoodsSprite(true);
			}
		}

		/// <summary>
		/// Maps quality 2 to 5 to a colour-tagged letter C, B, A or S; any other value gives null.
		/// </summary>
		string GetQlty(int qlty)
		{
			switch (qlty)
			{
				case 2:
					return "[09C600]C";
				case 3:
					return "[009CED]B";
				case 4:
					return "[A800FF]A";
				case 5:
					return "[FF001E]S";
			}
			return null;
		}

		private void OnClickGet(GameObject go)
		{
			Singleton<ElfAdventureControl>.Instance.Reward(data.id);
		}
		private void OnClickFinish(GameObject go)
		{
			List<long> timeList = new List<long>(Singleton<ElfAdventureExplore>.Instance.downTimeDic.Values);
			// The finish price is the configured unit price times the started hours left: 5400
			// seconds gives 5400 / 3600 + 1 = 2 units.
			ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("ElfAdventureExplore_200"), BaseDataMgr.instance.GetDataById<SysPriceVo>(4910u).diam[0] * (timeList[pos] / 3600 + 1)), string.Empty, () =>
			{
				Singleton<ElfAdventureControl>.Instance.FinishExplore(data.id);
			});
		}
		private void OnClickCancel(GameObject go)
		{
			Singleton<ElfAdventureControl>.Instance.CancelExplore(data.id);
		}
		private void OnClickGo(GameObject go)
		{
			// Opens the elf picker with the required count; Explore is called back with the chosen
			// elf ids.
			Singleton<ElfAGoView>.Instance.OpenView(vo.request, Explore, vo);
		}

		private void Explore(List<uint> selects)
		{
			Singleton<ElfAdventureControl>.Instance.Explore(data.id, selects);
		}
	}
}
