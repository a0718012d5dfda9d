/*
 * Shows the red tower battle overlay: player count or collection progress in the title label,
 * score in the second label and a countdown in the third. TryOpen opens it only on a red tower
 * map, HandleAfterOpenView asks the server for the activity status, and DataUpdatedWithParm routes
 * each RedTowerMode update code to the matching label. Update ticks the countdown about once per
 * second while TimeUpdate is set.
 */
using com.game.Public.Confirm;
using UnityEngine;
using Com.Game.Module.Copy;
using com.game;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.module.battle;

namespace Assets.Scripts.com.game.module.RedTower
{
    public class RedTowerFightView : BaseView<RedTowerFightView>, BattleViewNode
    {
        private UILabel lbl_integral; //积分
        private UILabel lbl_title;
        private UILabel lbl_time;     //时间

        private bool TimeUpdate = false;
        /// <summary>
        /// Seconds left, taken from the status payload and decremented by showTime.
        /// </summary>
        private int time_end;  //活动时间
        private float nextShowTipsTime = 0;
        /// <summary>
        /// These texts are looked up once, when the view object is constructed.
        /// </summary>
        private string startStr = LanguageManager.GetWord("RedTowerFightView_500");
        private string str2 = LanguageManager.GetWord("RedTowerFightView_600"); // 活动即将结束
        private byte curState = 0;
        public RedTowerFightView()
        {

        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            lbl_title = FindInChild<UILabel>("txt1");
            lbl_integral = FindInChild<UILabel>("txt2");
            lbl_time = FindInChild<UILabel>("txt3");
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<RedTowerMode>.Instance.request88_1();
        }

        public override void RegisterUpdateHandler()
        {
            // The mode is a singleton, so this subscription must be undone in CancelUpdateHandler
            // or the handler keeps running for a closed view.
            Singleton<RedTowerMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParm;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RedTowerMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParm;
        }

        public void DataUpdatedWithParm(object sender, int code, object param)
        {
            if (code == Singleton<RedTowerMode>.Instance.UPDATE_INFO)
            {
                uint[] t = param as uint[];
                // Only state 0 starts the countdown; any other state hides the time label, but
                // time_end is overwritten either way.
                time_end = (int)t[1];
                if (t[0] == 0)
                {
                    curState = 0;
                    TimeUpdate = true;
                    NGUITools.SetActive(lbl_time, true);
                }
                else
                {
                    NGUITools.SetActive(lbl_time, false);
                }
                
            }
            else if(code==Singleton<RedTowerMode>.Instance.UPDATE_MAPPlayerCount)
            {
                // param must be a boxed byte here and a boxed uint for UPDATE_score, because
                // unboxing a value as any other type throws InvalidCastException.
                byte count = (byte)param;
                updateMapPlayerCount(count);
            }
            else if (code == Singleton<RedTowerMode>.Instance.UPDATE_TASK)
            {
                uint[] t = param as uint[];
                updateTaskInfo(t[0],(short)t[1],(short)t[2]);
            }
            else if (code == Singleton<RedTowerMode>.Instance.UPDATE_score)
            {
                updateIntegralInfo((uint)param);
            }
        }
        //玩家人数
        private void updateMapPlayerCount(byte count)
        {
            // Player count and task progress both write lbl_title, so whichever update arrived
            // last is shown.
            lbl_title.text = LanguageManager.GetWord("RedTowerFightView_100") + count;
        }
        //怪物采集信息
        private void updateTaskInfo(uint monsterId, short curCount, short sum)
        {
            SysMonsterVo sysM = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterId);

            // For example, current 2 of 5 appends （2/5） after the monster name.
            lbl_title.text = LanguageManager.GetWord("RedTowerFightView_200") + sysM.name + string.Format(" （{0}/{1}）", curCount, sum) + "[-]";
        }

        private void updateIntegralInfo(uint score)
        {
            lbl_integral.text = LanguageManager.GetWord("RedTowerFightView_300") + score;
        }


        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.isRedTower)
            {
                OpenView();
                return true;
            }
            return false;
        }


        public void SetObjects(Button stop,UILabel _topTimeLabel)
        {
            stop.onClick = delegate(GameObject o)
            {
                // Quitting needs confirmation, and only the confirm callback calls ApplyQuitCopy.
                ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("RedTowerFightView_400"), "SELECT_ONE", delegate()
                {
                    Singleton<CopyMode>.Instance.ApplyQuitCopy(false,0,0,0);
                });
            };
        }


        public override void Update()
        {
            // Gating on Time.time limits the tick to once per elapsed second rather than once per
            // frame.
            if (Time.time > nextShowTipsTime && TimeUpdate)
            {
                nextShowTipsTime = Time.time + 1;
                showTime();
            }
        }

        private void showTime()
        {
            // Decrementing before drawing means 125 displays as 02 minutes 04 seconds. There is no
            // hour field, so 3700 shows 61 minutes 39 seconds.
            time_end--;
            if (time_end <= 0)
            {
                // At zero the tick stops and a fixed 00:00:00 stays until a new status update
                // restarts it.
                TimeUpdate = false;
                lbl_time.text = "[FF0001]00:00:00[-]";
                return;
            }
            int minute = time_end / 60;
            int second = time_end % 60;
            TimeUpdate = true;
            lbl_time.text = (str2 + string.Format("{0:D2}", minute) + LanguageManager.GetWord("RedTowerFightView_700") + string.Format("{0:D2}", second) + LanguageManager.GetWord("RedTowerFightView_800"));
        }
    }
}
