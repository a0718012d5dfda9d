/*
 * Lists the love tasks from the SysLoveTaskVo config table, marks the ones the current player has
 * finished, and shows the rewards of the selected task. Init loads the table and asks
 * LoveMissionControl for task progress. When LoveMissionMode raises code 1, UpdateInfo builds or
 * refreshes one row per task. Rows are named by task id starting at 1, and OnToggleChang parses
 * that name back to look up the rewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Friend;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game;
using com.game.module.Baby;

namespace com.game.module.marry
{
	public class LoveTaskView : SimpleView
	{
		private UIGrid grid;
		private UIScrollView scrollview;
		private Button btn_send;
		private UIGrid jiangli;

		private Dictionary<uint,object> loveTaskVos;

		private int taskFinishNum;
		protected override void Init()
		{
			// The prefab row "1" is hidden until UpdateInfo fills it and shows it again.
			FindChild("left/Scroll View/Grid/1").SetActive(false);
			this.grid = this.FindInChild<UIGrid>("left/Scroll View/Grid");
			this.scrollview = this.FindInChild<UIScrollView>("left/Scroll View");
			this.jiangli   = this.FindInChild<UIGrid>("right/jingLi");
			this.btn_send = this.FindInChild< Button>("left/btn_up");
			btn_send.onClick = (GameObject o)=>{
				Singleton<FriendView>.Instance.OpenView();
			};
			loveTaskVos = BaseDataMgr.instance.GetDicByType<SysLoveTaskVo>();
			Singleton<Baby.LoveMissionControl>.Instance.GetLoveTaskInfo();
		}

		protected override void OnRegiest()
		{
			base.OnRegiest ();
			Singleton<LoveMissionMode>.Instance.dataUpdated +=(DataUpdate);
		}

		protected override void OnRemove()
		{
			base.OnRemove ();
			Singleton<LoveMissionMode>.Instance.dataUpdated -=(DataUpdate);
		}

		private void DataUpdate(object send,int code)
		{
			if (code == 1)
			{
				UpdateInfo ();
			}
		}
		private void UpdateInfo()
		{
			// The send button is disabled while IsSingleDog is set.
			if (MeVo.instance.IsSingleDog)
			{
				btn_send.isEnabled = false;
			}
			else
			{
				btn_send.isEnabled = true;
			}
			GameObject need = null;
			// Assumes task ids run from 1 to Count; row i is looked up and named by that id.
			for (byte i = 1; i <= loveTaskVos.Count; i++)
			{
				Transform tf = grid.transform.Find(i.ToString());
				// The first row found becomes the template cloned for any missing row.
				if (need == null)
				{
					need = tf.gameObject;
				}
				if (tf == null) { 
					tf = NGUITools.AddChild(grid.gameObject,need).transform;
					tf.name = i.ToString();
					tf.localScale = need.transform.localScale;
				}
				need.SetActive(true);
		    	tf.GetComponent<UIToggle>().onStateChange =OnToggleChang;
				UILabel label = NGUITools.FindInChild<UILabel>(tf.gameObject,"name");
				SysLoveTaskVo finfo = (loveTaskVos[i] as SysLoveTaskVo);
				label.text = finfo.desc;

				UILabel labelprogress = NGUITools.FindInChild<UILabel>(tf.gameObject,"progress");
				UISprite spr = NGUITools.FindInChild<UISprite>(tf.gameObject,"bg");
				// Even and odd rows get alternating backgrounds.
				spr.spriteName = (i % 2 == 0)?"L_suk":"L_suk1";
				UISprite wanc = NGUITools.FindInChild<UISprite>(tf.gameObject,"over");
				List<PCustomDataType.PLoveTask> loveTasks = Singleton<LoveMissionMode>.Instance.LoveTasks;
				PCustomDataType.PLoveTask item = loveTasks == null ? null : loveTasks.Find(
					(PCustomDataType.PLoveTask o)=>{ return o.id==i; });
				if (item != null)
				{
					// A task counts as finished only if the current player's id is in
					// fininshRoles; a task with no server entry shows as unfinished.
					if (item.fininshRoles.Contains(MeVo.instance.Id))
					{
						wanc.SetActive(true);
						labelprogress.text = string.Empty;
					}
					else
					{
						wanc.SetActive(false);
						labelprogress.text = LanguageManager.GetWord("LoveTaskView_100");
					}
				}
				else
				{
					wanc.SetActive(false);
					labelprogress.text = LanguageManager.GetWord("LoveTaskView_100");
				}
			}
			grid.Reposition();
			scrollview.ResetPosition();
		}

		private void OnToggleChang(bool b)
		{
			if (b)
			{
				uint key = uint.Parse(UIToggle.current.name);
				SysLoveTaskVo vo = BaseDataMgr.instance.GetDataById<SysLoveTaskVo>(key);
				// Each reward is a pair of goods id and count, placed in the i-th child of the
				// reward grid; AddMissingComponent lets repeated selections reuse the same
				// container.
				for (int i = 0; i < vo.goods_reward.Length; i++) {

					var com = NGUITools.AddMissingComponent<ItemContainer>(jiangli.transform.GetChild(i).gameObject);
					com.initContainer ();
					com.setGoods ((uint)(vo.goods_reward[i][0]), 0, true, 0);
					com.setItemCount ((uint)(vo.goods_reward[i][1]), true, false);
					com.SetBind ((byte)0);
                    com.updateGoodsSprite (true);
				}
			}
		}
	}
}
