/*
 * Shows the star maze activity panel: a pooled list of maze rows and a countdown to the activity's
 * end. Init wires the close and rule buttons, hides the panel and requests the maze info. The
 * reply is handled in dataUpdatedWithParam, which fills one StarMazeItem per entry and stores the
 * end time in actTimes. Update then redraws the countdown label at most once per second from that
 * stored end time.
 */
using UnityEngine;
using com.game.module.test;
using com.game.utils;

namespace com.game.module.StarMaze
{
    class StarMazeActivityView : BaseView<StarMazeActivityView>
    {
        private UILabel lab_countDown;
        private ItemAsynCreater itemList;
        /// <summary>
        /// Next realtime at which Update may redraw the countdown; starting at -1 makes the first
        /// Update after opening redraw at once.
        /// </summary>
        private float lastUpdateDownCountTime = -1;
        /// <summary>
        /// Absolute end time on the realtimeSinceStartup clock, in seconds; it stays 0 until the
        /// first info message, so the countdown shows empty until then.
        /// </summary>
        private float actTimes;

        public override string url
        {
            get { return "UI/StarMazeActivity/StarMazeActivityView.assetbundle"; }
        }

        override public ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        
        public override bool isDestroy
        {
            get { return  true ; }
        }

        public override int panelID
        {
            get { return 158; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) => { CloseView(); };
            
            FindInChild<UIWidgetContainer>("rule").onClick = (go) =>
            {
                Public.Rules.RulesView.instance.ShowWindow(panelID);
            };

            lab_countDown = FindInChild<UILabel>("lab_countDown");
            itemList = FindChild("panel/grid").AddMissingComponent<ItemAsynCreater>();
            itemList.itemTemplete = FindChild("panel/grid/item");
            
            // The panel is hidden and the info request is sent; the rows arrive later through
            // dataUpdatedWithParam with code 1002.
            this.gameObject.SetActive(false);
            Singleton<StarMazeControl>.Instance.GetMazeInfo();
        }
        
        public override void RegisterUpdateHandler()
        {
            Singleton<StarMazeMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }
        
        public override void CancelUpdateHandler()
        {
            Singleton<StarMazeMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        private void dataUpdatedWithParam(object sender, int code, object param)
        {

            if (code == 1002)
            {
                //初始界面
                Proto.StarMazeActivityInfoMsg_74_8 msg = ((Proto.StarMazeActivityInfoMsg_74_8)param);
                var list = msg.list;
                
                for (int i=0;i<list.Count;i++)
                {
                    var info = list[i];
                    // Row i is taken from the pool by index and given i so it can alternate its
                    // background; Reposition below lays out the grid once all rows are filled.
                    var item = itemList.GetPoolItem<StarMazeItem>(i);
                    item.setInfo(info,i);
                }

                // remainTime becomes an absolute end time, e.g. 90 received at realtime 10 gives
                // actTimes 100.
                actTimes = Time.realtimeSinceStartup + msg.remainTime;

                lab_countDown.text = GetDownCountStr();

                itemList.Reposition();
            }


            
        }
        
        public override void Update()
        {
            if (!IsOpened)
                return;
            if (Time.realtimeSinceStartup > lastUpdateDownCountTime && lab_countDown != null)
            {
                lab_countDown.text = GetDownCountStr();
                lastUpdateDownCountTime = Time.realtimeSinceStartup + 1.0f;
            }
        }
        
        public string GetDownCountStr()
        {
            // Truncates the seconds left: at realtime 40.7 with actTimes 100 this gives 59, while
            // zero or less yields an empty label.
            int overTime = (int)(actTimes - Time.realtimeSinceStartup) ;
            if (overTime <= 0)
            {
                return string.Empty;
            }
            return (TimeUtil.GetTimeHhmmss2(overTime));
        }
        
    }
}
