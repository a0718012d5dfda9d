#pragma warning disable 0693
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class TrumpSkillTipsView : com.game.module.test.BaseView<TrumpSkillTipsView>
{
	private UILabel lab_Active;
	private UILabel skillname;
	private UILabel grade;
	private UILabel skillxg;
	private UILabel lab_title;

	private UISprite touxiang;
	
	private uint m_SkillID;
	private bool m_Active;
	private bool m_IsNormal;
	
	private com.game.data.SysSkillBaseVo m_SkillVo;

	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_get_isDestroy;
	private static XLua.DelegateBridge __Hotfix0_get_url;
	private static XLua.DelegateBridge __Hotfix0_get_layerType;
	private static XLua.DelegateBridge __Hotfix0_Init;
	private static XLua.DelegateBridge __Hotfix0_OpenView;
	private static XLua.DelegateBridge __Hotfix0_RegisterUpdateHandler;
	private static XLua.DelegateBridge __Hotfix0_CancelUpdateHandler;
	private static XLua.DelegateBridge __Hotfix0_DataUpdated;
	private static XLua.DelegateBridge __Hotfix0_HandleAfterOpenView;
	private static XLua.DelegateBridge __Hotfix0_UpdateInfo;
	
	public TrumpSkillTipsView()
	{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
		if (_c__Hotfix0_ctor == null)
			return;
		
		_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		
		return;
#endif
	}
	
	public override bool isDestroy
	{
		get
		{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
			if (__Hotfix0_get_isDestroy != null)
				return __Hotfix0_get_isDestroy.__Gen_Delegate_Imp34(this);
#endif
			return true;
		}
	}
	
	public override string url
	{
		get
		{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
			if (__Hotfix0_get_url != null)
				return __Hotfix0_get_url.__Gen_Delegate_Imp31(this);
#endif
			return "UI/Tips/TrumpTips/TrumpSkillTipsView.assetbundle";
		}
	}
	
	public override com.game.module.test.ViewLayer layerType
	{
		get
		{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
			if (__Hotfix0_get_layerType != null)
				return __Hotfix0_get_layerType.__Gen_Delegate_Imp33(this);
#endif
			return com.game.module.test.ViewLayer.TopUILabyer;
		}
	}
	
	protected override void Init()
	{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
		if (__Hotfix0_Init != null)
		{
			__Hotfix0_Init.__Gen_Delegate_Imp16(this);
			
			return;
		}
#endif
		
		FindInChild<UIWidgetContainer>("mask").onClick = 
			(UnityEngine.GameObject e)=>
		{
			CloseView ();};
		((UIWidgetContainer)FindInChild<Button>("close")).onClick = 
			(UnityEngine.GameObject e)=>
		{
			CloseView ();};

		lab_title = FindInChild<UILabel> ("title/lab_title");
		lab_Active = FindInChild<UILabel>("touxiang/activated");
		skillname = FindInChild<UILabel> ("touxiang/skillname");
		grade = FindInChild<UILabel> ("touxiang/grade");
		touxiang = FindInChild<UISprite> ("touxiang");
		skillxg = FindInChild<UILabel> ("attr/Grid/item");
	}
	
	public void OpenView(uint skillid,bool isNormal,bool active = true)
	{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
		if (__Hotfix0_OpenView != null)
		{
			__Hotfix0_OpenView.__Gen_Delegate_Imp148(this,skillid, isNormal, active);
			
			return;
		}
#endif
		m_IsNormal = isNormal;
		m_SkillID = skillid;
		m_Active = active;
		OpenView();
	}
	
	
	public override void RegisterUpdateHandler()
	{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
		if (__Hotfix0_RegisterUpdateHandler != null)
		{
			__Hotfix0_RegisterUpdateHandler.__Gen_Delegate_Imp16(this);
			
			return;
		}
#endif
	}
	
	public override void CancelUpdateHandler()
	{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
		if (__Hotfix0_CancelUpdateHandler != null)
		{
			__Hotfix0_CancelUpdateHandler.__Gen_Delegate_Imp16(this);
			
			return;
		}
#endif
	}
	
	public override void DataUpdated(object sender, int code)
	{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
		if (__Hotfix0_DataUpdated != null)
		{
			__Hotfix0_DataUpdated.__Gen_Delegate_Imp44(this, sender,code);
			
			return;
		}
#endif
	}
	
	protected override void HandleAfterOpenView()
	{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
		if (__Hotfix0_HandleAfterOpenView != null)
		{
			__Hotfix0_HandleAfterOpenView.__Gen_Delegate_Imp16(this);
			
			return;
		}
#endif
		UpdateInfo();
	}
	
	public void UpdateInfo()
	{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
		if (__Hotfix0_UpdateInfo != null)
		{
			__Hotfix0_UpdateInfo.__Gen_Delegate_Imp16(this);
			
			return;
		}
#endif
		m_SkillVo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysSkillBaseVo>(m_SkillID);
		if (m_IsNormal)
		{
			lab_title.text = LanguageManager.GetWord ("TrumpSkillTipsView_100");
		}
		else 
		{
			lab_title.text = LanguageManager.GetWord ("TrumpSkillTipsView_200");
		}
		
		if(m_Active)
		{
			lab_Active.text = LanguageManager.GetWord ("TrumpSkillTipsView_300");
		}
		else
		{
			lab_Active.text = LanguageManager.GetWord ("TrumpSkillTipsView_500");
		}
		
 		touxiang.atlas = com.game.module.test.Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("SkillIcon");
		touxiang.spriteName = m_SkillVo.icon.ToString();
		((UIWidget)touxiang).width = 60;
		((UIWidget)touxiang).height = 60;
		skillname.text = m_SkillVo.name;
		grade.text = LanguageManager.GetWord ("TrumpSkillTipsView_400")+m_SkillVo.skill_lvl;
		skillxg.text = m_SkillVo.desc;
	}
}
