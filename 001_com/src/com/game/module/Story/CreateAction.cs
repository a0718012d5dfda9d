using System;
using UnityEngine;
using com.game;
using com.game.manager;
using com.game.vo;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// Puts a story role (a monster of the monster table) on a map cell. Later steps find it by
	/// its script id through StoryMode.GetCreateAction; the find steps take a role that is
	/// already there instead.
	/// </summary>
	public class CreateAction : BaseAction
	{
		public const string RESOURCE_MONSTER = "monster";
		public const string RESOURCE_NPC = "npc";

		/// <summary>Entity ids of story roles count down from here, apart from the server's.</summary>
		private static uint lastId = uint.MaxValue;

		protected string resourceType = RESOURCE_MONSTER;
		protected string createId;
		protected uint sysRoleId;
		protected float x;
		protected float y;
		protected uint monsterId;
		protected bool modelLoaded;
		protected bool bustLoaded;
		protected GameObject bustGo;

		public string CreateId
		{
			get { return createId; }
		}

		/// <summary>The entity id of the role, as the map looks it up.</summary>
		public string MonsterId
		{
			get { return monsterId.ToString(); }
		}

		public bool IsMonster
		{
			get { return resourceType == RESOURCE_MONSTER; }
		}

		/// <summary>The story goes on once the role and its bust are there.</summary>
		public override bool CanInterrupt
		{
			get { return modelLoaded && bustLoaded; }
		}

		public override void ParseNode(XMLNode node)
		{
			createId = node.GetValue("@id");
			sysRoleId = UInt32.Parse(node.GetValue("@monsterId"));
			x = Convert.ToSingle(node.GetValue("@x"));
			y = Convert.ToSingle(node.GetValue("@y"));
		}

		public override void Run()
		{
			MonsterVo vo = new MonsterVo();
			vo.monsterId = sysRoleId;
			vo.MonsterVO = BaseDataMgr.instance.getSysMonsterVo(sysRoleId);
			vo.Id = lastId--;
			// Map cells are turned into world units as the jump step does.
			vo.X = (x + 0.5f) * 0.62225395f;
			vo.Y = (y + 0.5f) * 0.62225395f;
			MonsterDisplay display = MonsterDisplay.CreateMonster(vo);
			AppMap.Instance.AddDisplay(display);
			AppMap.Instance.AddMonster(display);
			monsterId = MonsterVo.long2int(vo.Id);
			modelLoaded = true;
			BustLoaded(null);
		}

		/// <summary>The bust shown beside the role's words (none when null).</summary>
		protected void BustLoaded(GameObject bust)
		{
			bustGo = bust;
			bustLoaded = true;
		}

		/// <summary>Takes the created role off the map.</summary>
		public void Remove()
		{
			AppMap.Instance.remove(AppMap.Instance.GetMonster(MonsterId));
		}
	}
}
