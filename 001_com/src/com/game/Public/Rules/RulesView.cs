/*
 * Shows one shared rules popup whose body comes either from a caller-supplied string or from a
 * config record looked up by panel id. Each ShowWindow overload stores its arguments and then
 * calls OpenView. On the first open, OpenView loads the prefab asynchronously and builds the view,
 * and Init fills it. Later opens reactivate the view, put the scroll area back where it was at
 * creation, and refill it. Closing hides the view, clears Text and Title, and runs the close
 * callback once.
 */
using UnityEngine;
using com.game.manager;
using com.game.module;
using com.game.Public;

namespace com.game.Public.Rules
{
	/// <summary>
	/// 规则说明面板
	/// </summary>
	public class RulesView
	{
		#region 变量
		// 资源
		protected static GameObject viewPrefab;
		protected GameObject gameObject;
		protected Button btnClose;
		protected UILabel labTips;
		protected UILabel labTitle;
        private UISprite bg;

		/// <summary>
		/// Clip offset and world position of the tip scroll view, captured in Init and restored on
		/// every reopen so previously scrolled text starts from its initial position.
		/// </summary>
		private Vector2 Initpos = Vector2.zero;
		private Vector3 InitScrollPos = Vector3.zero;
		private UIScrollView tipScrollview;
		private UIPanel scrollPanel;

		#endregion

		public RulesView ()
		{


		}

		protected static string url
        {
            get { return "UI/Rules/RulesView.assetbundle"; }
        }

		public bool visible
		{
			get { return (null != gameObject) ? gameObject.activeSelf : false; }
			set { if(null != gameObject) gameObject.SetActive(value); }
		}
			
		private int _panelId;
		public int PanelId
		{
			get { return _panelId; }
			set { _panelId = value; }
		}

		private string _title;
		public string Title
		{
			get{ return _title;}
			set{ _title = value;}
		}

		private string _text;
		public string Text
		{
			get{ return _text;}
			set{ _text = value;}
		}

		private ClosedCallback _viewClosedCallback;
		public ClosedCallback ViewClosedCallback
		{
			get{ return _viewClosedCallback;}
			set{ _viewClosedCallback = value;}
		}
		#region 方法
		protected virtual void Init()
		{
			UIPanel p = this.gameObject.GetComponent<UIPanel>();
			p.depth = 60001;//置于所有界面最上层

			this.btnClose = NGUITools.FindInChild<Button> (this.gameObject, "btn_close");
			this.labTips = NGUITools.FindInChild<UILabel> (this.gameObject, "tip/tip");
			this.labTitle = NGUITools.FindInChild<UILabel> (this.gameObject, "title_bg/title");
			this.bg = NGUITools.FindInChild<UISprite>(this.gameObject,"bg");
            tipScrollview = NGUITools.FindInChild<UIScrollView>(this.gameObject,"tip");
            // The "tip" child must carry both a UIScrollView and a UIPanel, otherwise the next
            // line fails; the panel's clip offset is what scrolls.
            scrollPanel = tipScrollview.GetComponent<UIPanel>();
            Initpos = scrollPanel.clipOffset;
            InitScrollPos = tipScrollview.gameObject.transform.position;
			
			this.btnClose.onClick = this.CloseOnClick;
			// Fills the labels on first creation; an existing view is refilled by OpenView
			// instead.
			UpdateInfo();
		}

		protected void UpdateInfo()
		{
			// Cleared first so that a missing record, or a rules value of "0", shows an empty body
			// rather than the previous text.
			labTips.text = string.Empty;
			if(Text!=null&&Text.Length>0)
			{
				labTips.text = Text;
				labTitle.text = Title;
			}else
			{
				com.game.data.SysGuideLimitVo sys = BaseDataMgr.instance.GetDataById<com.game.data.SysGuideLimitVo>((uint)PanelId);
				if(sys!=null && sys.rules!="0")
				{
					labTips.text = sys.rules;
				}
				if (string.IsNullOrEmpty(Title))
				{
					labTitle.text = LanguageManager.GetWord("RulesView_100");//说明
				}
				else
				{
					labTitle.text = Title;
				}
			}
            // The background follows the label but is capped: a 200-high label gives 370 < 450, so
            // the height is 350; a 300-high label gives 470, so the height is 450.
            bg.height = labTips.height + 170 >= 450 ? 450 : labTips.height + 150;
			SetToLayerTopUI();
		}
		/// <summary>
		/// 临时变到TopUI面板
		/// </summary>
		protected void SetToLayerTopUI()
		{
			NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("TopUI"));
		}

		protected void CloseOnClick(GameObject go)
		{
			CloseView();
		}
		#endregion
        #region 界面展示与关闭
        /// <summary>
        /// 通过参数设置字符串样式玩法规则
        /// </summary>
        /// <param name="title"></param>
        /// <param name="content"></param>
		/// <param name="callback"></param>
        public void ShowWindow(string title, string content,ClosedCallback callback = null)
        {
            this.Title = title;
            this.Text = content;
            
			this.ViewClosedCallback = callback;
            this.OpenView();
        }
		/// <summary>
		/// 玩法规则 使用配置表
		/// </summary>
		/// <param name="title"></param>
		/// <param name="panel"></param>
		public void ShowWindow(string title,int panel,ClosedCallback callback = null)
		{
			this.Title = title;
			this.PanelId = panel;
			this.ViewClosedCallback = callback;
			this.OpenView();
		}
		/// <summary>
		/// 用配置表  title用默认值
		/// </summary>
		/// <param name="panel"></param>
		public void ShowWindow(int panel,ClosedCallback callback = null)
		{
			this.PanelId = panel;
			this.ViewClosedCallback = callback;
			this.OpenView();
		}
        #endregion
        #region
        protected virtual void LoadViewCallBack(GameObject prefab)
		{
			// Only the first prefab to arrive is stored and instantiated; if viewPrefab is already
			// set, no view is created here.
			if(null == viewPrefab)
			{
				viewPrefab = prefab;
				this.CreateView();
			}
			//如果界面已经存在，直接切换
			SetToLayerTopUI();
		}

		protected virtual void CreateView()
		{
            // Init must run after this line, because it searches the children of the new instance.
            this.gameObject = NGUITools.AddChild(ViewTree.go, viewPrefab);
            this.gameObject.SetActive(true);
            this.Init();
		}

		protected virtual void LoadView()
		{
			if(null == viewPrefab)
			{
				AssetManager.Instance.LoadAsset<GameObject>(RulesView.url, this.LoadViewCallBack);
			}
			else
			{
				this.CreateView();
			}
		}

		protected virtual void OpenView()//显示界面
		{
			if (null == this.gameObject)
			{
				this.LoadView();
			}
			else
			{
				this.gameObject.SetActive(true);
                scrollPanel.clipOffset = Initpos;
                tipScrollview.gameObject.transform.position = InitScrollPos;
				this.UpdateInfo();
			}
		}

		protected virtual void CloseView()//关闭界面
		{
			// Clearing these makes the next config-based open use the default title unless a title
			// is passed; PanelId keeps its value.
			Text = null;
			Title = null;
			this.gameObject.SetActive(false);
			if(ViewClosedCallback != null)
			{
				// Cleared after it runs, so each ShowWindow's callback fires at most once.
				ViewClosedCallback();//回调操作
				ViewClosedCallback = null;
			}
		}
        #endregion
		public static RulesView instance = new RulesView();
	}
}
