/*
 * Drives the battle overlay for a team-copy map: a three-row damage ranking with letter grades and
 * a countdown label with two star sprites. TryOpen opens it only on team-copy maps.
 * HandleAfterOpenView reads two time thresholds from the map's evaluation string, which UpdateTime
 * then compares with the elapsed time. The ranking is filled from TeamCopyMode.damageList on
 * update code 5. When TeamCopyMode reports a robot teammate, Update instead refills the ranking
 * from ListDamages about once a second.
 */
namespace Com.Game.Module.TeamCopy {
    using System;
    using System.Collections.Generic;
    using com.game;
    using com.game.module.test;
    using com.game.vo;
    using UnityEngine;
    using Proto;
    using com.game.module.map;
    using com.game.module.battle;
    using com.game.module.fight.arpg;
    using com.game.module.SystemData;
    using com.game.data;
    using com.game.utils;
    using Com.Game.Utils;
	using Com.Game.Module;
    using XLua;

    public class TeamCopyTipsView : BaseView<TeamCopyTipsView>, BattleViewNode, IView {

        private List<UISprite> sprStars;

        private UILabel[] labTopList;

        private UILabel[] labDamageList;
        
        private Button btnLeft;

        private GameObject container;

        private UILabel lab_time;

        private bool isOpen = true;
		private string[] str;
		private int time0;
		private int time1;
		private int time;
		private int useTime;
		private float maxTime = 240f;
		private float changeTime;
		
        
        public TeamCopyTipsView() {//构造
            this.sprStars = new List<UISprite>();
        }

        
        public override ViewLayer layerType {
            get {
                return ViewLayer.NoneLayer;
            }
        }
        
        
        protected override void Init() {
            btnLeft = this.FindInChild<Button>("btnLeft");
            container = FindChild("container");
            // FunctionMenuSwitch gets isOpen by reference, so the open or closed state of the
            // container is kept in this field between clicks.
            btnLeft.onClick = o => {
                FunctionMenuSwitch(container, ref isOpen, btnLeft);
            };

            this.labTopList = new UILabel[3];
            this.labDamageList = new UILabel[3];
            // Rows are found at container/list/1 to 3, and their labels start empty.
            for(int i = 0; i < 3; i++) {
                this.labTopList[i] = this.FindInChild<UILabel>("container/list/" + (i + 1) + "/name");
                this.labTopList[i].text = null;
                this.labDamageList[i] = this.FindInChild<UILabel>("container/list/" + (i + 1) + "/num");
                this.labDamageList[i].text = null;
            }
			lab_time = FindInChild<UILabel> ("container/time");
			for(int i=0;i<2;i++){
				sprStars.Add (FindInChild<UISprite>("container/stars/"+i));
			}
        }

		protected override void HandleAfterOpenView ()
		{
			// Drops the first and last characters of evaluation and splits the rest on commas. For
			// example, "{90,180}" gives time0 = 90 and time1 = 180.
			str = MapParser.Instance.MapVo.evaluation.Remove(MapParser.Instance.MapVo.evaluation.Length-1).Remove(0,1).Split(",".ToCharArray());
			time0 = int.Parse(str[0]);
			time1 = int.Parse(str[1]);
			lab_time.text = string.Empty;
			// Both stars are reset to "star02" on every opening.
			useTime = MapParser.Instance.MapVo.duration-(MapMode.EndTimestamp-ServerTime.Instance.Timestamp);
			sprStars[1].spriteName = "star02";
			sprStars[0].spriteName = "star02";
			changeTime = 0f;
			UpdateDamageList();
		}

		/// <summary>
		/// Elapsed time is the map duration minus lefttime, clamped at 0. For example, with
		/// duration 300, lefttime 200 and thresholds 90 and 180, the elapsed time is 100, which is
		/// past time0. The first star switches to "star01", and the label counts down 80 seconds to
		/// time1, with 1 as its second argument.
		/// </summary>
		public void UpdateTime(int lefttime){
			if(lab_time == null){
				return;
			}
			time = MapParser.Instance.MapVo.duration;//当前副本总时间
			useTime = time-lefttime;//已经用的时间
			if(useTime < 0 ){
				useTime = 0;
			}
			// Past time1 both stars are switched and a fixed message replaces the countdown.
			if(useTime > time1){
				lab_time.text = LanguageManager.GetWord("MaterialsCopyBattleView_200");
				sprStars[1].spriteName = "star01";
				sprStars[0].spriteName = "star01";
			}else if(useTime > time0){
				lab_time.text = string.Format(LanguageManager.GetWord("MaterialsCopyBattleView_100"),TimeUtil.GetTimeMmss(time1-useTime),1);
				sprStars[0].spriteName = "star01";
			}else{
				lab_time.text = string.Format(LanguageManager.GetWord("MaterialsCopyBattleView_100"),TimeUtil.GetTimeMmss(time0-useTime),2);
			}
		}

        public override void RegisterUpdateHandler() {
            Singleton<TeamCopyMode>.Instance.dataUpdated += UpdateTeamcopyHandler;
        }

        public override void CancelUpdateHandler() {
            Singleton<TeamCopyMode>.Instance.dataUpdated -= UpdateTeamcopyHandler;
        }

        private void UpdateTeamcopyHandler(object sender, int code) {
            // Only update code 5 refreshes the ranking.
            if(code != 5) {
                return;
            }
            UpdateDamageList();
        }

        private void UpdateDamageList() {
            double allDamage = 0;
            // The total is summed over the whole list, while only the first three entries are
            // shown, in the order stored in damageList.
            foreach(var p in Singleton<TeamCopyMode>.Instance.damageList) {
                allDamage += p.damage;
            }
            for(int i = 0; i < 3; i++) {
                if(i < Singleton<TeamCopyMode>.Instance.damageList.Count) {
                    var pmd = Singleton<TeamCopyMode>.Instance.damageList[i];
                    this.labTopList[i].text = pmd.name;
                    this.labDamageList[i].text = string.Format("{0}  {1}", pmd.damage, getRateColor(GetRate(pmd.damage, allDamage)));
                }
                else {
                    this.labTopList[i].text = null;
                    this.labDamageList[i].text = null;
                }
            }
        }
        /// <summary>
        /// Maps a share of the total damage to a rank from 4 to 1. For example, 300 of 1000 is 0.3,
        /// which gives 3. When both values are 0, the ratio is NaN, every comparison fails and the
        /// rank is 1.
        /// </summary>
        byte GetRate(float damage, double AllDamage)
        {
            if ((damage / AllDamage) >= 0.5)
            {
                return 4;
            }
            if ((damage / AllDamage) >= 0.3f)
            {
                return 3;
            }
            if ((damage / AllDamage) >= 0.1f)
            {
                return 2;
            }
            return 1;
        }
        //颜色转换
        string getRateColor(byte rateNum)
        {
            switch (rateNum)
            {
                case 4:
                    return "[FED600]S[-]";
                case 3:
                    return "[dc36ff]A[-]";
                case 2:
                    return "[009CED]B[-]";
                default:
                    return "[09C600]C[-]";
            }
        }

        public override void Update()
        {
            // changeTime is set one second ahead after each pass, so the ranking is rebuilt at
            // most about once per second.
            if (Time.time > changeTime)
            {
                if (Singleton<TeamCopyMode>.Instance.IsTeammateRobot())
                {
                    List<CacheDamageVo> list = Singleton<TeamCopyMode>.Instance.ListDamages;
                    if (list.Count != 0)
                    {
                        double allDamages = 0;
                        //排序
                        list.Sort((a, b) => { return -a.DamageAll.CompareTo(b.DamageAll);});

                        foreach (CacheDamageVo damageVo in list)
                        {
                            allDamages += damageVo.DamageReal;
                        }
                        //显示前三
                        for (int i = 0; i < 3 && i < list.Count; i++)
                        {
                            CacheDamageVo vo = list[i];
                            labTopList[i].text = vo.Name;
                            labDamageList[i].text = string.Format("{0}  {1}", vo.DamageReal, this.getRateColor(GetRate((float)vo.DamageReal, allDamages)));
                        }
                    }

                }
                changeTime = Time.time + 1;
            }
        }

        /// <summary>
        /// Used by the battle view to decide whether this overlay applies. On a team-copy map it
        /// opens the top view, this view and the camera view, then returns true; otherwise it
        /// closes this view and returns false.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (Singleton<TeamCopyMode>.Instance.IsTeamCopyMap())
            {
                battle.OpenTopView();  
                OpenView();
                Singleton<ChangeCamaraTORView>.Instance.OpenView();
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }
    }
}
