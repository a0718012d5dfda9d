/*
 * Builds and refreshes one row of the daily goal list from a SysDailyGoalVo config and the
 * server's progress record. The constructor finds the row's child widgets by path, fills the fixed
 * text, icon and reward label, wires the claim and go buttons, and turns the goal's start and end
 * time strings into single numbers. Update then takes a PDailyGoal record and the server time, may
 * rewrite that record's state, and picks which widgets show and what the row's GameObject is
 * named. Reward strings are read in the same two layouts by SetRewardLab, SetItem and getReward:
 * one item id and count pair, or triples tiered by VIP level.
 */
using com.game.data;
using System.Diagnostics;
using UnityEngine;
using XLua;
using PCustomDataType;
using Com.Game;
using com.game.module.effect;
using com.game.Public.UICommon;
using com.game.consts;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;

namespace com.game.module.DailyGoal
{
    /// <summary>
    /// 日常目标一个条目的视图
    /// </summary>
    public class DailyGoalObj
    {
        public GameObject item;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private SysDailyGoalVo _dailyGoal;
        public Button join;
        public Button btnGo;
        UILabel numLabel;
        UILabel noLabel;
        UILabel labName;
        UILabel labLastDay;
        /// <summary>
        /// Start and end parts combined as first * 100 + second, or -1 for both when the goal has
        /// no start time; Update tests the server time against this inclusive range.
        /// </summary>
        public float startTime;
        public float endTime;
        UISprite bgImage;
        public DailyGoalObj(GameObject item, SysDailyGoalVo dailyGoal)
        {
            var tempData = dailyGoal;
            this.item = item;
			// dailyGoal has to be assigned before SetRewardLab runs, because that method reads the
			// reward string through this property.
			this.dailyGoal = tempData;
            SetRewardLab(item);
            labName = NGUITools.FindInChild<UILabel>(item, "name");
			labName.text = tempData.name;
            labLastDay = NGUITools.FindInChild<UILabel>(item, "lastDay");
			NGUITools.FindInChild<UILabel>(item, "info").text = tempData.desc;
            join = NGUITools.FindInChild<Button>(item, "btn_join");
            join.onClick = delegate(GameObject obj)
            {
                // Opens the waiting view tied to the join button, then requests the reward; the id
                // is cast to byte, so only its low 8 bits are sent, e.g. id 300 goes out as 44.
                Singleton<WaitingView>.Instance.DelayOpenView(join);
                Singleton<DailyGoalMode>.Instance.GetReward((byte)tempData.id);
            };
            // Both buttons start hidden, and Update decides later which one shows.
            join.SetActive(false);
            btnGo = NGUITools.FindInChild<Button>(item, "btn_go");
            btnGo.onClick = delegate(GameObject obj)
            {
                // The goal panel is closed first, then either the shop or the guided UI target
                // given by direction is opened.
                Singleton<DailyGoalView>.Instance.CloseView();
				if (tempData.direction == 85) //广告-日常商品
                {
                    Singleton<MallControl>.Instance.AutoRunOpenNpcShop();
                }
                else
                {
					UIGuideConst.openByUIGuideID(tempData.direction);
                }
            };
            btnGo.SetActive(false);
            numLabel = NGUITools.FindInChild<UILabel>(item, "numlabel");
            noLabel = NGUITools.FindInChild<UILabel>(item, "noLabel");
            bgImage = NGUITools.FindInChild<UISprite>(item, "neikuang3");
            NGUITools.SetActive(numLabel, false);
			// The go button only shows for goals with a positive direction, which is also the
			// value its click handler passes on.
			if(tempData.direction>0){
                btnGo.SetActive(true);
            }
			if (tempData.need_times > 0)
            {
                // Until Update runs, a counted goal shows need over need, e.g. 5/5.
                numLabel.text = tempData.need_times + "/" + tempData.need_times;
                NGUITools.SetActive(numLabel, true);
                NGUITools.SetActive(noLabel, false);
            }
			// Time strings of two characters or fewer count as absent; longer ones are parsed to
			// ints and only the first two are used, e.g. parts 12 and 30 give 1230.
			if (tempData.start_time.Length > 2)
            {
				int[] sTime = StringUtils.GetArrayStringToInt(tempData.start_time);
                startTime = sTime[0] * 100 + sTime[1];
				sTime = StringUtils.GetArrayStringToInt(tempData.end_time);
                endTime = sTime[0] * 100 + sTime[1];
            }
            else
            {
                startTime = -1;
                endTime = -1;
            }

			UISprite iconSp = NGUITools.FindInChild<UISprite>(item, "item/icon");
			iconSp.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
			
			// icon[0] is the sprite name in the CommonIcon atlas and icon[1] picks the frame
			// colour; the effect background uses that same frame name with "1" appended.
			iconSp.spriteName = tempData.icon[0].ToString();

			UISprite pzk = NGUITools.FindInChild<UISprite>(item, "item/pzk");
			pzk.spriteName = UIUtils.getItemFrameNameByColor(tempData.icon[1]);

			UISprite effect_background = NGUITools.FindInChild<UISprite>(item, "item/effect_background");
			effect_background.spriteName = UIUtils.getItemFrameNameByColor(tempData.icon[1])+"1";
		}

		public SysDailyGoalVo dailyGoal
		{
			get
			{
				return _dailyGoal;
			}
			private set
			{
				_dailyGoal = value;
			}
		}

        /// <summary>
        /// Writes the reward text; strings of two characters or fewer leave the label as it is.
        /// Under 20 characters the first two ints are item id and count; from 20 up the ints are
        /// read as triples of VIP limit, item id and count, and the first triple whose limit is at
        /// least the player's VIP level is used.
        /// </summary>
        private void SetRewardLab(GameObject item)
		{
			UILabel reward = NGUITools.FindInChild<UILabel>(item, "reward");
			if (dailyGoal.item_reward.Length > 2)
            {
				if (dailyGoal.item_reward.Length < 20)
				{

					int[] itemReward = StringUtils.GetArrayStringToInt(dailyGoal.item_reward);
                string itemName = null;
					// Equipment ids are named from the equipment table, every other id from the
					// goods table.
					if (GoodsConst.IsEquip((uint)itemReward[0]))
                    {
						itemName = BaseDataMgr.instance.getEquipVo((uint)itemReward[0]).name;
                }
					else
                {
						itemName = BaseDataMgr.instance.getGoodsVo((uint)itemReward[0]).name;
                }
					reward.text = LanguageManager.GetWord("DailyGoalObj_100") + itemName + " X " + itemReward[1];
            }
				else
				{

					int[] itemRewards = StringUtils.GetArrayStringToInt(dailyGoal.item_reward);
					// Example: ints 0,101,5,3,102,10 with VIP 2 skip the first triple since 0 < 2,
					// then 3 >= 2 picks item 102 X 10; if no triple matches, the label keeps its
					// prefab text.
					for (int i = 0; i < itemRewards.Length; i += 3)
					{
						if (MeVo.instance.vip <= itemRewards[i])
						{
							uint id = (uint)itemRewards[i + 1];
					string itemName = null;
							if (GoodsConst.IsEquip(id))
					{
								itemName = BaseDataMgr.instance.getEquipVo(id).name;
					}
					else
                {
								itemName = BaseDataMgr.instance.getGoodsVo(id).name;
					}
							int num = itemRewards[i + 2];
							reward.text = LanguageManager.GetWord("DailyGoalObj_200") + itemName + " X " + num;

							break;
						}
					}
				}

			}
		}

		/// <summary>
		/// Shows the same reward as an ItemContainer on the child named item; AddMissingComponent
		/// reuses an existing container, and each call re-inits it before setting goods and count.
		/// </summary>
		private void SetItem(GameObject item)
		{
			if (dailyGoal.item_reward.Length > 2)
            {
				if (dailyGoal.item_reward.Length < 20)
				{
					int[] itemRewards = StringUtils.GetArrayStringToInt(dailyGoal.item_reward);
					ItemContainer item1 = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item, "item"));
					item1.initContainer();
					item1.setGoods((uint)itemRewards[0], 0, true);
					item1.setItemCount((uint)itemRewards[1], true, false);
					item1.updateGoodsSprite(true);
				}
				else
				{
					int[] itemRewards = StringUtils.GetArrayStringToInt(dailyGoal.item_reward);
					for (int i = 0; i < itemRewards.Length; i += 3)
					{
						if (MeVo.instance.vip <= itemRewards[i])
						{
							ItemContainer item1 = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item, "item"));
							item1.initContainer();

							item1.setGoods((uint)itemRewards[i + 1], 0, true);
							item1.setItemCount((uint)itemRewards[i + 2], true, false);
							item1.updateGoodsSprite(true);
							break;
						}
					}
				}

			}

		}


		/// <summary>
		/// Static lookup of a goal's reward by config id, using the same two layouts and VIP rule
		/// as SetRewardLab; when no VIP triple matches, both outputs are 0. Unlike the instance
		/// methods, it does not skip strings of two characters or fewer.
		/// </summary>
		public static void getReward(uint id, out uint itemId, out uint itemNum)
		{
			var dg = BaseDataMgr.instance.GetDataById<SysDailyGoalVo>(id);
			var temp = StringUtils.GetArrayStringToInt(dg.item_reward);
			if (dg.item_reward.Length < 20)
			{
				itemId = (uint)temp[0];
				itemNum = (uint)temp[1];
			}
			else
			{
				int[] itemRewards = StringUtils.GetArrayStringToInt(dg.item_reward);
				for (int i = 0; i < itemRewards.Length; i += 3)
				{
					if (MeVo.instance.vip <= itemRewards[i])
					{
						itemId = (uint)itemRewards[i + 1];
						itemNum = (uint)itemRewards[i + 2];
						return;
					}
				}
				itemId = 0;
				itemNum = 0;
			}
		}

		/// <summary>
		/// Fills a GameObject passed in, not this row's item, with the goal name and its reward
		/// item.
		/// </summary>
		public void SetReRewardView(GameObject item)
		{
			NGUITools.FindInChild<UILabel>(item, "name").text = dailyGoal.name;
            SetItem(item);
        }

        public void SetActive(bool isActive)
        {
            item.SetActive(isActive);
        }

        /// <summary>
        /// 更新目标显示数
        /// </summary>
        public void Update(PDailyGoal pdg,float severTime)
        {
            // For ids below 4, pdg.state is rewritten in place: a state of 1 is first reset to 0,
            // and it becomes 1 again only while severTime lies inside [startTime, endTime].
            // Example: start 1200, end 1400 and severTime 1230 give state 1, so the join branch
            // shows the row; at 1500 the state stays 0 and the row stays hidden.
            NGUITools.SetActive(labLastDay, false);
            if (dailyGoal.id < 4 && pdg.state == 1)
            {
                pdg.state = 0;
            }
            if (pdg.state == 0)
            {
                if (dailyGoal.id < 4)
                {
                    item.SetActive(false);
                    if (severTime >= startTime && severTime <= endTime)
                    {
                        pdg.state = 1;
                    }

                }
                else
                {


                    item.SetActive(true);
                }
            }
            // State 2 hides the whole row and its join button and turns on noLabel.
            if (pdg.state == 2)
            {
                item.SetActive(false);
                join.SetActive(false);
                NGUITools.SetActive(noLabel, true);
                // The row name follows its state: 1000 + id while the join button shows, 2000 + id
                // otherwise, e.g. id 5 gives "1005" or "2005".
                item.name = (2000 + dailyGoal.id).ToString();
            }
            else if (pdg.state == 0)
            {
                join.SetActive(false);
                // Goals with a direction show a counter, either value over need_times or fixed
                // text when no count is needed; the others show noLabel text instead.
                if (dailyGoal.direction>0)
                {
                    if (dailyGoal.need_times > 0)
                    {
                        numLabel.text = pdg.value + "/" + dailyGoal.need_times;
                    }
                    else SetProgressTextWithoutCount(pdg);
                    NGUITools.SetActive(numLabel, true);
                    NGUITools.SetActive(noLabel, false);
                }
                else
                {
                    NGUITools.SetActive(noLabel, true);
                    DailyGoal4TextID(pdg);
                }
                item.name = (2000 + dailyGoal.id).ToString();
            }
            else if (pdg.state == 1)
            {
				// Goal 17 also shows the month card days left from MallMode, next to the name.
				if (dailyGoal.id == 17)
                {
					labLastDay.text = LanguageManager.GetWord("DailyGoalObj_800") + Singleton<MallMode>.Instance.mouthCardLeftDay+ LanguageManager.GetWord("DailyGoalObj_900"); 
                    NGUITools.SetActive(labLastDay, true);
                    Vector3 lastday_position = labLastDay.transform.localPosition;
                    labName.MakePixelPerfect();
                    Vector3 name_position = labName.transform.localPosition;
                    // The days label sits 30 units right of the name's right edge;
                    // MakePixelPerfect runs before the name's width is read.
                    lastday_position.x = name_position.x + labName.width+30;
                    labLastDay.transform.localPosition = lastday_position;
                }

                item.SetActive(true);
                NGUITools.SetActive(numLabel, false);
                NGUITools.SetActive(noLabel, false);
                btnGo.SetActive(false);
                join.SetActive(true);
                item.name = (1000 + dailyGoal.id).ToString();
            }

            // The background sprite follows whether the join button ended up active.
            bgImage.spriteName = join.gameObject.activeSelf ? "diban07" : "diban06";
        }

        /// <summary>
        /// Picks text by the server record's id, not the config id, for goals that have no count.
        /// </summary>
        private void SetProgressTextWithoutCount(PDailyGoal pdg)
        {
			switch ((int)pdg.id)
            {
                case 17:
					numLabel.text = LanguageManager.GetWord("DailyGoalObj_300");
                    break;
				case 1:
				case 2:
				case 3:
					numLabel.text = LanguageManager.GetWord("DailyGoalObj_400");
                    break;
                default:
					numLabel.text = LanguageManager.GetWord("DailyGoalObj_500");
                    break;
            }
        }

        private void DailyGoal4TextID(PDailyGoal pdg)
        {
            switch (pdg.id)
            {
                case 1:
				case 2:
                case 3:
					noLabel.text = LanguageManager.GetWord("DailyGoalObj_600");
                    break;
                default:
					noLabel.text = LanguageManager.GetWord("DailyGoalObj_700");
                    break;
            }
        }
    }
}
