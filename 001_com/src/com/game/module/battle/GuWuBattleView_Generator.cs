/*
 * Holds data received for a map and shows it as a button with a rate and a countdown. On open, the
 * view hides both widgets and asks MapControl for the data of the current map. When MapMode raises
 * code 40005 with a GuWuVO, the widgets appear, the countdown starts from vo.time and the button
 * shows the rate. Update then counts down once per second until it reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.module.map;

namespace com.game.module.battle
{
    public class GuWuVO
    {
        public uint hurtRate;
        public int time;
        public uint mapID;
        public bool isUpdate;
        public List<PCustomDataType.PMapEmbrave> list;
    }

    public class GuWuBattleView : BaseView<GuWuBattleView>, BattleViewNode, IView
    {
        private Button btn_guwu;
        private UILabel lab_time;
        private GuWuVO vo;
        private int guwuNum;
        /// <summary>
        /// Countdown in seconds. It is 80 until a GuWuVO replaces it, and -1 once it has run out.
        /// </summary>
        private int durationTime = 80;
        private float lastTime;

        protected override void Init()
        {
            btn_guwu = FindInChild<Button>("btn_guwu");
            btn_guwu.onClick = OnGuWuClick;
            lab_time = FindInChild<UILabel>("lab_time");
        }

        protected override void HandleAfterOpenView()
        {
            ShowView(false);
            Singleton<MapControl>.Instance.RequestGuWuInfo(MapParser.Instance.MapVo.id);
        }

        private void ShowView(bool val)
        {
            btn_guwu.SetActive(val);
            NGUITools.SetActive(lab_time, val);
        }

        private void OnGuWuClick(GameObject go)
        {
        }

        public override void Update()
        {
            // Ticks at most once per second and only while the label is shown. lastTime starts at
            // 0, so the first tick waits until Time.time passes 1.
            if (durationTime >= 0 && lab_time.gameObject.activeInHierarchy && Time.time - lastTime > 1f)
            {
                lastTime = Time.time;
                lab_time.text = string.Format("{0}s", durationTime);
                // At zero the button reads 0% and the label hides; the decrement then leaves -1,
                // which stops further ticks.
                if (durationTime == 0)
                {
                    btn_guwu.label.text = LanguageManager.GetWord("GuWuBattleView_700") + "0%";
                    NGUITools.SetActive(lab_time, false);
                }
                else
                {
                    NGUITools.SetActive(lab_time, true);
                }
                durationTime--;
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam += DataHandlerParm;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam -= DataHandlerParm;
        }

        private void DataHandlerParm(object sender, int code, object param)
        {
            if (code == 40005)
            {
                vo = param as GuWuVO;
                ShowView(true);
                durationTime = vo.time;
                // The rate is divided by 100, so a hurtRate of 1500 shows as 15%.
                btn_guwu.label.text = LanguageManager.GetWord("GuWuBattleView_700") + vo.hurtRate / 100f + "%";
            }
        }

        public bool TryOpen(BattleView battle)
        {
            // Always reports false, without opening the view.
            return false;
        }
    }
}
