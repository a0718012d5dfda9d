/*
 * Drives a betting panel for a job duel event: the player picks a job tab and a section tab, and
 * once both are set the control is asked for that pairing's matchup table. Results come back
 * through the mode's dataUpdatedWithParam event as numbered codes. These fill a grid of
 * JobDuelBetItem slots keyed by type and index. Picking a filled slot enables the stake stepper
 * and bet button. A bet is sent only after the player confirms a prompt showing the diamond cost.
 */
namespace com.game.module.JobDuel
{
	using System;
	using System.Collections.Generic;
	using com.game.Public.Confirm;
	using com.game.Public.Rules;
	using com.game.module.test;
	using com.game.manager;
	using com.game.data;
	using com.game.utils;
	using UnityEngine;

	class JobDuelBetView : BaseView<JobDuelBetView>
    {
        /// <summary>
        /// Keyed by the numeric name of each child under "list", which must equal type * 10 + index
        /// of the matchup it shows.
        /// </summary>
        Dictionary<uint, JobDuelBetItem> items = new Dictionary<uint, JobDuelBetItem>();
        UILabel labAllDiam;
        UILabel labCurDiam;
        UILabel labBetCount;
        UILabel labCountdown;
        Button btn_bet;
        Button btn_left;
        Button btn_right;
        int betCountIndex;
        /// <summary>
        /// Selectable stake multipliers; betCountIndex is clamped to this array's bounds by OnLeft
        /// and OnRight.
        /// </summary>
        ushort[] betCounts = new ushort[] { 1, 2, 5, 10 };
        PCustomDataType.PJobDuelVs curJobDuelVs;
        byte curSection;
        byte curJob;

        public override string url
        {
            get
            {
                return "UI/JobDuel/JobDuelBetView.assetbundle";
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 377;
            }
        }
        protected override void Init()
        {
            // Clears the mode's shared table cache so that rows from an earlier opening are not
            // reused.
            Singleton<JobDuelMode>.Instance.VsTable.Clear();
            FindInChild<Button>("btn_close").onClick = (o) =>
            {
                CloseView();
            };

            FindInChild<UIWidgetContainer>("rule").onClick = (o) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };

            var grid = FindInChild<UIGrid>("job");
            Singleton<JobDuelMode>.Instance.InitHeadTab(grid, OnSelectJob);

            var list = FindInChild<Transform>("list");
            foreach (Transform child in list)
            {
                // A child whose name is not a number makes uint.Parse throw, so every child under
                // "list" needs a numeric name.
                items[uint.Parse(child.name)] = new JobDuelBetItem(child.gameObject, OnVsItemSelect);
            }
            labAllDiam = FindInChild<UILabel>("allDiam");
            labCurDiam = FindInChild<UILabel>("diam");
            labBetCount = FindInChild<UILabel>("betCount");
            btn_bet = FindInChild<Button>("btn_bet");
            btn_bet.onClick = OnBet;
            btn_bet.isEnabled = false;

            labCountdown = FindInChild<UILabel>("countdown");
            NGUITools.SetActive(labCountdown, false);

            btn_left = FindInChild<Button>("betCount/btnLeft");
            btn_left.onClick = OnLeft;
            btn_left.isEnabled = false;
            btn_right = FindInChild<Button>("betCount/btnRight");
            btn_right.onClick = OnRight;
            btn_right.isEnabled = false;

            Singleton<JobDuelMode>.Instance.InitJobDuelTab(FindInChild<UIGrid>("function"), OnSectionChange);
        }

        /// <summary>
        /// Steps the stake up and stops at the last entry. The cost is price[3 - type] times the
        /// stake, so type 1 with stake 5 shows price[2] * 5. The button is enabled only while a
        /// priced matchup is selected, so curJobDuelVs is set here.
        /// </summary>
        void OnRight(GameObject go)
        {
            betCountIndex++;
            if(betCountIndex >= betCounts.Length)
            {
                betCountIndex = betCounts.Length - 1;
            }
            labBetCount.text = betCounts[betCountIndex].ToString();
            var price = BaseDataMgr.instance.GetDataById<SysPriceVo>(4805).diam;
            labCurDiam.text = (price[3 - curJobDuelVs.type] * betCounts[betCountIndex]).ToString();
        }

        /// <summary>
        /// Mirrors OnRight: steps down, stops at index 0, and shows the same cost formula.
        /// </summary>
        void OnLeft(GameObject go)
        {

            betCountIndex--;
            if (betCountIndex < 0)
            {
                betCountIndex = 0;
            }
            labBetCount.text = betCounts[betCountIndex].ToString();
            var price = BaseDataMgr.instance.GetDataById<SysPriceVo>(4805).diam;
            labCurDiam.text = (price[3 - curJobDuelVs.type] * betCounts[betCountIndex]).ToString();
        }

        /// <summary>
        /// Recomputes the cost with the same formula as the stepper and puts it, with the opponent
        /// name, into an NGUI color-tagged prompt. The Bet request is sent only from the confirm
        /// callback.
        /// </summary>
        void OnBet(GameObject go)
        {
            if (curJobDuelVs == null)
                return;
            var needDiam = BaseDataMgr.instance.GetDataById<SysPriceVo>(4805).diam[3 - curJobDuelVs.type] * betCounts[betCountIndex];
            ConfirmMgr.Instance.ShowOkCancelAlert2(
                string.Format(LanguageManager.GetWord("JobDuelBetView_100"),
                "[FED600]"+ needDiam + "[-]",
                "[09C600]" + curJobDuelVs.name + "[-]"),
                "JOB_DUEL_BET",  
                () =>
                {
                    Singleton<JobDuelControl>.Instance.Bet(curJob, curSection, curJobDuelVs.type, curJobDuelVs.index, betCounts[betCountIndex]);
                }
            );
        }

        /// <summary>
        /// Runs when a slot's toggle turns on, or when a refilled slot is still toggled. The
        /// total-bet label resets to "0" until the SeeTotalBet reply arrives as code 9. A cleared
        /// slot passes null data, which disables every control.
        /// </summary>
        void OnVsItemSelect(JobDuelBetItem it)
        {
            curJobDuelVs = it.data;
            labAllDiam.text = "0";

            // Betting is open only for a selected priced matchup (type above 0) with state 1 while
            // the event is in the finals betting phase; the countdown is shown under the same rule.
            bool enable = curJobDuelVs != null && curJobDuelVs.type > 0 && curJobDuelVs.state == 1 && Singleton<JobDuelMode>.Instance.state == JobDuelState.finalsBet;
            btn_bet.isEnabled = enable;
            NGUITools.SetActive(labCountdown, enable);
            // Slots with type 0 show no cost and request no total, since no price column applies
            // to them.
            if (curJobDuelVs != null && curJobDuelVs.type > 0)
            {
                var price = BaseDataMgr.instance.GetDataById<SysPriceVo>(4805).diam;
                labCurDiam.text = (price[3 - curJobDuelVs.type] * betCounts[betCountIndex]).ToString();
                Singleton<JobDuelControl>.Instance.SeeTotalBet(curJob, curSection, curJobDuelVs.type, curJobDuelVs.index);
            }
            btn_left.isEnabled = btn_right.isEnabled = curJobDuelVs != null && curJobDuelVs.type > 0;
        }

        /// <summary>
        /// A table is requested only after both a job and a section are chosen, as each handler
        /// waits for the other value to be nonzero. Switching either one resets the mode's page to
        /// 0.
        /// </summary>
        void OnSectionChange(byte section)
        {
            curSection = section;
            Singleton<JobDuelMode>.Instance.Page = 0;
            if (curJob > 0)
            {
                Singleton<JobDuelControl>.Instance.GetVsTable(curJob, curSection);
            }
        }

        void OnSelectJob(byte job)
        {
            curJob = job;
            labAllDiam.text = "0";
            Singleton<JobDuelMode>.Instance.Page = 0;
            if (curSection > 0)
            {
                Singleton<JobDuelControl>.Instance.GetVsTable(curJob, curSection);
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<JobDuelMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<JobDuelMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        /// <summary>
        /// Code 1 drops the cache and refetches the current pairing. Code 7 delivers a table and
        /// redraws the bet markers after it. Code 8 redraws the markers alone. Code 9 carries the
        /// selected matchup's total bet.
        /// </summary>
        void dataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 1)
            {
                Singleton<JobDuelMode>.Instance.VsTable.Clear();
                Singleton<JobDuelControl>.Instance.GetVsTable(curJob, curSection);
                return;
            }
            if (code == 7)
            {
                var VsTable = (Dictionary<int, List<PCustomDataType.PJobDuelVs>>)param;
                UpdateVsTabe(VsTable);
                // Must follow UpdateVsTabe, because SetData hides each slot's bet marker and only
                // this call shows the markers again.
                UpdateVsBet(Singleton<JobDuelMode>.Instance.VsBet);
                return;
            }
            if(code == 8)
            {
                UpdateVsBet(Singleton<JobDuelMode>.Instance.VsBet);
                return;
            }
            if(code == 9)
            {
                // Ignored when nothing is selected or the type is above 3.
                if (curJobDuelVs == null || 3 - curJobDuelVs.type < 0) return;
                labAllDiam.text = param.ToString();
                return;
            }
        }

        /// <summary>
        /// Does nothing, not even clearing, when the table has no entry for the current job and
        /// section. Otherwise it empties all slots before refilling them, so slots missing from the
        /// new list stay blank.
        /// </summary>
        public void UpdateVsTabe(Dictionary<int, List<PCustomDataType.PJobDuelVs>> VsTable)
        {
            int index = Singleton<JobDuelMode>.Instance.GetVsTableIndex(curJob, curSection);
            if (!VsTable.ContainsKey(index))
                return;
            foreach (var it in items.Values)
            {
                it.Clear();
            }
            // The selection is dropped with the slots; a refilled toggled slot selects again.
            curJobDuelVs = null;
            btn_bet.isEnabled = btn_left.isEnabled = btn_right.isEnabled = false;
            NGUITools.SetActive(labCountdown, false);
            var tp = VsTable[index];
            foreach (var vs in tp)
            {
                // For example, type 2 with index 3 fills the slot named "23". A pair without a
                // matching child throws KeyNotFoundException.
                items[vs.type * 10u + vs.index].SetData(vs);
            }
        }

        /// <summary>
        /// Shows markers only for entries with betTimes above 0. It never hides markers, so stale
        /// ones are removed only by the Clear or SetData calls in UpdateVsTabe.
        /// </summary>
        public void UpdateVsBet(Dictionary<int, List<PCustomDataType.PJobDuelBet>> VsBet)
        {
            int index = Singleton<JobDuelMode>.Instance.GetVsTableIndex(curJob, curSection);
            if (!VsBet.ContainsKey(index))
                return;

            var tp = VsBet[index];
            foreach (var vs in tp)
            {
                items[vs.type * 10u + vs.index].SetBet(vs);
            }
        }

        public override void Update()
        {
            // Whole seconds left in the mode's current state, truncated. At zero or below the
            // label keeps its last text.
            var cd =  (int)(Singleton<JobDuelMode>.Instance.stateEndTime - Time.realtimeSinceStartup);
            if (cd > 0)
            {
                labCountdown.text = TimeUtil.GetCountdown(cd);
            }
        }
    }

    /// <summary>
    /// Binds one grid slot's labels and toggle to a matchup and its bet count. The owning view is
    /// notified through onClick.
    /// </summary>
    class JobDuelBetItem
    {
        UILabel labName;
        UILabel labServer;
        UILabel labBet;
        UIToggle toggle;
        Action<JobDuelBetItem> onClick;
        public PCustomDataType.PJobDuelVs data;
        public JobDuelBetItem(GameObject obj, Action<JobDuelBetItem> onClick)
        {
            this.onClick = onClick;
            labName = obj.FindInChild<UILabel>("name");
            labServer = obj.FindInChild<UILabel>("server");
            labBet = obj.FindInChild<UILabel>("bet");
            NGUITools.SetActive(labBet, false);
            toggle = obj.GetComponent<UIToggle>();
            // Fires only when the toggle turns on, so turning it off leaves the selection
            // unchanged.
            toggle.onStateChange = s =>
            {
                if (s)
                {
                    onClick(this);
                }
            };
            Clear();
		}
		
		public void SetData(PCustomDataType.PJobDuelVs data)
		{
			this.data = data;
			labName.text = data.name;
			labServer.text = "S" + data.serverId;
			// Reselecting a slot that is still toggled after a refresh restores the view's
			// selection, which UpdateVsTabe had dropped.
			if(toggle.value)
			{
				onClick(this);
			}
            NGUITools.SetActive(labBet, false);
        }
		
		public void SetBet(PCustomDataType.PJobDuelBet bet)
        {
            if(bet.betTimes > 0)
            {
                labBet.text = bet.betTimes.ToString();
                NGUITools.SetActive(labBet, true);
            }
        }
		
		public void Clear()
		{
			// After this, data is null, so selecting the slot makes the view disable betting.
			labName.text = labServer.text = null;
			NGUITools.SetActive(labBet, false);
			data = null;
		}
    }
}
