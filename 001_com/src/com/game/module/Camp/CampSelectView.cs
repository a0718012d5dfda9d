/*
 * Lets the player pick a camp: clicking the left or right area stores 1 or 2 in i_camp and shows
 * the tangpai or yanpai panel, while the default state shows a reward item instead. A confirm
 * button on either panel sends i_camp through CampControl.Send115_2, and btn_none sends 0. If MeVo
 * still has no camp ten seconds after opening and the player has not clicked anything,
 * SelectRandom also sends 0. CampMode then raises dataUpdated with code 2, and SelectAfter
 * switches to the panel matching MeVo.instance.campGroup, hides its buttons and closes the view
 * ten seconds later. The isOperationMyself flag on CampMode is the state shared between the click
 * handlers and the timed fallback.
 */
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.module.Task;
using com.game.manager;
using com.game.vo;

namespace Com.Game.Module.Camp
{
	class CampSelectView : BaseView<CampSelectView>
	{		
		public override string url
		{
			get
			{
				return "UI/Camp/CampSelectView.assetbundle";
			}
		}

		public override int panelID
		{
			get
			{
				return 299;
			}
		}

		public override bool IsShowMoney
		{
			get { return false; }
		}


		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override ViewType viewType
		{
			get
			{
				return ViewType.CityView;
			}
		}

		public override bool waiting
		{
			get
			{
				return true;
			}
		}


		public override bool isDestroy
		{
			get { return true; }
		}

		/// <summary>
		/// Side chosen on screen: 0 before any side is picked, 1 for left/tangpai, 2 for
		/// right/yanpai; it is also the value sent on confirm.
		/// </summary>
		byte i_camp;

	    private UIWidgetContainer m_left;
        private UIWidgetContainer m_right;

        private GameObject bg;
        private GameObject yanpai;
        private GameObject tangpai;
        private GameObject item;
        private Button btn_confirm_L;
        private Button btn_confirm_R;
        private Button btn_calloff_L;
        private Button btn_calloff_R;
        private Button btn_close;



        protected override void Init()
        {
            i_camp = 0;
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = (go) => { this.CloseView(); };
            // The close button stays hidden until SelectAfter shows it, so it cannot be used
            // before a camp result arrives.
            btn_close.gameObject.SetActive(false);
            m_left = FindInChild<UIWidgetContainer>("select/left");
            m_right = FindInChild<UIWidgetContainer>("select/right");
            m_left.onClick = (go) =>
            {
                i_camp = 1;
                // Marks that the player acted, which turns the ten-second SelectRandom fallback
                // into a no-op.
                Singleton<CampMode>.Instance.isOperationMyself = true;
                UpdateCamp();
            };
            m_right.onClick = (go) =>
            {
                i_camp = 2;
                Singleton<CampMode>.Instance.isOperationMyself = true;
                UpdateCamp();
            };

            bg = FindChild("select/bg");
            yanpai = NGUITools.FindChild(bg, "yanpai");
            tangpai = NGUITools.FindChild(bg, "tangpai");


            btn_confirm_L = FindInChild<Button>("select/bg/tangpai/btn_confirm");
            btn_confirm_R = FindInChild<Button>("select/bg/yanpai/btn_confirm");
            btn_calloff_L = FindInChild<Button>("select/bg/tangpai/btn_calloff");
            btn_calloff_R = FindInChild<Button>("select/bg/yanpai/btn_calloff");

            // Both confirm buttons share one handler, so what gets sent is whatever side i_camp
            // last held, not which panel the button sits on.
            btn_confirm_L.onClick = btn_confirm_R.onClick = OnConfirm;
            btn_calloff_L.onClick = btn_calloff_R.onClick = OnCallOff;

            // Sends 0 directly without a confirm step; the panels only change once CampMode
            // reports code 2.
            FindInChild<Button>("btn_none").onClick = (go) =>
            {
                Singleton<CampMode>.Instance.isOperationMyself = true;
                i_camp = 0;
                Singleton<CampControl>.Instance.Send115_2(i_camp);
            };


            item = FindChild("item");
            initItem();

            // With i_camp at 0 this shows the reward item and hides the camp panels.
            UpdateCamp();
        }


        /// <summary>
        /// 随机分配阵营
        /// </summary>
        private void SelectRandom()
        {
            // Runs once from the timer set in HandleAfterOpenView; it sends only if the player has
            // no camp yet and has not clicked a side or btn_none.
            if (MeVo.instance.campGroup == 0 && Singleton<CampMode>.Instance.isOperationMyself == false)
            {
                i_camp = 0;
                Singleton<CampControl>.Instance.Send115_2(i_camp);
            }
        }

        private void initItem()
        {
            // Trailer entry 8 supplies the reward; reward[0] is used as the goods id and reward[1]
            // as the count, so the array needs at least two entries.
            var data = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(8);
            uint[] reward = data.reward;
            var item = NGUITools.AddMissingComponent<ItemContainer>(this.item).initContainer();
            item.setGoods(reward[0], 0);
            item.setItemCount(reward[1],true,false);
            item.updateGoodsSprite(true);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<CampMode>.Instance.dataUpdated += UpdateGoodsHandler; 
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CampMode>.Instance.dataUpdated -= UpdateGoodsHandler;
        }

        void UpdateGoodsHandler(object sender, int code)
        {
            // Only code 2 is handled; other CampMode updates are ignored here.
            if (code == 2)
            {
                SelectAfter();
            }
        }

        private void SelectAfter()
        {
            item.SetActive(false);
            bg.SetActive(true);
            btn_close.gameObject.SetActive(true);
            // The panel follows MeVo.instance.campGroup rather than i_camp, so it reflects the
            // camp the server applied; a value other than 1 or 2 leaves both panels as they are
            // and sets no close timer.
            if (MeVo.instance.campGroup == 1)
            {
                tangpai.SetActive(true);
                yanpai.SetActive(false);
                NGUITools.FindInChild<UILabel>(tangpai, "Label").text = LanguageManager.GetWord("CampSelectView_100");
                btn_confirm_L.gameObject.SetActive(false);
                btn_calloff_L.gameObject.SetActive(false);
                // Closes the view ten seconds after the result is shown.
                vp_Timer.In(10, CloseView);
            }
            else if(MeVo.instance.campGroup == 2)
            {
                tangpai.SetActive(false);
                yanpai.SetActive(true);
                NGUITools.FindInChild<UILabel>(yanpai, "Label").text = LanguageManager.GetWord("CampSelectView_200");
                btn_confirm_R.gameObject.SetActive(false);
                btn_calloff_R.gameObject.SetActive(false);
                vp_Timer.In(10, CloseView);
            }

        }

	    /// <summary>
	    /// Walking and auto-tasking are paused while choosing and restored on close.
	    /// </summary>
	    // Opened from the trailer, with no arguments to take.
	    public void OpenView(object[] args)
	    {
	        OpenView();
	    }

	    protected override void HandleAfterOpenView()
	    {
	        MeVo.instance.Controller.StopWalk(true);
            // Schedules the fallback ten seconds after opening; by then the player may already
            // have acted or received a camp, in which case it sends nothing.
            vp_Timer.In(10, SelectRandom);
	        Singleton<TaskModel>.Instance.isAutoTask = false;
	    }

	    protected override void HandleBeforeCloseView()
	    {
	        // Auto-tasking is switched back on at every close, whatever camp was chosen.
	        Singleton<TaskModel>.Instance.isAutoTask = true;
	    }


        private void OnConfirm(GameObject go)
        {
			
            Singleton<CampControl>.Instance.Send115_2(i_camp); //确认阵营
        }
        private void OnCallOff(GameObject go)
        {
            // Returns to the reward view; i_camp keeps its last side until another area is
            // clicked.
            item.SetActive(true);
            bg.SetActive(false);
        }


        private void UpdateCamp()
        {
            // Values other than 0, 1 and 2 match no case and leave the display unchanged.
            switch (i_camp)
            {
                case 0:
                    bg.SetActive(false);
                    item.SetActive(true);
                    break;
                case 1:
                    bg.SetActive(true);
                    tangpai.SetActive(true);
                    yanpai.SetActive(false);
                    item.SetActive(false);
                    break;
                case 2:
                    bg.SetActive(true);
                    tangpai.SetActive(false);
                    yanpai.SetActive(true);
                    item.SetActive(false);
                    break;
            }
        }

    }
}
