#pragma warning disable 0693
namespace Assets.Scripts.com.game.module.Tips {
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using global::com.game.utils;
	using global::com.game.module.test;
	using Com.Game.Module.Trump;
	using Com.Game.Module.Manager;
		
	internal class TrumpTipsView : global::com.game.module.test.BaseView<TrumpTipsView>
	{
		public global::com.game.vo.TrumpVo trumpVo;
		private UILabel txtTitle;
		private UILabel txtName;
		private UILabel txtSkillName;
		private UILabel txtSkillDesc;
		private UILabel txtFightPoint;
		private UILabel txtLv;
		private UISprite spTrumpType;
		private GameObject headGo = null;
		private Button btnClose;
		private UISprite tipsbg;
		//羁绊列表
		public List<global::com.game.vo.TrumpVo> trumpVOList = new List<global::com.game.vo.TrumpVo>();
		private GameObject trumpGO = null;
		
		private GameObject trumpItemTemp = null;
		private UIGrid trumpGrid = null;
		//记录((羁绊))Item的列表
		public List<GameObject> trumpItemList = new List<GameObject>();

		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_get_url;
		private static XLua.DelegateBridge __Hotfix0_get_IsAdaptive;
		private static XLua.DelegateBridge __Hotfix0_get_layerType;
		private static XLua.DelegateBridge __Hotfix0_Init;
		private static XLua.DelegateBridge __Hotfix0_HandleAfterOpenView;
		private static XLua.DelegateBridge __Hotfix0_openViewByTrumpId;
		private static XLua.DelegateBridge __Hotfix0_openViewByTrumpVo;
		private static XLua.DelegateBridge __Hotfix1_openViewByTrumpVo;
		private static XLua.DelegateBridge __Hotfix2_openViewByTrumpVo;
		private static XLua.DelegateBridge __Hotfix3_openViewByTrumpVo;
		private static XLua.DelegateBridge __Hotfix0_CloseView;
		private static XLua.DelegateBridge __Hotfix1_CloseView;
		private static XLua.DelegateBridge __Hotfix0_GetPanelWidth;
		private static XLua.DelegateBridge __Hotfix0_GetPanelHeight;

		public TrumpTipsView()
		{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
			if (_c__Hotfix0_ctor == null)
				return;
			
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			
			return;
#endif
		}
		
		public override string url
		{
			get
			{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
				if (__Hotfix0_get_url != null)
					return __Hotfix0_get_url.__Gen_Delegate_Imp31(this);
#endif
				return "UI/Tips/TrumpTips/TrumpTipsView.assetbundle";
			}
		}
		
		public override bool IsAdaptive
		{
			get
			{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
				if (__Hotfix0_get_IsAdaptive != null)
					return __Hotfix0_get_IsAdaptive.__Gen_Delegate_Imp34(this);
#endif
				return true;
			}
		}

		public override global::com.game.module.test.ViewLayer layerType
		{
			get
			{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
				if (__Hotfix0_get_layerType != null)
					return __Hotfix0_get_layerType.__Gen_Delegate_Imp33(this);
#endif
				return global::com.game.module.test.ViewLayer.TopUILabyer;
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
			this.headGo = NGUITools.FindChild (this.gameObject, "window/top/head");
			this.tipsbg = base.FindInChild<UISprite>("window/bg/diban");
			this.txtTitle = base.FindInChild<UILabel>("window/bg/title");
			this.txtName = base.FindInChild<UILabel>("window/top/name");
			this.txtFightPoint = base.FindInChild<UILabel>("window/top/label_power_value");
			this.txtSkillName = base.FindInChild<UILabel>("window/skill/name");
			this.txtSkillDesc = base.FindInChild<UILabel>("window/skill/desc");
			this.spTrumpType = base.FindInChild<UISprite> ("window/top/typeIcon");
			this.txtLv=base.FindInChild<UILabel> ("window/top/head/lv");
			this.btnClose = base.FindInChild<Button>("window/btn_close");			
			((UIWidgetContainer)this.btnClose).onClick = this.CloseView;
			((UIWidgetContainer)this.btnClose).SetActive(false);
			((UIWidgetContainer)base.FindInChild<UIWidgetContainer>("mask")).onClick += this.CloseView;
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
			((UIWidgetContainer)this.btnClose).SetActive(this.popupRule == global::Com.Game.Module.Tips.PopupRule.B_ManualRule);
			this.txtName.text = TrumpLogic.GetPetName(this.trumpVo.pTrump.trumpId);
			this.txtFightPoint.text = this.trumpVo.fight.ToString ();
			this.txtLv.text = string.Empty;
			string str = string.Empty;
			foreach (global::com.game.vo.TrumpNormalSkillVo current in this.trumpVo.normalSkillList)
			{
				global::com.game.data.SysSkillBaseVo skillInfo = current.skillInfo;
				str = str + skillInfo.name + "：\n" + skillInfo.desc + "\n";
			}
			this.txtSkillName.text = LanguageManager.GetWord("TrumpTipsView_100");
			this.txtSkillDesc.text = str;
			this.txtTitle.text = LanguageManager.GetWord("TrumpTipsView_300");
			for (int i = 1; i <= 7; i++)
			{
				base.FindChild("window/top/stars/" + i).SetActive(i <= 0);
			}
			global::com.game.module.test.Singleton<ItemManager>.Instance.InitItemToObj (this.headGo, this.trumpVo.trumpId, 2, null);
			NGUITools.FindInChild<UISprite>(this.headGo, "pzk").spriteName = "frame_item_O";
			//宠物战斗力
			ulong trumpTotalPoint = this.trumpVo.fight;
			this.trumpGO = base.FindChild ("window/trump");
			this.trumpGO.SetActive (this.trumpVOList.Count > 0);
			if (this.trumpVOList != null && this.trumpVOList.Count > 0)
			{
				this.tipsbg.height = 435;
				this.trumpGrid = base.FindInChild<UIGrid> ("window/trump/grid");
				this.trumpItemTemp = base.FindChild ("window/trump/grid/item");
				this.trumpItemTemp.SetActive (false);
				//生成"羁绊项"，添加到 滚动视图中
				foreach (var trumpVo0 in this.trumpVOList) 
				{
					var itemGo = NGUITools.AddChild(this.trumpGrid.gameObject,this.trumpItemTemp);
					itemGo.SetActive (true);
					var trumpContainer = NGUITools.AddMissingComponent<TrumpContainer>(itemGo).initContainer(0.5f);
					trumpContainer.setTrumpVO (trumpVo0, true);
					this.trumpItemList.Add (itemGo);
					
					//各宠物战斗力求和
					trumpTotalPoint += trumpVo0.fight;
				}
				//显示宠物总战斗力
				this.txtFightPoint.text = trumpTotalPoint +"";
				this.trumpGrid.Reposition ();
			} 
			else
			{
				this.tipsbg.height = 384;
			}
		}
		
		public void openViewByTrumpId(uint trumpId, global::Com.Game.Module.Tips.PopupRule rule,float clickX = 0f, float clickY = 0f)
		{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
			if (__Hotfix0_openViewByTrumpId != null)
			{
				__Hotfix0_openViewByTrumpId.__Gen_Delegate_Imp1240(this,trumpId, rule, clickX, clickY);
				
				return;
			}
#endif
			this.popupRule = rule;
			this.trumpVo = TrumpLogic.CreateTrumpVo (trumpId, (byte)1, (byte)0, (byte)0);
			
			this.SetClickWorldPos(clickX, clickY);
			this.OpenView();
		}

		public void openViewByTrumpVo(global::com.game.vo.TrumpVo trumpVo, global::Com.Game.Module.Tips.PopupRule rule,float clickX = 0f, float clickY = 0f)
		{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
			if (__Hotfix0_openViewByTrumpVo != null)
			{
				__Hotfix0_openViewByTrumpVo.__Gen_Delegate_Imp1242(this,trumpVo, rule, clickX, clickY);
				
				return;
			}
#endif
			this.popupRule = rule;
			this.trumpVo = trumpVo;
			this.SetClickWorldPos(clickX, clickY);
			this.OpenView();
		}
		
		public void openViewByTrumpVo(PCustomDataType.PTrump ptrump, global::Com.Game.Module.Tips.PopupRule rule,float clickX = 0f, float clickY = 0f)
		{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
			if (__Hotfix1_openViewByTrumpVo != null)
			{
				__Hotfix1_openViewByTrumpVo.__Gen_Delegate_Imp1242(this,ptrump, rule, clickX, clickY);
				
				return;
			}
#endif
			this.popupRule = rule;
			this.trumpVo = TrumpLogic.CreateTrumpVo (ptrump);
			this.SetClickWorldPos(clickX, clickY);
			this.OpenView();
		}
		
		public void openViewByTrumpVo(LingBaoGroupItemVO groupItem, global::Com.Game.Module.Tips.PopupRule rule,float clickX = 0f, float clickY = 0f)
		{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
			if (__Hotfix2_openViewByTrumpVo != null)
			{
				__Hotfix2_openViewByTrumpVo.__Gen_Delegate_Imp1242(this,groupItem, rule, clickX, clickY);
				
				return;
			}
#endif
			this.popupRule = rule;
			trumpVo = global::com.game.module.test.Singleton<TrumpChoiceMode>.Instance.getTrumpVoById (groupItem.lingbaoID, groupItem.groupType);
			
			this.trumpVOList.Clear ();
			//需要生成的宠物列表
			if (groupItem.trumpIDList.Count > 0) 
			{
				foreach (var temp in groupItem.trumpIDList)
				{
					var itemTrump = global::com.game.module.test.Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(temp,groupItem.groupType);
					this.trumpVOList.Add(itemTrump);
				}
			}
			this.SetClickWorldPos(clickX, clickY);
			this.OpenView();
		}
		
		public void openViewByTrumpVo(PCustomDataType.PTrumpSetSnapshot pTrumpSetSnapshot, global::Com.Game.Module.Tips.PopupRule rule,float clickX = 0f, float clickY = 0f)
		{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
			if (__Hotfix3_openViewByTrumpVo != null)
			{
				__Hotfix3_openViewByTrumpVo.__Gen_Delegate_Imp1242(this,pTrumpSetSnapshot, rule, clickX, clickY);
				
				return;
			}
#endif
			this.popupRule = rule;
			trumpVo = global::Com.Game.Module.Trump.TrumpLogic.CreateTrumpVo (pTrumpSetSnapshot.petSnapshot);
			
			this.trumpVOList.Clear ();
			this.SetClickWorldPos(clickX, clickY);
			this.OpenView();
		}

		private void CloseView(GameObject go)
		{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
			if (__Hotfix0_CloseView != null)
			{
				__Hotfix0_CloseView.__Gen_Delegate_Imp29(this, go);
				
				return;
			}
#endif
			this.CloseView();
		}

		public override void CloseView()
		{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
			if (__Hotfix1_CloseView != null)
			{
				__Hotfix1_CloseView.__Gen_Delegate_Imp16(this);
				
				return;
			}
#endif
			this.trumpVOList.Clear();
			foreach (GameObject current in this.trumpItemList)
			{
				current.transform.parent = null;
				UnityEngine.Object.Destroy(current);
			}
			this.trumpItemList.Clear();
			base.CloseView();
		}
				

		public override float GetPanelWidth()
		{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
			if (__Hotfix0_GetPanelWidth != null)
				return __Hotfix0_GetPanelWidth.__Gen_Delegate_Imp54(this);
#endif
			return (float)this.tipsbg.width;
		}

		public override float GetPanelHeight()
		{
#if (UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_PSP2 || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_WINRT || UNITY_WEBGL || UNITY_SERVER || UNITY_HTC) && !XLUA_GENERAL
			if (__Hotfix0_GetPanelHeight != null)
				return __Hotfix0_GetPanelHeight.__Gen_Delegate_Imp54(this);
#endif
			return (float)this.tipsbg.height + 20f;
		}
	}
}
