/*
 * Shows the reward entries held in the ExperienceMode singleton as rows, each with two claim
 * buttons, plus a one-key panel that merges the rewards of every entry. After the view opens, it
 * hides the empty hint and the merged panel and asks ExperienceControl for entry and one-key info.
 * Results come back through the model's dataUpdated event. DataUpdate rebuilds the rows and the
 * merged list for codes 5, 6 and 8, and refreshes the two total-cost labels for code 7. The money
 * field, set by the two find-all buttons, picks which cost entry the merged panel shows and what
 * btn_findok sends.
 */
using System.Collections.Generic;
using UnityEngine;

using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.Experience;

namespace FindBack{
	[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
	public class FindBackView : BaseView<FindBackView>
	{
	    UIScrollView scrollview;
	    UIGrid grid;
	    GameObject item;
	    GameObject icitem;
	    Button findall_80;
		Button findall_100;
	    UILabel costall_80;
	    UILabel costall_100;
		GameObject AllRewards;
		UIGrid AllGrid;
		ItemContainer moneytype;
		Button btn_findok;
        /// <summary>
        /// One container for each child already under AllGrid, built once in Init; merged rewards
        /// beyond this count are not shown.
        /// </summary>
        List<ItemContainer> AllGridChilds;
		UILabel tip;
		/// <summary>
		/// Starts at 1, and the find-all buttons set it to 11 or 1; it is compared with the
		/// costInfo keys.
		/// </summary>
		byte money = 1;

	    GameObject none;
	    /// <summary>
	    /// Pool of row objects cloned from the template row; it only grows and is reused on every
	    /// refresh.
	    /// </summary>
	    List<GameObject> Gobjects;
		/// <summary>
		/// Merged rewards over all entries, rebuilt on every data update that rebuilds the rows.
		/// </summary>
		List<PCustomDataType.PGoodsSimple> Alllist = new List<PCustomDataType.PGoodsSimple>();
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		public override int panelID
		{
			get
			{
				return 314;
            }
		}

		public override bool isDestroy {//删除释放
			get
			{
				return false;
			}
		}

		/// <summary>
		/// 初始化
		/// </summary>
		protected override void Init()
		{
	        scrollview = FindInChild<UIScrollView>("scroll");
	        grid = FindInChild<UIGrid>("scroll/Grid");
			// Each Reposition of the grid also resets the scroll view, so a rebuilt list is laid
			// out again from its start.
			grid.onReposition = scrollview.ResetPosition;
	        item = FindChild("scroll/Grid/0");
	        // The first row is only a template for clones and stays hidden.
	        item.SetActive(false);

	        findall_80 = FindInChild<Button>("findall80");
	        // The find-all buttons send no request; they only choose money and open the merged
	        // panel for confirmation.
	        findall_80.onClick=(objs)=>{
				money = (byte)11;
				UpdateAllRewards();
			};
	        findall_100 = FindInChild<Button>("findall100");
	        findall_100.onClick=(objs)=>{
				money = (byte)1;
				UpdateAllRewards();
			};

	        costall_80 = FindInChild<UILabel>("costall80");
	        costall_100 = FindInChild<UILabel>("costall100");
	        icitem = FindChild("scroll/Grid/0/reward/0");

			// The find-all controls stay hidden until OpenReset finds at least one entry.
			findall_80.SetActive (false);
			findall_100.SetActive (false);
			costall_80.SetActive (false);
			costall_100.SetActive (false);
	        Gobjects = new List<GameObject>();
	        none = FindChild("bg/none");

			AllRewards = FindChild ("AllRewards");
			AllGrid = FindInChild<UIGrid> ("AllRewards/All/AllGrid");
			moneytype = FindChild ("AllRewards/cost/itembg/type").AddMissingComponent<ItemContainer> ().initContainer ();
			tip = FindInChild<UILabel> ("AllRewards/cost/tip");
			FindInChild<Button> ("AllRewards/btn_close").onClick = (sb) => {
				AllRewards.SetActive(false);
			};
			btn_findok = FindInChild<Button> ("AllRewards/cost/findok");
			// Sends whichever money value was chosen last, which is 1 if no find-all button was
			// pressed yet.
			btn_findok.onClick=(obj)=>{
				Singleton<ExperienceControl>.Instance.RewardFindOneKeyAll(money);
				AllRewards.SetActive (false);
			};


			AllGridChilds = new List<ItemContainer>();
			for(int i = 0 ; i < AllGrid.transform.childCount ; i ++){
				ItemContainer container = AllGrid.transform.GetChild(i).gameObject.AddMissingComponent<ItemContainer>().initContainer();
				AllGridChilds.Add(container);
			}
		}

		public override void OpenView()
		{
			base.OpenView ();

		}

		/// <summary>
		/// 处理打开窗口之后的事件
		/// </summary>
		protected override void HandleAfterOpenView()
		{
	        none.SetActive(false);
			AllRewards.SetActive (false);
			// Both requests are answered through DataUpdate, not here.
			Singleton<ExperienceControl>.Instance.RewardFindInfoMsgs();
			Singleton<ExperienceControl>.Instance.RewardFindOneKeyInfoMsgs();

		}

	    void OpenReset()
	    {
	        // Hides every pooled row first, so rows past the current entry count stay hidden after
	        // the list shrinks.
	        for (int i = 0; i < Gobjects.Count; i++)
	        {
	            Gobjects[i].SetActive(false);
	        }

	        // A null or empty list shows the empty hint and hides the find-all controls instead of
	        // building rows.
	        if (Singleton<ExperienceMode>.Instance.list == null || Singleton<ExperienceMode>.Instance.list.Count == 0)
	        {
				findall_80.SetActive (false);
				findall_100.SetActive (false);
				costall_80.SetActive (false);
				costall_100.SetActive (false);
	            none.SetActive(true);

	            return;
	        }
			findall_80.SetActive (true);
			findall_100.SetActive (true);
			costall_80.SetActive (true);
			costall_100.SetActive (true);
	        none.SetActive(false);
	        for (int i = 0; i < Singleton<ExperienceMode>.Instance.list.Count; i++)
	        {
	            GameObject go = null; ;
	            // Reuses the pooled row at index i if there is one, otherwise clones the template
	            // under the grid and pools it.
	            if (Gobjects.Count > i)
	            {
	                go = Gobjects[i];
	            }
	            else
	            {
	                go = NGUITools.AddChild(grid.gameObject, item);
	                Gobjects.Add(go);
	            }
	            go.SetActive(true);

	            PCustomDataType.PRewardFind prewardFind = Singleton<ExperienceMode>.Instance.list[i];


	            UILabel title = NGUITools.FindInChild<UILabel>(go, "title");
	            // Entry id 100 takes its title from a language word instead of the SysFindBackVo
	            // table.
	            if (prewardFind.id != 100)
	            {
	                SysFindBackVo data = BaseDataMgr.instance.GetDataById<SysFindBackVo>((uint)prewardFind.id);
	                title.text = "[5b3818]" + data.name + "[-]";
	            }
	            else
	            {
	                title.text = LanguageManager.GetWord("FindBackView_200");
	            }

	            UILabel Day = NGUITools.FindInChild<UILabel>(go, "day");
	            Day.text = "[9d7354]" + string.Format(LanguageManager.GetWord("FindBackView_100"), prewardFind.days) + "[-]";
	            GameObject Reward = NGUITools.FindChild(go, "reward");
	            for (int j = 0; j < Reward.transform.childCount; j++)
	            {
	                GameObject item = Reward.transform.GetChild(j).gameObject;
	                // Reward slots past the entry's reward count are hidden, and rewards past the
	                // slot count are not shown.
	                if (prewardFind.reward.Count > j)
	                {
	                    item.SetActive(true);
	                    ItemContainer itemC = Reward.transform.GetChild(j).gameObject.AddMissingComponent<ItemContainer>().initContainer();
	                    itemC.setGoods(prewardFind.reward[j].id, 0, true);
	                    itemC.setItemCount(prewardFind.reward[j].count);
	                    itemC.SetBind(prewardFind.reward[j].bind);
	                    itemC.updateGoodsSprite();
	                }
	                else
	                {
	                    item.SetActive(false);
	                }
	            }

	            UILabel cost80 = NGUITools.FindInChild<UILabel>(go, "cost80");
	            cost80.text = prewardFind.diamBind.ToString();
	            UILabel cost100 = NGUITools.FindInChild<UILabel>(go, "cost100");
	            cost100.text = prewardFind.diam.ToString();
	            Button find80 = NGUITools.FindInChild<Button>(go, "find80");
	            // The per-row buttons send the entry id with 11 or 1, the same two values that the
	            // find-all buttons store in money.
	            find80.onClick = (obj) =>
	            {
	                Singleton<ExperienceControl>.Instance.RewardFindSingle(prewardFind.id, 11);
	            };
	            Button find100 = NGUITools.FindInChild<Button>(go, "find100");
	            find100.onClick = (obj) =>
	            {
	                Singleton<ExperienceControl>.Instance.RewardFindSingle(prewardFind.id, 1);
	            };
	        }
	        grid.Reposition();
	    }
	
		/// <summary>
		/// 注册事件侦听
		/// </summary>
		public override void RegisterUpdateHandler()
		{

	        Singleton<ExperienceMode>.Instance.dataUpdated += DataUpdate;
		}

		/// <summary>
		/// 取消事件侦听
		/// </summary>
		public override void CancelUpdateHandler()
		{
	        Singleton<ExperienceMode>.Instance.dataUpdated -= DataUpdate;
		}


	    protected void DataUpdate(object send, int code)
	    {
	        // Events from any sender other than the ExperienceMode instance are ignored.
	        if (send == Singleton<ExperienceMode>.Instance)
	        {

	            switch (code)
	            {
	                case 5:
	                    OpenReset();
						Alllist = UpdateAllRewardList ();
	                    break;
	                case 6:
	                    // Code 6 requests the one-key info again before it rebuilds the rows and
	                    // the merged list.
	                    Singleton<ExperienceControl>.Instance.RewardFindOneKeyInfoMsgs();
	                    OpenReset();
						Alllist = UpdateAllRewardList ();
	                    break;
					case 7:
						// Only keys 11 and 1 update a label; any other key is skipped.
						for (int i = 0; i <Singleton<ExperienceMode>.Instance.costInfo.Count; i++) {
							if (Singleton<ExperienceMode>.Instance.costInfo[i].key == 11) {
								costall_80.text = Singleton<ExperienceMode>.Instance.costInfo [i].val.ToString ();
							} else if (Singleton<ExperienceMode>.Instance.costInfo[i].key == 1) {
								costall_100.text = Singleton<ExperienceMode>.Instance.costInfo [i].val.ToString ();
							}
						}
						break;
					case 8:
						OpenReset ();
						Alllist = UpdateAllRewardList ();
						break;
	            }
	        }
	    }

		private void UpdateAllRewards(){
			for (int i = 0; i < AllGridChilds.Count; i++) {
				ItemContainer item = AllGridChilds [i];
				if (Alllist.Count > i) {
					item.setGoods (Alllist [i].id, 0, true);
					// For money 11 each count is multiplied by 0.8 and truncated, so a count of 7
					// shows 5 (from 5.6); for money 1 the full count shows.
					item.setItemCount (money == 11 ? (uint)((float)Alllist [i].count*0.8) : Alllist [i].count);
					item.SetBind (Alllist [i].bind);
					item.updateGoodsSprite ();
					item.gameObject.SetActive (true);
				} else {
					item.gameObject.SetActive (false);
				}

			}

			// The cost icon and amount come from the costInfo entry whose key equals money; if no
			// key matches, moneytype keeps what it showed before.
			for (int i = 0; i < Singleton<ExperienceMode>.Instance.costInfo.Count; i++) {
				if (money == Singleton<ExperienceMode>.Instance.costInfo [i].key) {
					moneytype.setGoods ((uint)(money == 11 ? 900002 : 900001), 0, true);
					moneytype.setItemCount (Singleton<ExperienceMode>.Instance.costInfo [i].val);
					moneytype.updateGoodsSprite ();
				}
			}

			// The tip is shown only for money 11.
			tip.SetActive (money == 11);
			AllRewards.SetActive (true);
		}

		private List<PCustomDataType.PGoodsSimple> UpdateAllRewardList(){
			// Rewards with the same id and bind pair are merged by summing their counts. For
			// example, id 5 bound with count 3 and id 5 bound with count 2 give one item of 5,
			// while an unbound id 5 stays a separate item.
			List<PCustomDataType.PGoodsSimple> result = new List<PCustomDataType.PGoodsSimple> ();
			if (Singleton<ExperienceMode>.Instance.list == null) {
				return null;
			}
			for (int i = 0; i < Singleton<ExperienceMode>.Instance.list.Count; i++) {
				List<PCustomDataType.PGoodsSimple> temp = Singleton<ExperienceMode>.Instance.list [i].reward;
				for (int j = 0; j < temp.Count; j++) {
					PCustomDataType.PGoodsSimple pg = result.Find ((l) => {
						return l.id == temp[j].id && l.bind == temp[j].bind;
					});
					if (pg == null) {
						// New items are copies, so the summing below does not change the reward
						// objects held by the model.
						PCustomDataType.PGoodsSimple copy = new PCustomDataType.PGoodsSimple ();
						copy.id = temp [j].id;
						copy.count = temp [j].count;
						copy.bind = temp [j].bind;
						result.Add (copy);
					} else {
						pg.count += temp[j].count;
					}
				}
			}
			return result;
		}

	}
}
