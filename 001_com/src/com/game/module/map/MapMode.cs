using System.Collections.Generic;
using com.game.module.test;
using Proto;
using com.game.vo;
using com.u3d.bases.controller;
using UnityEngine;

namespace com.game.module.map
{
    /// <summary>
    /// The map the player is on and the change to another one: changeScene asks the server for
    /// the switch (4_1), whose reply MapControl turns into the scene load.
    /// </summary>
    public partial class MapMode : BaseMode<MapMode>
    {
        // A story is playing: input and AI wait for it.
        public static bool InStory;
        public static bool DisableInput;

        // A story moves the player: traps do not fire.
        public static bool InStoryMove;

        // The monsters' AI waits while a reward draw is shown.
        public static bool AIPause;

        // The copy's phase is cleared: the player may go on to the next one (drops fly to him).
        public static bool CanGoToNextPhase;

        // The phase of the current map (MapSightMsg_4_2, MapSwitchNextPhaseMsg_4_19).
        public static int CUR_MAP_PHASE;

        // The copy's time: its length (999999: no limit) and the server time it ends at.
        public static uint expire;
        public static int EndTimestamp;

        public const int PET_OPERATION_MODE_FOLLOW = 1;

        // How the player's pet moves: 1 it follows him.
        public int MyPetOperationMode = PET_OPERATION_MODE_FOLLOW;

        // Whether the head of the monster fought shows (0: only the boss bar).
        public byte isShowHead;

        // The revives left on this map.
        public int reviveNum;

        // The damage bonus of the inspire items used on this map.
        public uint hurtAdd;

        // A new role is led to its main task after the scene loads.
        public bool NeedGuideMainTask;

        // The monster waves still to come on a guided map.
        public List<uint> waitMonList = new List<uint>();

        // Where the nearest enemy is (MapWhereIsTheEnemyMsg_4_50).
        public MapWhereIsTheEnemyMsg_4_50 m_EnemyLocal;

        // True until the first scene has been entered.
        public bool IsFirstInToScene = true;
        public bool IsChangingScene;

        // Run once, after the next scene change has finished.
        public EventDelegate.Callback changeMapFunc;

        /// <summary>
        /// Asks to go to mapId, to the point x, y (0, 0: the map's own entry point), on behalf of
        /// the server npc npcId (0: none); isTransfer is passed on to the server as it is.
        /// callback runs once the new scene is entered.
        /// </summary>
        public void changeScene(uint mapId, bool isTransfer = false, float x = 0f, float y = 0f, ulong npcId = 0, EventDelegate.Callback callback = null)
        {
            IsChangingScene = true;
            if (callback != null)
            {
                changeMapFunc = callback;
            }
            AppNet.gameNet.send(Module_4.write_4_1(mapId, isTransfer, (ushort)x, (ushort)y, npcId));
        }

        // The monsters' attributes before any buff, by id, as they entered the map.
        public Dictionary<ulong, MonsterVo> BaseMonsterAttrs = new Dictionary<ulong, MonsterVo>();

        /// <summary>
        /// Puts the monster's saved attributes back into vo (before the buffs are counted again);
        /// false, and vo unchanged, when none were saved for its id.
        /// </summary>
        public bool GetMonsterBaseAttr(MonsterVo vo)
        {
            MonsterVo baseVo;
            if (vo == null || !BaseMonsterAttrs.TryGetValue(vo.Id, out baseVo))
            {
                return false;
            }
            vo.setAttr(baseVo, false);
            return true;
        }

        // The tile the monsters of a guard map run for: the hero's.
        public Vector2 GetMonsterTargetPos()
        {
            Vector3 pos = AppMap.Instance.me.Controller.transform.position;
            return new Vector2(pos.x * CoordModifyConst.scenePositionModifyWight, pos.z * CoordModifyConst.scenePositionModifyWight);
        }

        // A task's fight with its npc: help asks the others for help with it (6_23), otherwise
        // roleId enters the task's fight (6_22).
        public void FightNpc(ulong roleId, uint taskId, bool help)
        {
            AppNet.gameNet.send(help ? Module_6.write_6_23(taskId) : Module_6.write_6_22(roleId, taskId));
        }
    }
}
