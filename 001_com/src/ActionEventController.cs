/*
 * Relays a character's action callbacks to its skill controller and to the game modules. Assigning
 * SkillController caches the controllers and sets the city-state display on the ActionMgr, and it
 * must come first, because DeathCallBack and ShowFootShadow use MeControler without a null check.
 * The damage and effect callbacks pass through to the skill controller. DeathCallBack branches by
 * entity type and then by map to remove the entity, open revive or fail views, and report results.
 * The win and loop callbacks return the ActionMgr to "idel", and loopNum counts loops between
 * InitLoopNum calls.
 */
using UnityEngine;
using com.game;
using com.game.vo;
using com.game.module.map;
using com.game.module;
using Com.Game.Module.Copy;
using com.game.Public.Message;
using com.game.manager;
using com.game.utils;
using com.game.data;
using com.game.module.test;
using com.game.consts;
using System.Globalization;
using com.game.Public.Confirm;
using com.game.Public.Revive;
using com.game.sound;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.u3d.bases.controller;
using Com.Game.Speech;
using Com.Game.Module.Adventure;
using com.game.module.ShenMoDian;
using com.game.module.battle;
using com.game.module.siege;
using com.game.module.main;
using com.game.module.PVPLd;
using com.game.module.GuildBattle;
using com.game.module.BraveDuel;
using Com.Game.Module.Trump;
using Com.Game.Module.Boss;
using Com.Game.Module.SummonBoss;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.PvpDuel;
using Assets.Scripts.com.game.module.KingWar;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ActionEventController : MonoBehaviour
{
    /// <summary>
    /// Stays null until the property is assigned; the damage and effect callbacks do nothing while
    /// it is null.
    /// </summary>
    private SkillController skillController;
    /// <summary>
    /// Public and also written by the setter, so it can hold a controller that differs from
    /// skillController.MeController if it is set directly.
    /// </summary>
    public ActionControler MeControler;
    public SkillController SkillController
    {
        get
        {
            return skillController;
        }
        set
        {
            // The field is stored before MeController is read, so a null value is kept and the
            // next line then throws.
            skillController = value;
            MeControler = skillController.MeController;

            var tAm = transform.GetComponent<ActionMgr>();
            // Without an ActionMgr the controllers stay cached but the city-state check is
            // skipped.
            if (tAm == null)
                return;

            var type = MeControler.GetMeVo().Type;
            // An NPC that uses role mode is checked as a player.
            if (type == EntityType.ET_NPC && MeControler.GetMeVo().NpcUseRoleMode)
                type = EntityType.ET_PLAYER;

            // taoism becomes 2 when the body is changed to a nonzero target type; otherwise it is
            // 0.
            var taoism = MeControler != null && MeControler.GetMeVo() != null && MeControler.GetMeVo().ChangedBody && MeControler.GetMeVo().ChangedTargetType != 0 ? 2 : 0;

            // Only tried when the first test gave 0: a PlayerVo carrying a FightSpirit also yields
            // 2.
            if (taoism == 0)
                taoism = MeControler != null && MeControler.GetMeVoByType<PlayerVo>() != null && MeControler.GetMeVoByType<PlayerVo>().FightSpirit != null ? 2 : 0;

            tAm.CheckIsShowCityState(type, MapParser.Instance.MapVo.type, true, taoism);
        }
    }

    private void CheckDamanage(int attNum)
    {
        // CanExeCheckDamage gates every hit; attNum is passed on unchanged.
        if (skillController != null && skillController.CanExeCheckDamage())
        {
            skillController.CheckDamage(attNum);
        }
    }


    /// <summary>
    /// value is not used; the effect shown depends only on the skill controller.
    /// </summary>
    private void ShowActionEffect(int value)
    {
        if (skillController != null)
        {
            skillController.ShowEffect();
        }
    }


    //有可能针对的是非玩家动作，进行的多个形象的方法，暂时遗留方法还挂在原地
    private void DeathCallBack(int type)
    {
        // Monsters, escorts and pets each get their own branch; every other type takes the final
        // else.
        BaseRoleVo roleVo = MeControler.GetMeVo();

        if (roleVo.Type == EntityType.ET_MONSTER)
        {
            SysMonsterVo monsterVO = MeControler.GetMeVoByType<MonsterVo>().MonsterVO;
            // The kill counts for the copy's clear goal.
            com.game.module.copy.CopyClearManager.Instance.addCopyClearData(com.game.module.copy.CopyClearDataType.TYPE_KILL_MONSTER, (uint)monsterVO.id);
            // The invariant culture keeps the id string free of locale formatting when used as the
            // key.
            MonsterMgr.Instance.RemoveMonster(roleVo.Id.ToString(CultureInfo.InvariantCulture));
        }
        else if (roleVo.Type == EntityType.ET_ESCORT)
        {
            PlayerVo playerVo = roleVo as PlayerVo;
            // An escort is detached from the master recorded in followMasterId.
            PlayerMgr.instance.removeFollow(playerVo.Id, playerVo.followMasterId);
        }
        else if (roleVo.Type == EntityType.ET_PET)
        {
            TrumpVo trump = roleVo as TrumpVo;

            //主将圣魔殿皎月死亡更新宝箱状态
            if (MapParser.Instance.NeedSyn == false && trump.MasterVo != null && trump.MasterVo.Id != MeVo.instance.Id && !MapParser.Instance.IsZiFu)
            {
                // This runs only when the map needs no sync, the pet has a master that is not the
                // local hero, and the map is not IsZiFu.
                Singleton<ShenMoDianMode>.Instance.Update();
                CoroutineManager.StartCoroutine(Singleton<MapControl>.Instance.CheckAuthChangeTrump(trump.MasterVo)); //主将角色切换成活着的皎月最高队伍值阵形
            }
            
            // Only the local hero's own pet reports HP 0 and tells the pet skill controller it
            // died.
            if ((roleVo as TrumpVo).MasterVo == MeVo.instance)
            {
                Singleton<TrumpControl>.Instance.SendHpChange(roleVo.Id, 0);
                MeControler.trumpSkillController.PetDead();
            }

            // When a death object exists, it is shown and the cloth object is hidden first.
            if (MeControler.GoDeath != null)
            {
                if (MeControler.Me != null && MeControler.Me.GoCloth != null)
                {
                    MeControler.Me.GoCloth.SetActive(false);
                }
                MeControler.GoDeath.SetActive(true);
            }
        }
        else
        {
            if (Singleton<ChangeCamaraTORView>.Instance.IsOpened)
            {
                Singleton<ChangeCamaraTORView>.Instance.RoleDead(roleVo.Id, MeControler.transform);
            }

            // The revive and fail handling below applies only to the local hero; every player
            // takes the later steps.
            if (roleVo == MeVo.instance)
            {
                if (MapMode.InStory == false)
                {
                    // 角色死亡 播个音乐！
                    SoundMgr.Instance.PlaySceneAudio("1006");
                    // Skipped during story mode, as is the fail view further down.
                    MapMode.Instance.RoleDeath(MeVo.instance.Id);
                }

                //带复活界面的地图判断
                if (MapParser.Instance.IsWildBoss || MapParser.Instance.IsCrystal
                    || MapParser.Instance.IsStarMaze || MapParser.Instance.IsMySticalFb || MapParser.Instance.IsConvoyMap
                    || MapParser.Instance.IsCrossBoss || MapParser.Instance.IsMPAKMap)
                {
                    // This is the first match of the chain, so wild boss, crystal, star maze,
                    // mystical, convoy, cross boss and MPAK maps open ReviveView and never reach
                    // the empty branch below.
                    Singleton<ReviveView>.Instance.OpenView(Singleton<MapMode>.Instance.reviveNum);
                }
                else if (MapParser.Instance.MapId == 40001)    //世界BOSS
                {
                    Singleton<BossTipsView>.Instance.Revive();
                }
                else if (MapParser.Instance.IsTwelveHolyWar)    //12圣战2.0
                {
                    Singleton<TwelveHolyWarBattleView>.Instance.Revive();
                }
                else if (MapParser.Instance.isLoveCopy)    //情人节活动
                {
                    Singleton<Assets.Scripts.com.game.module.Love.LoveFightView>.Instance.Revive();
                }
                else if (MapParser.Instance.IsCampWarMap)    //阵营战
                {
                    Singleton<Com.Game.Module.Camp.CampTaskView>.Instance.Revive();
                }
                else if (MapParser.Instance.MapId == 60008 || MapParser.Instance.MapId == 60009)    //攻城战
                {
                    // Info is refreshed before the guild name is compared. A member of the guild
                    // named by SiegeMode waits refTime; anyone else waits 10.
                    SiegeMode.Instance.RefreshSiegeInfo();
                    if (SiegeMode.Instance.guildName == MeVo.instance.guildName)
                        MainSiege.Instance.Revive((int)SiegeMode.Instance.refTime);
                    else
                        MainSiege.Instance.Revive(10);
                }
                else if (MapParser.Instance.IsLuanDou || MapParser.Instance.IsGuildPreBattleMap)    //龙虎激战、军团预赛
                {
                    PVPLuanDouBattleView.Instance.Revive();
                }
                else if (MapParser.Instance.IsKingWarFinals)
                {
                    KingWarFinalFightView.Instance.Revive();
                }
                else if (BossRandomMode.Instance.IsSummonBossMap())
                {
                    Com.Game.Module.Guild.GuildBoss.GuildBossTipsView.Instance.Revive();
                }
                else if (MapParser.Instance.IsGuildPromotionMap)
                {
                    GuildWarPromotion.Instance.Revive();
                }
                else if (Com.Game.Module.ClimbTower.ClimbTowerMode.Instance.IsTowerMapId(MapParser.Instance.MapId))
                {
                }
                else if (Com.Game.Module.Exploration.ExplorationMode.Instance.isExplorationCopy(MapParser.Instance.MapId)
                    || Com.Game.Module.FiveRefine.FiveRefineMode.Instance.IsStrenStoneMap(MapParser.Instance.MapId)
                    || TeamCopyMode.Instance.IsTeamCopyMap()
                    || MapParser.Instance.IsWildBoss || MapParser.Instance.IsCrystal
                    || MapParser.Instance.IsStarMaze || MapParser.Instance.IsMySticalFb
                    || MapParser.Instance.IsCrossBoss
                    || MapParser.Instance.IsMPAKMap
                    || MapParser.Instance.IsCrossTeamDuel)
                {
                }
                else if (MapParser.Instance.MapId != 60001 && MapParser.Instance.MapId != 0 && MapParser.Instance.MapId != 62000
                    && MapParser.Instance.MapId != 97102
                    && !MapParser.Instance.IsPVPMap && !MapParser.Instance.IsKingWarRank && !MapParser.Instance.IsPkRoom && !MapParser.Instance.IsConvoyMap
                    && !MapParser.Instance.IsJobDuel && !MapParser.Instance.IsGuildRift
                    && !MapParser.Instance.isBraveDuel)
                {
                    // Map type FAIRY_LAND with subtype 7 gets no fail view here;
                    // AdventureControl.OneHeroDeath is called for it further down.
                    if (!(MapParser.Instance.MapVo.type == MapType.FAIRY_LAND && MapParser.Instance.MapVo.subtype == 7))
                    {
                        // Speech 21 plays only when the assassin speech is active.
                        if (SpeechMgr.Instance.IsAssassinSpeech)
                        {
                            SpeechMgr.Instance.PlaySpeech(21);
                        }
                        // The fail view opens with arguments 2 and 0.
                        if (MapMode.InStory == false)
                        {
                            // 关卡战斗模式中英雄死亡
                            Singleton<CopyControl>.Instance.OpenCopyFailView(2, 0);
                        }
                    }
                }
                else if (MapParser.Instance.MapId == 0)
                {
                    // Map id 0 is excluded from the branch above, so it reaches this panel.
                    Singleton<Com.Game.Module.GoldHit.GoldHitMainView>.Instance.OpenFailPannel(false);
                }
            }

            // Followers skip all the result reporting; it applies to every other player death, not
            // just the local hero's.
            if (!MeControler.GetMeVoByType<PlayerVo>().IsFollow())
            {
                // Arena and luan dou are told of each such death whatever the map is.
                Singleton<Com.Game.Module.Arena.ArenaControl>.Instance.OneHeroDeath(MeControler.Me as PlayerDisplay);
                Singleton<com.game.module.PVPLd.LuanDouMiniMode>.Instance.OnePlayerDeth(MeControler.Me as PlayerDisplay);
                // The god challenge's end as the arena's: the hero's death a loss, his defender's a win (64_2 reads 0 as won);
                // in the guild rift a rival's death is a kill (103_7).
                if (MapParser.Instance.IsShenMoDian)
                {
                    Singleton<ShenMoDianMode>.Instance.SendChallengeResult((byte)(roleVo.Id == MeVo.instance.Id ? Com.Game.Module.Arena.ChallengeResult.Fail : Com.Game.Module.Arena.ChallengeResult.Success));
                }
                if (MapParser.Instance.IsGuildRift && roleVo.Id != MeVo.instance.Id)
                {
                    Singleton<Assets.Scripts.com.game.module.GuildRift.GuildRiftControl>.Instance.SendChallengeResult((byte)Com.Game.Module.Arena.ChallengeResult.Success);
                }
                if (MapParser.Instance.MapVo.type == MapType.FAIRY_LAND && MapParser.Instance.MapVo.subtype == 7)
                {
                    Singleton<Com.Game.Module.Adventure.AdventureControl>.Instance.OneHeroDeath(MeControler.Me as PlayerDisplay);
                }

                // A PVP death is reported here only when the duel is against a robot.
                if (MapParser.Instance.IsPVPMap && PVPDuelMode.Instance.IsVSRobot())
                {
                    Singleton<PVPDuelControl>.Instance.PlayerDeath(MeControler.Me as PlayerDisplay);
                }

                if(TeamCopyMode.Instance.IsTeamCopyMap() || TeamCopyMode.Instance.IsXiaoLingShi())
                {
                    // In team copies, and in the IsXiaoLingShi case, deaths are reported only when
                    // the teammate is a robot.
                    if(TeamCopyMode.Instance.IsTeammateRobot())
                        TeamCopyMode.Instance.PlayerDeath(MeControler.Me);
                }
                

                //如果自己是PVP机器人死亡，需要统计对方玩家信息
                if (PlayerRobotMgr.Instance.IsPVPRobot)
                {
                    // Only the first matching map type gets the report.
                    if (MapParser.Instance.IsPVPMap)
                        PVPDuelControl.Instance.PlayerDeath(MeControler.Me as PlayerDisplay);
                    else if (TeamCopyMode.Instance.IsTeamCopyMap())
                        TeamCopyMode.Instance.PlayerDeath(MeControler.Me);
                    else if (MapParser.Instance.isBraveDuel)
                        Singleton<BraveDuelControl>.Instance.PlayerDeath(MeControler.Me as PlayerDisplay);
                    else if (MapParser.Instance.IsJobDuel)
                        Singleton<com.game.module.JobDuel.JobDuelControl>.Instance.PlayerDeath(MeControler.Me as PlayerDisplay);
                }
            }

            // Runs for every role in this branch, so a dead master drops all its followers.
            PlayerMgr.instance.removeFollowsByMaster(roleVo.Id);
        }
    }

    public void ShowFootShadow(int show)
    {
        // Any nonzero value shows both the foot shadow and the fashion effect; 0 hides both.
        MeControler.Me.ShowFootShadow(show != 0);
        MeControler.Me.SetFashionEffectVisible(show != 0);
    }

    public void NoBeFind(int NoBefind)
    {
        if (MeControler == null || MeControler.Me == null)
        {
            return;
        }
        // Only 1 sets NoBeFind; any other value clears it and rechecks hiding.
        MeControler.Me.NoBeFind = NoBefind == 1;
        if (!MeControler.Me.NoBeFind)
        {
            MeControler.Me.CheckHide();
        }
    }

    private void WinCallBack()
    {
        // Map type 1, or a missing parser or map, skips the award step; the return to idle below
        // happens regardless.
        if (MapParser.Instance != null && MapParser.Instance.MapVo != null && MapParser.Instance.MapVo.type != 1)
        {
            Singleton<AwardControl>.Instance.winActionPlayOver();
        }
        gameObject.GetComponent<ActionMgr>().SetImmediately("idel");
    }
    private int loopNum = 0;
    /// <summary>
    /// Each call adds one to loopNum. Once loopNum reaches num the action goes idle; before that
    /// the skill data is reset. Example: with num 3, calls one and two reset and call three goes
    /// idle. Because nothing here clears the counter, later calls go idle at once until InitLoopNum
    /// runs. A num of 0 or less goes idle on the first call.
    /// </summary>
    private void LoopStop(int num)
    {
        loopNum++;
        if (num <= loopNum)
        {
            var tAm = transform.GetComponent<ActionMgr>();
            tAm.SetImmediately("idel");
        }
        else
        {
            SkillController.ResetData();
        }
    }
    public void InitLoopNum()
    {
        // Call this before a new looped action so LoopStop counts from zero.
        loopNum = 0;
    }
}
