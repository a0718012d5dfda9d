/*
 * Drives the panel shown on ZiFu maps in one of two modes, chosen when it opens. The self mode has
 * buttons that open the log, attack and refine views. The fight mode shows both sides' names, head
 * icons, levels and pet HP rows. Each pet row is named by its pet id, so HP refreshes from MeVo
 * events and from enemy TrumpVo events find their data by parsing that name. Update also ticks
 * ZiFuFightHelpClass every frame. After openResultView, Update quits the copy and closes the view
 * three seconds later.
 */
namespace Assets.Scripts.com.game.module.ZiFu
{
	using global::com.game.module.test;
	using global::com.game.vo;
	using global::com.game.module.battle;
	using System;
	using System.Collections.Generic;
	using Com.Game.Module.Copy;
	
	
	internal class ZiFuCopyTipsView : global::com.game.module.test.BaseView<ZiFuCopyTipsView>, BattleViewNode, global::com.game.module.test.IView
	{
		
		private UnityEngine.GameObject selfUiGo;
		
		private UnityEngine.GameObject fightUigo;
		
		private Button btnDefense;
		
		private Button btnAttack;
		
		private Button btnRefine;
		
		private UILabel txtResult;
		
		private UnityEngine.GameObject danluTopInfo;
		
		private UnityEngine.GameObject bottomGo;
		
		private UnityEngine.GameObject refineTipsGo;
		
		private UnityEngine.GameObject defenseTipsGo;
		
		private UILabel txtTime;
		
		private UISlider slider;
		
		private UILabel txtName1;
		
		private UILabel txtName2;
		
		private UISprite headIcon1;
		
		private UISprite headIcon2;
		
		private UIGrid petGrid1;
		
		private UIGrid petGrid2;
		
		private UnityEngine.GameObject petGrid1ItemTemplate;
		
		private UnityEngine.GameObject petGrid2ItemTemplate;
		
		private UnityEngine.GameObject selectGo;
		
		/// <summary>
		/// Rows of the player's pet grid in display order, rebuilt by showPetList and walked by
		/// UpdateMePetHP to refresh HP.
		/// </summary>
		private System.Collections.Generic.List<UnityEngine.GameObject> petGoList1;
		
		/// <summary>
		/// Rows of the enemy's pet grid, rebuilt by showPetList and walked by EnemyPetDataUpdate.
		/// </summary>
		private System.Collections.Generic.List<UnityEngine.GameObject> petGoList2;
		
		/// <summary>
		/// Game time at which the result auto-quit fires; 0 means no quit is pending.
		/// openResultView sets it, and Update and HandleBeforeCloseView clear it.
		/// </summary>
		private float quitTime;
		
		public override global::com.game.module.test.ViewLayer layerType
		{
			get
			{
				return global::com.game.module.test.ViewLayer.NoneLayer;
			}
		}
		
		public override bool isDestroy
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Every widget is looked up by a fixed path under the view root, so each field depends on
		/// the prefab keeping that node name. Both head icons get the CommonIcon atlas here, so
		/// later code only sets sprite names. The child named 0 in each pet grid serves as the
		/// clone template.
		/// </summary>
		protected override void Init()
		{
			this.petGoList1 = new System.Collections.Generic.List<UnityEngine.GameObject>();
			this.petGoList2 = new System.Collections.Generic.List<UnityEngine.GameObject>();
			this.selfUiGo = this.FindChild("self");
			this.fightUigo = this.FindChild("fight");
			this.bottomGo = this.FindChild("self/bottom");
			this.btnDefense = this.FindInChild<Button>("self/bottom/btn_defense");
			this.btnAttack = this.FindInChild<Button>("self/bottom/btn_attack");
			this.btnRefine = this.FindInChild<Button>("self/bottom/btn_refine");
			this.refineTipsGo = this.FindChild("self/bottom/btn_refine/tips");
			this.defenseTipsGo = this.FindChild("self/bottom/btn_defense/tips");
			this.danluTopInfo = this.FindChild("self/danluTopInfo");
			this.slider = this.FindInChild<UISlider>("self/danluTopInfo/slider");
			this.txtTime = this.FindInChild<UILabel>("self/danluTopInfo/num");
			this.btnDefense.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnDefenseClick);
			this.btnAttack.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnAttackClick);
			this.btnRefine.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnRefineClick);
			this.txtResult = this.FindInChild<UILabel>("fight/result");
			// The result label stays hidden until openResultView shows it.
			NGUITools.SetActive(this.txtResult, false);
			this.txtName1 = this.FindInChild<UILabel>("fight/topLeft/role/name");
			this.txtName2 = this.FindInChild<UILabel>("fight/topRight/role/name");
			this.headIcon1 = this.FindInChild<UISprite>("fight/topLeft/role/icon_touxiang");
			this.headIcon2 = this.FindInChild<UISprite>("fight/topRight/role/icon_touxiang");
			UIAtlas commonAtlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
			this.headIcon1.atlas = commonAtlas;
			this.headIcon2.atlas = commonAtlas;
			this.petGrid1 = this.FindInChild<UIGrid>("fight/topLeft/pet");
			this.petGrid2 = this.FindInChild<UIGrid>("fight/topRight/pet");
			this.petGrid1ItemTemplate = this.FindChild("fight/topLeft/pet/0");
			this.petGrid2ItemTemplate = this.FindChild("fight/topRight/pet/0");
			this.selectGo = this.FindChild("fight/topLeft/select");
		}
		
		/// <summary>
		/// The map type picks the panel: a fight map shows the two-sided fight panel, and the
		/// player's own ZiFu map shows the button panel. On any other map neither branch runs, and
		/// both panels keep their previous active state.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			bool isZiFuFight = global::com.game.MapParser.Instance.IsZiFuFight;
			if (isZiFuFight)
			{
				this.selfUiGo.SetActive(false);
				this.fightUigo.SetActive(true);
				NGUITools.SetActive(this.txtResult, false);
				this.showFightInfo();
			}
			else
			{
				bool isZiFuSelf = global::com.game.MapParser.Instance.IsZiFuSelf;
				if (isZiFuSelf)
				{
					this.selfUiGo.SetActive(true);
					this.fightUigo.SetActive(false);
					NGUITools.SetActive(this.txtResult, false);
					this.followTopInfoUi();
					this.updateTopInfo();
				}
			}
		}
		
		/// <summary>
		/// Clearing quitTime keeps a pending auto-quit from firing after the view is closed and
		/// reopened.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			this.quitTime = 0.0f;
			NGUITools.RemoveComponent<UIFollowTarget>(this.danluTopInfo);
		}
		
		public override void RegisterUpdateHandler()
		{
			Singleton<ZiFuMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
			MeVo.instance.DataUpdated += new MeDataUpateHandler(this.DataUpdated);
		}
		
		public override void CancelUpdateHandler()
		{
			Singleton<ZiFuMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
			MeVo.instance.DataUpdated -= new MeDataUpateHandler(this.DataUpdated);
		}
		
		/// <summary>
		/// Refreshes the top info on either of ZiFuMode's two update codes. Refreshes the player's
		/// pet HP rows when MeVo reports DataMyPetHpUpdate. Other senders and codes are ignored.
		/// </summary>
		public override void DataUpdated(object sender, int code)
		{
			if ((sender == Singleton<ZiFuMode>.Instance))
			{
				if (((code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_1) 
							|| (code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_2)))
				{
					this.updateTopInfo();
				}
			}
			else
			{
				// Short-circuit: the code is compared only when the sender is MeVo.
				bool tempVar0 = (sender == MeVo.instance);
				if (tempVar0)
				{
					tempVar0 = (MeVo.DataMyPetHpUpdate == code);
				}
				if (tempVar0)
				{
					this.UpdateMePetHP();
				}
			}
		}
		
		private void showFightInfo()
		{
			global::com.game.vo.PlayerVo enemyPlayerVo = Singleton<ZiFuMode>.Instance.enemyPlayerVo;
			Singleton<global::com.game.module.RoleReborn.RoleRebornControl>.Instance.setLvView(global::com.game.vo.MeVo.instance.Level, this.FindChild("fight/topLeft/role"), "[FFFFFF]");
			Singleton<global::com.game.module.RoleReborn.RoleRebornControl>.Instance.setLvView(enemyPlayerVo.Level, this.FindChild("fight/topRight/role"), "[FFFFFF]");
			this.txtName1.text = MeVo.instance.Name;
			this.txtName2.text = enemyPlayerVo.Name;
			this.headIcon1.spriteName = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
			this.headIcon2.spriteName = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetPlayerHeadSpriteName(enemyPlayerVo.job);
			this.showPetList(MeVo.instance.lingBaoList, this.petGrid1, this.petGrid1ItemTemplate, true);
			this.showPetList(enemyPlayerVo.lingBaoList, this.petGrid2, this.petGrid2ItemTemplate, false);
		}
		
		/// <summary>
		/// Fills a grid with one row per pet, reusing existing children in order and cloning the
		/// template only when the list outgrows them. Every child is hidden first, so rows left
		/// over from a longer earlier list stay hidden. For example, three existing children and
		/// five pets reuse children 0 to 2 and clone two more. Only the player's rows get a click
		/// handler; enemy rows instead subscribe to each pet's data event.
		/// </summary>
		private void showPetList(System.Collections.Generic.List<TrumpVo> petList, UIGrid grid, UnityEngine.GameObject gridItemTemplate, bool isSelf = false)
		{
			if (isSelf)
			{
				this.petGoList1.Clear();
			}
			else
			{
				this.petGoList2.Clear();
			}
			int index = 0;
			for (int i = 0; (i < grid.transform.childCount); i = (i + 1))
			{
				grid.transform.GetChild(i).gameObject.SetActive(false);
			}
			for (index = 0; (index < petList.Count); index = (index + 1))
			{
				TrumpVo trumpVo = petList[index];
				UnityEngine.GameObject go;
				if ((index < grid.transform.childCount))
				{
					go = grid.transform.GetChild(index).gameObject;
				}
				else
				{
					go = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
					// NGUITools.AddChild resets the clone's local scale to one, so the template's
					// scale is copied back.
					go.transform.localScale = gridItemTemplate.transform.localScale;
				}
				go.SetActive(true);
				// The row name is the pet id; UpdateMePetHP, EnemyPetDataUpdate and onPetClick
				// parse it, and UpdateMePetHP also finds rows by it.
				go.name = trumpVo.Id.ToString();
				Singleton<Com.Game.Module.Manager.ItemManager>.Instance.InitItemToObj(go.transform.Find("trump").gameObject, trumpVo.trumpId, 2, null);
				this.updateOneItemHp(go, trumpVo);
				if (isSelf)
				{
					go.GetComponent<Button>().onClick = new UIWidgetContainer.VoidDelegate(this.onPetClick);
					this.petGoList1.Add(go);
				}
				else
				{
					trumpVo.DataUpdatedHandler += new BaseRoleVo.MeMonsterDataUpateHandler(this.EnemyPetDataUpdate);
					this.petGoList2.Add(go);
				}
			}
			// Lays out the rows that are now active.
			grid.Reposition();
		}
		
		/// <summary>
		/// Refreshes every player pet row from MeVo using the id in the row name. If the pet the
		/// camera follows has reached 0 HP, the camera and selection marker move to the first pet,
		/// in lingBaoList order, with HP above 0. If no pet is alive, the camera stays where it is.
		/// </summary>
		public void UpdateMePetHP()
		{
			TrumpVo lingBaoVO;
			bool petDie = false;
			System.Collections.Generic.List<UnityEngine.GameObject>.Enumerator enumerator = this.petGoList1.GetEnumerator();
			try
			{
				for (
				; enumerator.MoveNext(); 
				)
				{
					UnityEngine.GameObject current = enumerator.Current;
					lingBaoVO = global::com.game.vo.MeVo.instance.GetLingBaoVO(uint.Parse(current.name));
					this.updateOneItemHp(current, lingBaoVO);
					if (((lingBaoVO.Id == ZiFuFightHelpClass.Instance.cameraFollowPetId) 
								&& (lingBaoVO.CurHp <= 0u)))
					{
						petDie = true;
					}
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			if (petDie)
			{
				System.Collections.Generic.List<TrumpVo>.Enumerator enumerator2 = global::com.game.vo.MeVo.instance.lingBaoList.GetEnumerator();
				try
				{
					for (
					; enumerator2.MoveNext(); 
					)
					{
						TrumpVo current2 = enumerator2.Current;
						if ((current2.CurHp > 0u))
						{
							// Find matches the row by its id name; a pet with no row gives null,
							// and setCameraFollow then does nothing.
							this.setCameraFollow(TrumpVo.long2int(current2.Id), this.petGrid1.transform.Find(current2.Id.ToString()));
							break;
						}
					}
				}
				finally
				{
					enumerator2.Dispose();
				}
			}
		}
		
		/// <summary>
		/// Any enemy pet's HP change redraws all enemy rows, looking each pet up on the enemy
		/// player by the id in its row name.
		/// </summary>
		private void EnemyPetDataUpdate(int code)
		{
			if ((BaseRoleVo.DATA_HP_UPDATE == code))
			{
				System.Collections.Generic.List<UnityEngine.GameObject>.Enumerator enumerator = this.petGoList2.GetEnumerator();
				try
				{
					for (
					; enumerator.MoveNext(); 
					)
					{
						UnityEngine.GameObject current = enumerator.Current;
						this.updateOneItemHp(current, Singleton<ZiFuMode>.Instance.enemyPlayerVo.GetLingBaoVO(uint.Parse(current.name)));
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
		}
		
		private void onPetClick(UnityEngine.GameObject go)
		{
			uint petId = uint.Parse(go.name);
			this.setCameraFollow(petId, go.transform);
		}
		
		/// <summary>
		/// Sets the followed pet on the helper and reparents the selection marker onto the row,
		/// centred at local zero. A null row skips both steps, so the camera and the marker stay in
		/// step.
		/// </summary>
		private void setCameraFollow(uint petId, UnityEngine.Transform parent)
		{
			if ((parent == null))
			{
				return;
			}
			ZiFuFightHelpClass.Instance.SetCameraFollowPet(petId);
			this.selectGo.transform.parent = parent.transform;
			this.selectGo.transform.localPosition = UnityEngine.Vector3.zero;
		}
		
		/// <summary>
		/// Sets the HP bar to current over max HP, so 300 of 1200 gives 0.25, and greys the icon
		/// once HP is 0. A null pet leaves the row untouched.
		/// </summary>
		private void updateOneItemHp(UnityEngine.GameObject go, TrumpVo trumpVo)
		{
			if ((trumpVo == null))
			{
				return;
			}
			UISlider component = NGUITools.FindInChild<UISlider>(go, "sld_hp");
			component.value = (((float)(trumpVo.CurHp)) 
						/ (((float)(trumpVo.Hp)) * 1f));
			UISprite component5 = NGUITools.FindInChild<UISprite>(go, "trump/icon");
			component5.IsGray = (trumpVo.CurHp <= 0u);
		}
		
		private void onBtnQuitClick(UnityEngine.GameObject go)
		{
			Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0u, 0, 0);
		}
		
		private void onBtnDefenseClick(UnityEngine.GameObject go)
		{
			Singleton<ZiFuLogView>.Instance.OpenView();
		}
		
		private void onBtnAttackClick(UnityEngine.GameObject go)
		{
			Singleton<ZiFuAttackView>.Instance.OpenView();
		}
		
		private void onBtnRefineClick(UnityEngine.GameObject go)
		{
			Singleton<ZiFuView>.Instance.OpenView();
		}
		
		public void followTopInfoUi()
		{
		}
		
		/// <summary>
		/// Hides the top-info node, returning early when that node or the time label was not found.
		/// </summary>
		public void updateTopInfo()
		{
			bool tempVar0 = (this.danluTopInfo == null);
			if (!tempVar0)
			{
				tempVar0 = (this.txtTime == null);
			}
			if (tempVar0)
			{
				return;
			}
			this.danluTopInfo.SetActive(false);
		}
		
		/// <summary>
		/// Shows the win or lose text at three times its size and tweens it back to normal over 0.2
		/// seconds. Schedules the auto-quit three seconds of game time later.
		/// </summary>
		public void openResultView(bool win)
		{
			NGUITools.SetActive(this.txtResult, true);
			this.txtResult.text = (win ? LanguageManager.GetWord("ZiFuCopyTipsView_200") : LanguageManager.GetWord("ZiFuCopyTipsView_300"));
			this.txtResult.transform.localScale = new UnityEngine.Vector3(3f, 3f, 3f);
			TweenScale.Begin(this.txtResult.gameObject, 0.2f, UnityEngine.Vector3.one);
			this.quitTime = (UnityEngine.Time.time + 3f);
		}
		
		/// <summary>
		/// Runs every frame. It ticks the fight helper and fires the scheduled quit once; quitTime
		/// is zeroed before quitting, so the quit cannot repeat. It also mirrors ZiFuMode's refine
		/// and defense tip flags onto the two tip badges.
		/// </summary>
		public override void Update()
		{
			ZiFuFightHelpClass.Instance.Update();
			if (((this.quitTime > 0.0f) 
						&& (UnityEngine.Time.time > this.quitTime)))
			{
				this.quitTime = 0.0f;
				Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0u, 0, 0);
				this.CloseView();
			}
			if (Singleton<ZiFuMode>.Instance.ShowTips)
			{
				this.refineTipsGo.SetActive(true);
			}
			else
			{
				this.refineTipsGo.SetActive(false);
			}
			this.defenseTipsGo.SetActive(Singleton<ZiFuMode>.Instance.showDefenseTips);
		}
		
		/// <summary>
		/// On any ZiFu map, opens the battle's top view and this panel and returns true. On the
		/// player's own ZiFu map it also stops the battle countdown and disables the time bar. On
		/// any other map it closes this panel and returns false.
		/// </summary>
		public bool TryOpen(BattleView battle)
		{
			bool isZiFu = global::com.game.MapParser.Instance.IsZiFu;
			if (isZiFu)
			{
				battle.OpenTopView();
				this.OpenView();
				if (global::com.game.MapParser.Instance.IsZiFuSelf)
				{
					battle.StopLeftTime();
					battle.timeBarView.setEnble(false);
				}
				return true;
			}
			this.CloseView();
			return false;
		}
	}
}
