/*
 * Shows the wedding log and the current wedding from MarryMode's
 * MarryShowLogAndCurrentWeddingsMsg. Init caches row templates and head icons, then asks
 * MarryControl for the data. The lists are filled only when MarryMode raises dataUpdated with code
 * 4. DataUpdated reuses grid rows by their index name, clones more rows from alternating templates
 * and hides rows left over, then shows only the first current wedding with a Join button that
 * opens MarryPrayView.
 */
using System;
using com.game.Public.Message;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using com.game.module.main;
using com.game.utils;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public;

namespace com.game.module.marry
{
	public class MarryWeddingsView : BaseView<MarryWeddingsView>
	{
		public MarryWeddingsView ()
		{
		}

		public override string url {
			get{ return "UI/Marry/MarryWeddings.assetbundle"; }
		}

		public override ViewLayer layerType {
			get{ return ViewLayer.MiddleLayer; }
		}

		public override bool isDestroy {
			get{ return true; }
		}

		public override int panelID {
			get {
				return 112;
			}
		}
		/// <summary>
		/// These are also rows 0 and 1 themselves; later even rows clone itModel1 and odd rows
		/// clone itModel2.
		/// </summary>
		private GameObject itModel1;
		private GameObject itModel2;
		private HeadSpriteIcon headSpriteL;
		private HeadSpriteIcon headSpriteR;

		protected override void Init ()
		{
			itModel1 = FindChild ("list0/grid/" + 0);
			itModel2 = FindChild ("list0/grid/" + 1);
			// Created once and reused on every update of the current-wedding panel.
			headSpriteL = NGUITools.AddMissingComponent<HeadSpriteIcon> (FindChild ("list1/0/heads/left/background"));
			headSpriteR = NGUITools.AddMissingComponent<HeadSpriteIcon> (FindChild ("list1/0/heads/right/background"));

			FindInChild<Button> ("btn_close").onClick = (obj) => {
				CloseView ();
			};
			// The request is sent here; its reply arrives later through DataUpdated with code 4.
			Singleton<MarryControl>.Instance.ShowLogAndCurrentWeddings ();
		}

		public override void RegisterUpdateHandler ()
		{
			Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler ()
		{
			Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
		}

		public override void DataUpdated (object sender, int code)
		{
			if(code == 4)
			{
				GameObject itNone = FindChild ("list0/none");
				// The "none" placeholder shows only when the log is empty.
				itNone.SetActive (Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.logList.Count <= 0);
				UIGrid grid = FindInChild<UIGrid> ("list0/grid");
				// Runs to the larger of log count and existing rows, so surplus rows get hidden;
				// e.g. 3 logs and 5 rows fill 0–2 and hide 3–4, while 7 logs and 5 rows also
				// create rows 5 and 6.
				for(int i=0;i<Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.logList.Count || i < grid.transform.childCount;i++)
				{
					// Rows are found by name, which works because each filled row is renamed to
					// its index below.
					GameObject itLog = FindChild ("list0/grid/" + i);
					if(i < Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.logList.Count)
					{
						PCustomDataType.PMarryLog logVo = Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.logList [i];
						if(itLog == null)
						{
							if(i % 2 == 0)
							{
								itLog = NGUITools.AddChild (grid.gameObject, itModel1);
							}
							else
							{
								itLog = NGUITools.AddChild (grid.gameObject, itModel2);
							}
						}
						itLog.SetActive (true);
						itLog.name = i.ToString ();
						string nameA = string.Format ("[009CED]{0}[-]", logVo.nameA);
						string nameB = string.Format ("[009CED]{0}[-]", logVo.nameB);
						string content = null;
						// Types 1 and 5 share one text; any type other than 1, 2, 3 or 5 leaves
						// content null, so the label shows only the time.
						if(logVo.type == 1 || logVo.type == 5)
						{
							content = string.Format (LanguageManager.GetWord ("MarryWeddingsView_100"), nameA, nameB);
						}
						else if(logVo.type == 2)
						{
							content = string.Format (LanguageManager.GetWord ("MarryWeddingsView_200"), nameA, nameB);
						}
						else if(logVo.type == 3)
						{
							content = string.Format (LanguageManager.GetWord ("MarryWeddingsView_300"), nameA, nameB);
						}
						itLog.GetComponent<UILabel> ().text = "[09C600]" + TimeUtil.GetTimeHhmm (logVo.time) + "[-]    " + content;
					}
					else
					{
						itLog.SetActive (false);
					}
				}
				// Lays the grid out again after rows were created, shown or hidden.
				grid.Reposition ();

				itNone = FindChild ("list1/none");
				itNone.SetActive (Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.currentList.Count <= 0);
				GameObject itWeddings = FindChild ("list1/0");
				// Only currentList[0] is displayed; any further entries are ignored.
				if(0 < Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.currentList.Count)
				{
					itWeddings.SetActive (true);
					PCustomDataType.PCurrentWedding wedding = Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.currentList [0];
					string nameA = string.Format ("[009CED]{0}[-]", wedding.nameA);
					string nameB = string.Format ("[009CED]{0}[-]", wedding.nameB);
					headSpriteL.SetInfo (wedding.ridA, wedding.jobA, wedding.customIconA, false, false);
					headSpriteR.SetInfo (wedding.ridB, wedding.jobB, wedding.customIconB, false, false);
					NGUITools.FindInChild<UILabel> (itWeddings, "label").text = string.Format (LanguageManager.GetWord ("MarryWeddingsView_400"), nameA, nameB, extoTime ((ushort)wedding.time));
					Button btnJoin = NGUITools.FindInChild<Button> (itWeddings, "btn_ok");
					// The button is enabled only while the wedding is going, and its caption
					// follows the same flag.
					btnJoin.isEnabled = wedding.isGoing;
					if(wedding.isGoing)
					{
						btnJoin.label.text = LanguageManager.GetWord ("MarryWeddingsView_500");
					}
					else
					{
						btnJoin.label.text = LanguageManager.GetWord ("MarryWeddingsView_600");
					}
					// Assigning onClick replaces the handler from the previous update instead of
					// adding another one.
					btnJoin.onClick = (obj) => {
						Singleton<MarryPrayView>.Instance.OpenView ();
					};
					// The Join button is hidden when the local player is either partner of the
					// shown wedding.
					if(MeVo.instance.Id == wedding.ridA || MeVo.instance.Id == wedding.ridB)
					{
						btnJoin.SetActive (false);
					}
					else
					{
						btnJoin.SetActive (true);
					}
				}
				else
				{
					itWeddings.SetActive (false);
				}
			}
		}

		private string extoTime(ushort time)
		{
			// Splits the value by 60 into two zero-padded fields; e.g. 605 gives "10:05". Values
			// above 65535 wrap in the ushort cast at the call site.
			return string.Format ("{0:D2}:{1:D2}", time / 60, time % 60);
		}
	}
}
