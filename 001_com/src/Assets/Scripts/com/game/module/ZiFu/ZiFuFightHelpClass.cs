/*
 * Runs the pet battle on a ZiFu fight map. StartFight loads the player's attack pets with raised
 * HP, puts a camera target at a random start cell and adds the enemy built by createEnemyVo.
 * playerCreateOver hides that enemy and places its pets. Update, ticked from ZiFuCopyTipsView,
 * keeps the camera target on the chosen pet. While checking is on, Update also reports the result
 * to ZiFuControl once one side has no pet above 0 HP. onExitFightMap stops checking and destroys
 * the helper objects.
 */
namespace Assets.Scripts.com.game.module.ZiFu
{
	using global::com.game.module.test;
	using global::com.game.module.map;
	using global::com.game.vo;
	using global::com.u3d.bases.display.character;
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using Com.Game.Module.Trump;
	
	
	internal class ZiFuFightHelpClass
	{
		/// <summary>
		/// Same value that createEnemyVo gives the enemy for both X and Y.
		/// </summary>
		public const int ziFuRolePos = 2000000;
		
		private static ZiFuFightHelpClass _instance;
		
		/// <summary>
		/// Candidate start cells for the player's pets; StartFight picks one at random.
		/// </summary>
		private UnityEngine.Vector2[] bronPos;
		
		private GameObject cameraTarget;
		
		private GameObject meBornPosGo;
		
		private GameObject enemyBornPosGo;
		
		/// <summary>
		/// When true, Update runs checkFightResult; it is cleared once a result is sent, by
		/// fightResult and on map exit.
		/// </summary>
		private bool check;
		
		/// <summary>
		/// Id of the pet the camera target tracks; UpdateMePetHP compares against it to detect that
		/// this pet has died.
		/// </summary>
		public uint cameraFollowPetId;
		
		public ZiFuFightHelpClass()
		{
			this.bronPos = new Vector2[] {
					new Vector2(11f, 24f),
					new Vector2(34f, 27f)};
		}
		
		/// <summary>
		/// Created lazily on first access and shared from then on.
		/// </summary>
		public static ZiFuFightHelpClass Instance
		{
			get
			{
				global::Assets.Scripts.com.game.module.ZiFu.ZiFuFightHelpClass tempVar0 = global::Assets.Scripts.com.game.module.ZiFu.ZiFuFightHelpClass._instance;
				if ((tempVar0 == null))
				{
					global::Assets.Scripts.com.game.module.ZiFu.ZiFuFightHelpClass tempVar = new global::Assets.Scripts.com.game.module.ZiFu.ZiFuFightHelpClass();
					tempVar0 = tempVar;
					global::Assets.Scripts.com.game.module.ZiFu.ZiFuFightHelpClass._instance = tempVar;
				}
				return tempVar0;
			}
		}
		
		public void Update()
		{
			if (this.check)
			{
				this.checkFightResult();
			}
			this.moveCameraFollowPet();
		}
		
		/// <summary>
		/// Moves the camera target to the player's pet whose id matches cameraFollowPetId. The
		/// search is skipped unless the first pet has a controller, and no match leaves the target
		/// where it is.
		/// </summary>
		private void moveCameraFollowPet()
		{
			bool tempVar0 = (global::com.game.AppMap.Instance.me.PetList.Count > 0);
			if (tempVar0)
			{
				tempVar0 = (global::com.game.AppMap.Instance.me.PetList[0].Controller != null);
			}
			if (tempVar0)
			{
				System.Collections.Generic.List<global::com.u3d.bases.display.character.PetDisplay>.Enumerator enumerator = global::com.game.AppMap.Instance.me.PetList.GetEnumerator();
				try
				{
					for (
					; enumerator.MoveNext(); 
					)
					{
						global::com.u3d.bases.display.character.PetDisplay current = enumerator.Current;
						if ((current.GetMeVoByType<TrumpVo>().Id == this.cameraFollowPetId))
						{
							if ((this.cameraTarget != null))
							{
								this.cameraTarget.transform.position = current.Controller.transform.position;
							}
							break;
						}
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
		}
		
		public void SetCameraFollowPet(uint petId)
		{
			this.cameraFollowPetId = petId;
			this.moveCameraFollowPet();
		}
		
		public void setStartCheck(bool boo)
		{
			this.check = boo;
		}
		
		/// <summary>
		/// Enemy defeat is checked before the player's own, so if both sides are out in the same
		/// frame, 1 is sent. Turning checking off afterwards stops the same result from being sent
		/// again on later frames.
		/// </summary>
		private void checkFightResult()
		{
			bool isZiFuFight = global::com.game.MapParser.Instance.IsZiFuFight;
			if ((!isZiFuFight))
			{
				return;
			}
			bool tempVar0 = (!this.enemyLive());
			if (tempVar0)
			{
				Singleton<ZiFuControl>.Instance.sendAttackResult(1);
				this.setStartCheck(false);
				return;
			}
			bool tempVar1 = (!this.selfLive());
			if (tempVar1)
			{
				Singleton<ZiFuControl>.Instance.sendAttackResult(0);
				this.setStartCheck(false);
				return;
			}
		}
		
		/// <summary>
		/// True when any enemy pet has HP above 0; an empty list counts as defeated.
		/// </summary>
		private bool enemyLive()
		{
			System.Collections.Generic.List<TrumpVo>.Enumerator enumerator = Singleton<ZiFuMode>.Instance.enemyPlayerVo.lingBaoList.GetEnumerator();
			try
			{
				for (
				; enumerator.MoveNext(); 
				)
				{
					TrumpVo current = enumerator.Current;
					if ((current.CurHp > 0))
					{
						return true;
					}
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			return false;
		}
		
		/// <summary>
		/// True when any of the player's pets has HP above 0; an empty list counts as defeated.
		/// </summary>
		private bool selfLive()
		{
			System.Collections.Generic.List<TrumpVo>.Enumerator enumerator = MeVo.instance.lingBaoList.GetEnumerator();
			try
			{
				for (
				; enumerator.MoveNext(); 
				)
				{
					TrumpVo current = enumerator.Current;
					if ((current.CurHp > 0))
					{
						return true;
					}
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			return false;
		}
		
		/// <summary>
		/// Does nothing without a ZiFuAttack group. Otherwise the player's pet list is replaced by
		/// that group's pets, each with max HP raised by 50000 and filled to full, so 8000 becomes
		/// 58000.
		/// </summary>
		public void StartFight()
		{
			bool tempVar0 = (!Singleton<LingBaoGroupMode>.Instance.groupDic.ContainsKey(TRUMP_GROUP_TYPE.ZiFuAttack));
			if (tempVar0)
			{
				return;
			}
			LingBaoGroupVO group = Singleton<LingBaoGroupMode>.Instance.groupDic[TRUMP_GROUP_TYPE.ZiFuAttack];
			List<TrumpVo> trumpVoList = group.GetZiFuLingBaoList();
			MeVo.instance.ClearLingBaoList();
			foreach (TrumpVo trumpVo in trumpVoList)
			{
				trumpVo.Hp = (trumpVo.Hp + 50000);
				trumpVo.CurHp = trumpVo.Hp;
				MeVo.instance.AddLingBaoVO(trumpVo);
			}
			// Cell to world: cell (11, 24) gives x = 11.5 × 0.62225395 ≈ 7.156 and z = 24.5 ×
			// 0.62225395 ≈ 15.245.
			int index = UnityEngine.Random.Range(0, this.bronPos.Length);
			if ((this.meBornPosGo == null))
			{
				this.meBornPosGo = new GameObject("meBornPosGo");
			}
			this.meBornPosGo.transform.position = new Vector3(((this.bronPos[index].x + 0.5f) * 0.62225395f), 0, ((this.bronPos[index].y + 0.5f) * 0.62225395f));
			if ((this.cameraTarget == null))
			{
				this.cameraTarget = new GameObject("cameraTarget");
			}
			this.cameraTarget.transform.position = this.meBornPosGo.transform.position;
			this.SetCameraFollowPet(TrumpVo.long2int(MeVo.instance.lingBaoList[0].Id));
			// The map camera follows cameraTarget instead of the player, and the player itself is
			// made unbeatable, unfindable and hidden.
			Singleton<MapControl>.Instance.MyCamera.MeTransform = this.cameraTarget.transform;
			global::com.game.AppMap.Instance.me.ResetAllPet(this.meBornPosGo.transform);
			MeVo.instance.SetUnbeatFlag();
			global::com.game.AppMap.Instance.me.NoBeFind = true;
			global::com.game.AppMap.Instance.me.setVisible(false, false);
			global::com.game.module.map.PlayerMgr.instance.addPlayer(Singleton<ZiFuMode>.Instance.enemyPlayerVo);
			// Result checking starts only after the enemy has been added.
			this.setStartCheck(true);
		}
		
		/// <summary>
		/// Makes the enemy player unfindable and hidden, and resets its pets to a fixed start
		/// point.
		/// </summary>
		public void playerCreateOver(PlayerDisplay display)
		{
			display.NoBeFind = true;
			display.setVisible(false, true);
			if ((this.enemyBornPosGo == null))
			{
				this.enemyBornPosGo = new GameObject("enemyBornPosGo");
			}
			this.enemyBornPosGo.transform.position = new Vector3(15.8674755f, 0, 7.1559205f);
			display.ResetAllPet(this.enemyBornPosGo.transform);
		}
		
		public void fightResult(bool win = false)
		{
			this.setStartCheck(false);
			Singleton<ZiFuCopyTipsView>.Instance.openResultView(win);
		}
		
		public void onExitFightMap()
		{
			this.check = false;
			UnityEngine.Object.Destroy(this.cameraTarget);
			UnityEngine.Object.Destroy(this.meBornPosGo);
			UnityEngine.Object.Destroy(this.enemyBornPosGo);
		}
		
		/// <summary>
		/// Builds the enemy from the attack message with 1 HP and the unbeatable flag, placed at
		/// ziFuRolePos on both axes. Its fightCamp is the player's plus two, so 1 gives 3. The map
		/// id and weapon are copied from the player.
		/// </summary>
		public global::com.game.vo.PlayerVo createEnemyVo(Proto.ZifuAttackMsg_60_10 msg)
		{
			global::com.game.vo.PlayerVo playerVo = new global::com.game.vo.PlayerVo();
			playerVo.mapId = global::com.game.vo.MeVo.instance.mapId;
			playerVo.Id = 0u;
			playerVo.Name = msg.name;
			playerVo.Level = msg.lvl;
			playerVo.CurHp = 1u;
			playerVo.Hp = 1u;
			playerVo.job = msg.job;
			playerVo.X = 2000000f;
			playerVo.Y = 2000000f;
			playerVo.sex = 1;
			playerVo.titleList = new List<uint>();
			playerVo.WeaponId = global::com.game.vo.MeVo.instance.WeaponId;
			playerVo.fashionId = 0u;
			playerVo.WingId = 0u;
			playerVo.WingStar = 0;
			playerVo.fightCamp = ((byte)((global::com.game.vo.MeVo.instance.fightCamp + 2)));
			playerVo.fightPoint = 1000;
			playerVo.vip = 0;
			playerVo.FashionStar = 0;
			playerVo.WeaponStar = 0;
			playerVo.SetUnbeatFlag();
			return playerVo;
		}
	}
}
