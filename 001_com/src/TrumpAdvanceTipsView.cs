#pragma warning disable 0693
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class TrumpAdvanceTipsView : com.game.module.test.BaseView<TrumpAdvanceTipsView>
{
	private UILabel m_title1;
	private UILabel m_text1;
	private UILabel m_text12;
	private UILabel m_title2;
	private UILabel m_text2;
	private UILabel m_text22;
	private UILabel m_title3;
	private UILabel m_text3;
	private UILabel m_text33;
	private ulong sumPoint;
	private ulong point;

	public System.Collections.Generic.Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> temattr;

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
	private static XLua.DelegateBridge __Hotfix0_UpdatePoint;
	private static XLua.DelegateBridge __Hotfix0_UpdateAdvanceAttr;
	private static XLua.DelegateBridge __Hotfix0_UpdateTrumpAttr;

	public TrumpAdvanceTipsView()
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
			return "UI/Tips/TrumpTips/TrumpAdvanceTipsView.assetbundle";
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
		FindInChild<UIWidgetContainer>("mask").onClick=
			(UnityEngine.GameObject e)=>
		{
			CloseView();
		}
		;
		((UIWidgetContainer)FindInChild<Button>("close")).onClick=
			(UnityEngine.GameObject e)=>
		{
			CloseView();
		}
		;
		m_title1 = FindInChild<UILabel>("attr/lab_title1");
		m_text1=FindInChild<UILabel>("attr/lab_text1");
		m_text12=FindInChild<UILabel>("attr/lab_text12");
		m_title2=FindInChild<UILabel>("attr/lab_title2");
		m_text2=FindInChild<UILabel>("attr/lab_text2");
		m_text22=FindInChild<UILabel>("attr/lab_text22");
		m_title3=FindInChild<UILabel>("attr/lab_title3");
		m_text3=FindInChild<UILabel>("attr/lab_text3");
		m_text33=FindInChild<UILabel>("attr/lab_text33");
	}
	
	public void OpenView(uint skillid,bool isNormal)
	{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
		if (__Hotfix0_OpenView != null)
		{
			__Hotfix0_OpenView.__Gen_Delegate_Imp114(this,skillid, isNormal);
			
			return;
		}
#endif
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
		UpdateAdvanceAttr();
		UpdateTrumpAttr();
		UpdatePoint();
	}

	private void UpdatePoint()
	{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
		if (__Hotfix0_UpdatePoint != null)
		{
			__Hotfix0_UpdatePoint.__Gen_Delegate_Imp16(this);
			
			return;
		}
#endif
		sumPoint = 0;
		foreach (com.game.vo.TrumpVo trumpVo in com.game.module.test.Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.AllTrumps)
		{
			sumPoint += trumpVo.pTrump.fightPoint;
		}
		temattr = Com.Game.Module.Trump.TrumpAdvancetipsMode.AllAttr (0, null, null, null);
		point = com.game.consts.GoodsConst.CalcTrumpFightPoint(com.game.module.test.Singleton<Com.Game.Module.Trump.TrumpAdvanceView>.Instance.temattr, false);

		m_text33.text = LanguageManager.GetWord ("TrumpAdvanceTipsView_600") + sumPoint;
		m_text3.text=LanguageManager.GetWord ("TrumpAdvanceTipsView_700")+point+LanguageManager.GetWord ("TrumpAdvanceTipsView_800")+ (point +sumPoint);
	}

	private void UpdateAdvanceAttr()
	{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
		if (__Hotfix0_UpdateAdvanceAttr != null)
		{
			__Hotfix0_UpdateAdvanceAttr.__Gen_Delegate_Imp16(this);
			
			return;
		}
#endif
		string attSting1 = LanguageManager.GetWord("TrumpAdvanceTipsView_200");
		string attSting = string.Empty;
		string attSting3 = string.Empty;
		
		int attrTipsCurrentIndex = 0;
		var pTrumpAdvanceInfo = com.game.module.test.Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.m_CurTrumpAdvanceInfo;
		com.game.data.SysTrumpAdvance trumpAdvanceInfo = com.game.module.test.Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.GetTrumpAdvanceInfo(pTrumpAdvanceInfo.lvl);
		com.game.data.SysItemVo configATV = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>((uint)trumpAdvanceInfo.aptitude_max[0]);
		var sysItemATVList = com.game.utils.StringUtils.GetArrayStringToInt2(configATV.attr);
		com.game.data.SysItemVo configGrowing = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>((uint)trumpAdvanceInfo.grow_max[0]);
		int[] grow = com.game.utils.StringUtils.GetArrayStringToInt(configGrowing.attr);
		var arrays = pTrumpAdvanceInfo.lvl != 10 ?
			com.game.module.test.Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.GetTrumpAttrList(pTrumpAdvanceInfo.lvl)[pTrumpAdvanceInfo.star - 1] : 
				com.game.module.test.Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.GetTrumpAttrList(pTrumpAdvanceInfo.lvl)[0];
		foreach (PCustomDataType.PKeyValue itemKV in arrays)
		{
			float attr = itemKV.val;
			//计算资质
			for (int j = 0; j < sysItemATVList.Length; j++)
			{
				if (sysItemATVList[j][0] == itemKV.key)
				{
					attr += (long)pTrumpAdvanceInfo.talent * sysItemATVList[j][1] + (float)pTrumpAdvanceInfo.grow * (grow[0] / 10000f) * (float)pTrumpAdvanceInfo.talent * sysItemATVList[j][1];
				}
		 	}
			//计算装备加成

			for (int i = 0; i < com.game.module.test.Singleton<Com.Game.Module.Trump.TrumpEquipMode>.Instance.PetEquipList.Count; i++)
			{
				var itemData = com.game.module.test.Singleton<Com.Game.Module.Trump.TrumpEquipMode>.Instance.PetEquipList[i];
				var EquipVo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysEquipVo>(itemData.goodsId);
				if (EquipVo.extra_attr.Length > 0)
                {
					if (EquipVo.extra_attr[0][0] == itemKV.key )
                   {
						attr += (float)EquipVo.extra_attr[0][2]+ itemData.star* ((float)EquipVo.extra_attr[0][2]*0.2f);
                   }
				}
			}

			if (attrTipsCurrentIndex++ % 2 == 0)
			{
				attSting = attSting + Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById(
						(Assets.Scripts.com.game.consts.PropertyConst)itemKV.key) + "：";
				attSting += VoUtils.GetAttrValue(itemKV.key, 0, (uint)attr);
				attSting += "\n";
			}
			else
			{
				attSting3 = attSting3 + Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById(
						(Assets.Scripts.com.game.consts.PropertyConst)itemKV.key) + "：";
				attSting3 += VoUtils.GetAttrValue(itemKV.key, 0, (uint)attr);
				attSting3 += "\n";
			}
		}

		m_title1.text = attSting1;
		m_text1.text = attSting.Length == 0 ? LanguageManager.GetWord("TrumpAdvanceTipsView_300") : attSting;
		m_text12.text = attSting3;
	}
	
	private void UpdateTrumpAttr()
	{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
		if (__Hotfix0_UpdateTrumpAttr != null)
		{
			__Hotfix0_UpdateTrumpAttr.__Gen_Delegate_Imp16(this);
			
			return;
		}
#endif
		//所有宠物的属性
		string attSting1 = string.Empty, attSting = string.Empty, attSting3 = string.Empty;
		int attrTipsCurrentIndex = 0;
		//宠物属性集合
		System.Collections.Generic.Dictionary<uint, uint> dicTempAttr = new System.Collections.Generic.Dictionary<uint, uint>();
		//宠物属性加成
		foreach (com.game.vo.TrumpVo trumpVo in com.game.module.test.Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.AllTrumps)
		{			      		
			var SysTrumpStar = Com.Game.Module.Trump.TrumpLogic.GetSysTrumpStarByID ((int)trumpVo.pTrump.trumpId,trumpVo.pTrump.star);
			foreach (PCustomDataType.PKeyValue itemKV in trumpVo.pTrump.train)
			{
				if (dicTempAttr.ContainsKey(itemKV.key))
				{
					var factor = VoUtils.GetFactor(itemKV.key);
					uint tempKeyVal = uint.Parse(VoUtils.GetAttrValue(itemKV.key, 0, (uint)(itemKV.val * factor)));
					dicTempAttr[itemKV.key] += (tempKeyVal + (uint)(tempKeyVal * (SysTrumpStar.plus / 10000f)));
				}
				else
				{
					var factor = VoUtils.GetFactor(itemKV.key);				
					uint trainKeyVal = uint.Parse(VoUtils.GetAttrValue(itemKV.key, 0, (uint)(itemKV.val * factor)));
					dicTempAttr[itemKV.key] = trainKeyVal + (uint)(trainKeyVal * (SysTrumpStar.plus / 10000f));
				}
			}
		}
		attSting1 = LanguageManager.GetWord("TrumpAdvanceTipsView_400");
		
		foreach (System.Collections.Generic.KeyValuePair<uint, uint> itemKV in dicTempAttr)
		{
			//奇偶值各输出text组件
			if (attrTipsCurrentIndex++ % 2 == 0)
			{
				attSting = attSting + Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById(
						(Assets.Scripts.com.game.consts.PropertyConst)itemKV.Key) + "：";
				attSting += VoUtils.GetAttrValue(itemKV.Key, 0, itemKV.Value);
				attSting += "\n";
			}
			else
			{
				attSting3 = attSting3 + Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById(
						(Assets.Scripts.com.game.consts.PropertyConst)itemKV.Key) + "：";
				attSting3 += VoUtils.GetAttrValue(itemKV.Key, 0, itemKV.Value);
				attSting3 += "\n";
			}
		}
		
		m_title2.text=attSting1;
		m_text2.text = attSting.Length == 0 ? LanguageManager.GetWord("TrumpAdvanceTipsView_500") : attSting;
		m_text22.text=attSting3;
	}
}
