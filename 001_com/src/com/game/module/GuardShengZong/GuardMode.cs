/*
 * Keeps the client-side state for a guard dungeon. It sends requests for guard info, teammate
 * pages and the start of a challenge, stores the server's replies, and calls DataUpdate with one
 * of the UPDATE_ codes so views can refresh. On a scene change it resets everything when the map
 * has type 2 and subtype 16, builds world-space spawn lanes from grid cells, and starts a looping
 * effect two seconds later. During the fight, each monster that reaches the end takes HP from
 * guardBoss, and at zero HP the run ends and that unit dies. Monster move paths are the lane
 * nearest the spawn point plus a random cell near the lane's end, encoded in hundredths of world
 * units.
 */
using Com.Game.Module.Trump;
namespace Com.Game.Module.GuardShengZong
{
	using System.Collections.Generic;
	using System.IO;
	using com.game;
	using com.game.module.test;
	using com.u3d.bases.display.character;
	using com.u3d.bases.display.controler;
	using com.u3d.bases.display;
	using Proto;
	using UnityEngine;
	
	public partial class GuardMode : BaseMode<GuardMode>
	{
		/// <summary>
		/// Codes passed to DataUpdate so listeners can tell which part of the state changed.
		/// </summary>
		public readonly int UPDATE_GUARD_HP_ENEMYNUM = 1;
		
		public readonly int UPDATE_GUARD_COPY_INFO = 2;
		
		public readonly int UPDATE_GUARD_TEAMMATE_INFO = 3;
		
		public readonly int UPDATE_GUARD_SWEEP = 4;
		
		public bool theEnd;
		
		public Proto.DungeonMopUpMsg_8_15 SweepMsg;
		
		public List<com.game.vo.PlayerVo> teammateAttrs;
		
		public List<com.game.vo.PlayerVo> baseTeammateAttrs;
		
		/// <summary>
		/// HP that MonsterRunEnd removes from guardBoss: 1 for an ordinary monster, 3 for
		/// monsterType 3, and 5 when that monster's typeId is LAST_BOSS_TYPEID.
		/// </summary>
		public readonly int MONSTER_END_REDUCE_HP = 1;
		
		public readonly int BOSS_END_REDUCE_HP = 3;
		
		public readonly int LAST_BOSS_END_REDUCE_HP = 5;
		
		public readonly int LAST_BOSS_TYPEID = 710099;
		
		public com.game.vo.MonsterVo guardBoss;
		
		public MonsterDisplay guardBossDisplay;
		
		private const int DEST_CENTER_X = 8;

		private const int DEST_CENTER_Y = 53;
		
		private const int GUARD_EFFECT_X = 10;

		private const int GUARD_EFFECT_Y = 53;

		public Vector3 guardPoint;
		
		public Vector3 effectPoint;

		/// <summary>
		/// CheckEnterTime allows entry only while useTime is below maxTime; both are set by
		/// UpdateGuardCopyInfo.
		/// </summary>
		public byte maxTime = 3;
		
		public byte useTime;
		
		public bool bBoss;

		public bool bGuardMap;
		
		public bool bGuarding;
		
		/// <summary>
		/// Set by UpdateWaveInfo; ChangeSceneOk resets curWave to 1 when entering a guard map.
		/// </summary>
		public ushort curWave = 1;

		public ushort maxWave = 3;
		
		/// <summary>
		/// Largest distance from its born point that CheckRoleCanGo allows before the last boss has
		/// spawned.
		/// </summary>
		public float roleActivityDis = 9.45f;
		
		private Dictionary<Vector2, List<Vector2>> cachePaths = new Dictionary<Vector2, List<Vector2>>();
		
		public List<PCustomDataType.PDefendTeammate> allTeammates = new List<PCustomDataType.PDefendTeammate>();
		
		/// <summary>
		/// curPage is the last page received from the server and curPageShow is how many pages are
		/// shown; pages start at 1, so 0 means none.
		/// </summary>
		public byte curPage;

		public byte curPageShow;

		public byte sumPage = 1;

		/// <summary>
		/// While this is true, ApplyTeammateInfo sends no further page request.
		/// </summary>
		public bool bApplying;
		
		public readonly int NUM_PER_PAGE = 6;

		/// <summary>
		/// Three fixed slots; a null slot is empty and is sent to the server as id 0.
		/// </summary>
		public PCustomDataType.PDefendTeammate[] selectTeammates = new PCustomDataType.PDefendTeammate[3];

		private com.game.module.effect.EffectControler _guardEffect;

		private float nextTime = 0f;
		
		public Vector3[][] refreshPointsPath;
		
		/// <summary>
		/// Grid-cell waypoints, one row per spawn lane; every lane ends at cell (30, 52).
		/// ChangeSceneOk turns them into refreshPointsPath.
		/// </summary>
		private Vector2[][] refreshGridPath = new Vector2[][]
		{
			new Vector2[] { new Vector2(48f, 70f), new Vector2(30f, 52f) },
			new Vector2[] { new Vector2(54f, 46f), new Vector2(30f, 52f) },
			new Vector2[] { new Vector2(48f, 37f), new Vector2(30f, 52f) }
		};
		
		public int enemyNum
		{
			get
			{
				// Two monsters are left out of the count and the result never goes below zero: 5
				// monsters give 3, and 1 gives 0.
				return System.Math.Max(0, AppMap.Instance.MonsterNumber - 2);
			}
		}
		
		public void ApplyGuradInfo()
		{
			MemoryStream memoryStream = Proto.Module_8.write_8_33();
			AppNet.gameNet.send(memoryStream);
		}
		
		/// <summary>
		/// Pages that were already received but not yet shown are revealed one at a time with no
		/// network call. Otherwise the next page is requested, unless a request is pending or every
		/// page is held. Example: curPage 2, curPageShow 1 makes curPageShow 2 and refreshes;
		/// curPage 2 with sumPage 2 does nothing.
		/// </summary>
		public void ApplyTeammateInfo()
		{
			if (curPageShow < curPage)
			{
				bApplying = true;
				curPageShow++;
				DataUpdate(UPDATE_GUARD_TEAMMATE_INFO);
				bApplying = false;
				return;
			}
			if (bApplying)
			{
				return;
			}
			if (curPage >= sumPage)
			{
				return;
			}
			bApplying = true;
			// Asks for the page after the last one received.
			MemoryStream memoryStream = Proto.Module_8.write_8_34((byte)((int)curPage + 1));
			AppNet.gameNet.send(memoryStream);
		}
		
		public void UpdateSweep(Proto.DungeonMopUpMsg_8_15 msg)
		{
			this.SweepMsg = msg;
			DataUpdate(UPDATE_GUARD_SWEEP);
		}
		
		public void ApplyStartChallenge()
		{
			// Always holds three ids in slot order, so the server can match each id to its slot.
			List<ulong> list = new List<ulong>();
			for (int i = 0; i < selectTeammates.Length; i++)
			{
				if (selectTeammates[i] != null)
				{
					list.Add(selectTeammates[i].roleId);
				}
				else
				{
					list.Add(0uL);
				}
			}
			MemoryStream memoryStream = Proto.Module_8.write_8_35(list);
			AppNet.gameNet.send(memoryStream);
			Singleton<LingBaoGroupMode>.Instance.clearTempVO();
		}
		
		/// <summary>
		/// The current occupant of slot index comes first, followed by teammates not selected in
		/// any slot. The loop stops once the count reaches curPageShow * NUM_PER_PAGE, so one shown
		/// page gives at most 6 entries.
		/// </summary>
		public List<PCustomDataType.PDefendTeammate> GetCanFights(int index)
		{
			List<PCustomDataType.PDefendTeammate> list = new List<PCustomDataType.PDefendTeammate>();
			List<ulong> list2 = new List<ulong>();
			if (selectTeammates[index] != null)
			{
				list.Add(selectTeammates[index]);
			}
			foreach (PCustomDataType.PDefendTeammate pdefendTeammate in selectTeammates)
			{
				if (pdefendTeammate != null)
				{
					list2.Add(pdefendTeammate.roleId);
				}
			}
			for (int j = 0; j < this.allTeammates.Count; j++)
			{
				if (!list2.Contains(this.allTeammates[j].roleId))
				{
					list.Add(this.allTeammates[j]);
				}
				if (list.Count >= (this.curPageShow * this.NUM_PER_PAGE))
				{
					break;
				}
			}
			return list;
		}
		
		public void UpdateGuardCopyInfo(byte max, byte use)
		{
			this.maxTime = max;
			this.useTime = use;
			DataUpdate(UPDATE_GUARD_COPY_INFO);
		}
		
		public void UpdateWaveInfo(ushort wave, ushort waveSum)
		{
			this.curWave = wave;
			this.maxWave = waveSum;
			DataUpdate(UPDATE_GUARD_HP_ENEMYNUM);
		}
		
		/// <summary>
		/// A page is appended only when allTeammates holds exactly the earlier pages, so repeated
		/// or out-of-order pages are dropped. Page 2 is accepted only when the list has 6 entries.
		/// curPageShow advances even when the page is dropped.
		/// </summary>
		public void UpdateGuardTeammateInfo(byte page, byte pageSum, List<PCustomDataType.PDefendTeammate> teammates)
		{
			this.curPage = page;
			this.curPageShow++;
			this.sumPage = pageSum;
			if ((this.curPage - 1) * this.NUM_PER_PAGE == this.allTeammates.Count)
			{
				this.allTeammates.AddRange(teammates);
				DataUpdate(UPDATE_GUARD_TEAMMATE_INFO);
			}
		}
		
		/// <summary>
		/// Runs after every scene change. It clears the end flag and records whether the new map is
		/// a guard map, then either resets the guard state or lets the camera move again.
		/// </summary>
		public void ChangeSceneOk()
		{
			this.theEnd = false;
			this.bGuardMap = this.IsGuardMap();
			if (this.bGuardMap)
			{
				this.ClearTeamateData();
				this.curWave = 1;
				DataUpdate(this.UPDATE_GUARD_TEAMMATE_INFO);
				this.bBoss = false;
				this.bGuarding = true;
				Singleton<com.game.module.map.MapControl>.Instance.CreateGuardTeammates();
				for (int i = 0; i < selectTeammates.Length; i++)
				{
					selectTeammates[i] = null;
				}
				guardPoint = new Vector3(5.289159f, 0f, 33.29059f);
				effectPoint = new Vector3(6.5336666f, 0f, 33.29059f);
				guardBoss = null;
				guardBossDisplay = null;
				// The guard effect is created two seconds later by StartTeammateAi.
				vp_Timer.In(2f, new vp_Timer.Callback(this.StartTeammateAi), null);
				cachePaths = new Dictionary<Vector2, List<Vector2>>();
				refreshPointsPath = new Vector3[refreshGridPath.Length][];
				for (int j = 0; j < refreshGridPath.Length; j++)
				{
					refreshPointsPath[j] = new Vector3[refreshGridPath[j].Length];
					for (int k = 0; k < refreshPointsPath[j].Length; k++)
					{
						// A cell becomes the world point at its centre: (cell + 0.5) * cell size.
						// For x = 48 this gives 48.5 * 0.62225395 ≈ 30.18. The y component stays
						// 0.
						refreshPointsPath[j][k].x = (refreshGridPath[j][k].x + 0.5f) * 0.62225395f;
						refreshPointsPath[j][k].z = (refreshGridPath[j][k].y + 0.5f) * 0.62225395f;
					}
				}
				// Sets the panel to open after leaving the copy.
				Singleton<Com.Game.Module.Copy.CopyMode>.Instance.SetAfterExitCopyOpenPanel(47, null);
			}
			else
			{
				this.bGuarding = false;
				com.game.module.map.MyCamera.stopMove = false;
			}
		}
		
		private void StartTeammateAi()
		{
			com.game.module.effect.EffectMgr.Instance.CreateMainEffect("20032", effectPoint, true, null, true, 0f, 0f, new com.game.module.effect.Effect.EffectCreateCallback(this.guardEffectLoadCallBack1), false, true);
		}
		
		/// <summary>
		/// Keeps the effect's controller so ClearGuardEffect can remove the looping effect later.
		/// </summary>
		private void guardEffectLoadCallBack1(GameObject go)
		{
			_guardEffect = go.GetComponent<com.game.module.effect.EffectControler>();
			_guardEffect.SetLoop(true);
		}
		
		/// <summary>
		/// Only stops guarding and removes the looping effect; ending the run is left to other
		/// callers.
		/// </summary>
		public void GuardSuccess()
		{
			if (bGuardMap)
			{
				bGuarding = false;
				ClearGuardEffect();
			}
		}
		
		/// <summary>
		/// Stops every walking monster that is not in camp 1 and is not transparent, and halts
		/// MonsterMgr. It then pans the camera to the effect point. CameraStop and
		/// GuardFailEffectEnd chain from there to open the fail view.
		/// </summary>
		public void GuardFail()
		{
			if (bGuardMap)
			{
				bGuarding = false;
				foreach (MonsterDisplay monsterDisplay in AppMap.Instance.monsterList)
				{
					if (monsterDisplay.MonsterVo.camp != 1 && !monsterDisplay.isTransparent)
					{
						((object)monsterDisplay.Controller as ActionControler).StopWalk(true);
					}
				}
				Singleton<com.game.module.map.MonsterMgr>.Instance.stop();
				Singleton<com.game.module.map.MapControl>.Instance.MyCamera.StartMoveToPointTween(new Vector3(6.5336666f, 0f, 33.29059f), new System.Action(this.CameraStop));
			}
		}
		
		private void ClearTeamateData()
		{
			this.curPage = 0;
			this.curPageShow = 0;
			this.allTeammates.Clear();
		}
		
		private void CameraStop()
		{
			ClearGuardEffect();
			// GuardFailEffectEnd runs when this effect finishes, so the fail view opens after it.
			com.game.module.effect.EffectMgr.Instance.CreateMainEffect("20033", this.effectPoint, true, new com.game.module.effect.Effect.EffectCallback(this.GuardFailEffectEnd), true, 0f, 0f, null, false, true);
		}
		
		private void GuardFailEffectEnd()
		{
			Singleton<Com.Game.Module.Copy.CopyControl>.Instance.OpenCopyFailView(1, 0);
		}
		
		private void ClearGuardEffect()
		{
			// The null check means a second call, from success or from failure, does nothing.
			if (this._guardEffect != null)
			{
				this._guardEffect.Clear(true);
				this._guardEffect = null;
			}
		}
		
		public void Update()
		{
			if (this.bGuardMap)
			{
				// Whenever the current time passes nextTime, nextTime moves 30 seconds ahead.
				if (UnityEngine.Time.time > this.nextTime)
				{
					this.nextTime = UnityEngine.Time.time + 30f;
				}
			}
		}
		
		public bool IsGuardMap()
		{
			return MapParser.Instance.MapVo.type == 2 && MapParser.Instance.MapVo.subtype == 16;
		}
		
		/// <summary>
		/// Needs guardBoss to be set by GuardBossBorn first. The theEnd flag stops any further loss
		/// once the HP reaches zero.
		/// </summary>
		public void MonsterRunEnd(int typeId, int monsterType)
		{
			if (!theEnd)
			{
				int num = MONSTER_END_REDUCE_HP;
				if (monsterType == 3)
				{
					if (typeId == LAST_BOSS_TYPEID)
					{
						num = LAST_BOSS_END_REDUCE_HP;
					}
					else
					{
						num = BOSS_END_REDUCE_HP;
					}
				}
				// The subtraction is done as int and clamped at zero so the uint cannot wrap. With
				// CurHp 2 and a boss that removes 3, max(0, -1) gives 0.
				guardBoss.CurHp = (uint)System.Math.Max(0, (int)guardBoss.CurHp - num);
				ShowFailEffect();
			}
		}
		
		public void MonsterDeath()
		{
			if (IsGuardMap())
			{
				DataUpdate(UPDATE_GUARD_HP_ENEMYNUM);
			}
		}
		
		private void ShowFailEffect()
		{
			// At zero HP the run is marked as ended and the guarded unit's death is played.
			if (guardBoss.CurHp <= 0uL)
			{
				theEnd = true;
				guardBossDisplay.Controller.DoDeath();
			}
		}
		
		public bool CheckEnterTime()
		{
			if (useTime < maxTime)
			{
				return true;
			}
			com.game.Public.Message.MessageManager.ShowError(LanguageManager.GetWord("GuardMode_100"));
			return false;
		}
		
		/// <summary>
		/// True when at least one slot is free and some teammate with flag other than 1 is not yet
		/// selected. With all three slots filled it always returns false.
		/// </summary>
		public bool CheckNeedTips()
		{
			List<ulong> list = new List<ulong>();
			for (int i = 0; i < selectTeammates.Length; i++)
			{
				if (selectTeammates[i] != null)
				{
					list.Add(selectTeammates[i].roleId);
				}
			}
			if (list.Count == 3)
			{
				return false;
			}
			for (int j = 0; j < allTeammates.Count; j++)
			{
				if (allTeammates[j].flag != 1 && !list.Contains(allTeammates[j].roleId))
				{
					return true;
				}
			}
			return false;
		}
		
		public bool CheckRoleCanGo(Vector3 bornPoint, Vector3 enemyPoint)
		{
			// Distance is not limited outside guard maps or once the last boss has spawned.
			if (!this.bGuardMap || this.bBoss)
			{
				return true;
			}
			float num = Vector3.Distance(bornPoint, enemyPoint);
			if (num <= this.roleActivityDis)
			{
				return true;
			}
			return false;
		}
		
		public void MonsterBorn(com.game.vo.MonsterVo monsterVo)
		{
			// The last boss is recognised by its monster config id; after that, CheckRoleCanGo
			// lifts its distance limit.
			if (monsterVo.MonsterVO.id == LAST_BOSS_TYPEID)
			{
				this.bBoss = true;
			}
			DataUpdate(UPDATE_GUARD_HP_ENEMYNUM);
		}
		
		public void GuardBossBorn(com.game.vo.MonsterVo monsterVo, MonsterDisplay md)
		{
			guardBoss = monsterVo;
			guardBossDisplay = md;
		}
		
		public void UpdateTeammateAttr(List<PCustomDataType.PRobot> allTeammates)
		{
			// Both lists are replaced here; the per-role overload below adds to them, so this one
			// has to run first.
			this.teammateAttrs = new List<com.game.vo.PlayerVo>();
			this.baseTeammateAttrs = new List<com.game.vo.PlayerVo>();
			for (int i = 0; i < allTeammates.Count; i++)
			{
			}
		}
		
		private PCustomDataType.PDefendTeammate GetDefendInfo(ulong roleId)
		{
			for (int i = 0; i < this.allTeammates.Count; i++)
			{
				if (this.allTeammates[i].roleId == roleId)
				{
					return this.allTeammates[i];
				}
			}
			return null;
		}
		
		/// <summary>
		/// Builds two PlayerVo objects with the same values, one in teammateAttrs and one in
		/// baseTeammateAttrs, which GetBaseAttr reads. roleId must already be in allTeammates,
		/// because defendInfo is used without a null check.
		/// </summary>
		public void UpdateTeammateAttr(ulong roleId, List<uint> skills, PCustomDataType.PBaseAttr recRoleBaseAttr, uint weaponId, uint fashionId, uint wingId, byte weaponStar, byte fashionStar, byte wingStar, List<PCustomDataType.PTrumpSetInfo> trumpList, ushort posX, ushort posY, List<uint> skillRefine)
		{
			com.game.vo.PlayerVo playerVo = new com.game.vo.PlayerVo();
			com.game.vo.PlayerVo basePlayerVo = new com.game.vo.PlayerVo();
			PCustomDataType.PDefendTeammate defendInfo = this.GetDefendInfo(roleId);
			basePlayerVo.Id = roleId;
			playerVo.Id = roleId;
			basePlayerVo.job = defendInfo.job;
			playerVo.job = defendInfo.job;
			basePlayerVo.Name = defendInfo.name;
			playerVo.Name = defendInfo.name;
			basePlayerVo.sex = defendInfo.sex;
			playerVo.sex = defendInfo.sex;
			basePlayerVo.Level = (int)defendInfo.level;
			playerVo.Level = (int)defendInfo.level;
			basePlayerVo.WeaponId = weaponId;
			playerVo.WeaponId = weaponId;
			basePlayerVo.fashionId = fashionId;
			playerVo.fashionId = fashionId;
			basePlayerVo.WingId = wingId;
			playerVo.WingId = wingId;
			basePlayerVo.WeaponStar = weaponStar;
			playerVo.WeaponStar = weaponStar;
			basePlayerVo.FashionStar = fashionStar;
			playerVo.FashionStar = fashionStar;
			basePlayerVo.WingStar = wingStar;
			playerVo.WingStar = wingStar;
			basePlayerVo.X = (float)posX;
			playerVo.X = (float)posX;
			basePlayerVo.Y = (float)posY;
			playerVo.Y = (float)posY;
			playerVo.SetSkillList(skills);
			basePlayerVo.SetSkillList(skills);
			basePlayerVo.refineSkills = skillRefine;
			playerVo.refineSkills = skillRefine;
			playerVo.setAttrByPBase(recRoleBaseAttr, true);
			basePlayerVo.setAttrByPBase(recRoleBaseAttr, true);
			basePlayerVo.FightPoint = defendInfo.fightPoint;
			playerVo.FightPoint = defendInfo.fightPoint;
			this.teammateAttrs.Add(playerVo);
			this.baseTeammateAttrs.Add(basePlayerVo);
		}
		
		public com.game.vo.PlayerVo GetBaseAttr(ulong roleId)
		{
			for (int i = 0; i < this.baseTeammateAttrs.Count; i++)
			{
				if (this.baseTeammateAttrs[i].Id == roleId)
				{
					return this.baseTeammateAttrs[i];
				}
			}
			return null;
		}
		
		/// <summary>
		/// Returns the lane whose first point is nearest the born point; on a tie the earlier lane
		/// wins. refreshPointsPath must already have been built by ChangeSceneOk.
		/// </summary>
		private Vector3[] GetRefreshPoint(Vector3 bornPoint)
		{
			int num = 0;
			float num2 = float.MaxValue;
			for (int i = 0; i < refreshPointsPath.Length; i++)
			{
				float num3 = Vector3.Distance(refreshPointsPath[i][0], bornPoint);
				if (num3 < num2)
				{
					num = i;
					num2 = num3;
				}
			}
			return refreshPointsPath[num];
		}
		
		/// <summary>
		/// A map cell picked at random among the nine around the world point (x, z); destPoint is
		/// the cell's centre in the world.
		/// </summary>
		private Vector2 GetRandomDest(float x, float z, out Vector3 destPoint)
		{
			Vector2 cell = new Vector2((int)(x / 0.62225395f) + UnityEngine.Random.Range(-1, 2), (int)(z / 0.62225395f) + UnityEngine.Random.Range(-1, 2));
			destPoint = new Vector3((cell.x + 0.5f) * 0.62225395f, 0f, (cell.y + 0.5f) * 0.62225395f);
			return cell;
		}

		public List<PCustomDataType.PPath> GetCacheMovePath(Vector3 bornPoint, out Vector3 destPoint)
		{
			Vector3[] refreshPoint = this.GetRefreshPoint(bornPoint);
			List<PCustomDataType.PPath> list = new List<PCustomDataType.PPath>();
			for (int i = 0; i < refreshPoint.Length; i++)
			{
				PCustomDataType.PPath ppath = new PCustomDataType.PPath();
				// World units become hundredths and are truncated to ushort: a 30.18 coordinate
				// becomes 3017 (30.1793 * 100, truncated).
				ppath.x = (ushort)(refreshPoint[i].x * 100f);
				ppath.y = (ushort)(refreshPoint[i].z * 100f);
				list.Add(ppath);
			}
			// The final target is a random cell among the nine around the lane's last point, so
			// monsters do not all stop on the same spot.
			Vector2 randomDest = GetRandomDest(refreshPoint[refreshPoint.Length - 1].x, refreshPoint[refreshPoint.Length - 1].z, out destPoint);
			PCustomDataType.PPath ppath2 = new PCustomDataType.PPath();
			// Encoded in the same way as destPoint, from the centre of the chosen cell.
			ppath2.x = (ushort)((randomDest.x + 0.5f) * 100f * 0.62225395f);
			ppath2.y = (ushort)((randomDest.y + 0.5f) * 100f * 0.62225395f);
			list.Add(ppath2);
			return list;
		}
	}
}
