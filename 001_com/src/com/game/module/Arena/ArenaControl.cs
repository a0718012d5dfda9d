using com.game;
using com.game.module.DamageInfo;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using com.u3d.bases.display.character;
using Proto;

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// The arena, module 19 (19_n is command 4864 + n): puts the server's arena messages into
    /// ArenaMode, and reports the end of a challenge fought on the arena map (a hero dies: the
    /// player's own death is a loss, the rival's a win). The result is shown in the damage
    /// panel's arena tips. A reply with an error code is shown and changes nothing.
    /// </summary>
    public class ArenaControl : BaseControl<ArenaControl>
    {
        /// <summary>The map the arena challenges are fought on.</summary>
        public const uint ARENA_MAP_ID = 60001;

        private bool resultSent;

        protected override void NetListener()
        {
            AppNet.main.addCMD(4866, Fun_19_2);
            AppNet.main.addCMD(4869, Fun_19_5);
            AppNet.main.addCMD(4873, Fun_19_9);
            AppNet.main.addCMD(4874, Fun_19_10);
        }

        private void Fun_19_2(INetData data)
        {
            HeroesNearMsg_19_2 msg = new HeroesNearMsg_19_2();
            msg.read(data.GetMemoryStream());
            Singleton<ArenaMode>.Instance.UpdateNearList(msg.list);
        }

        private void Fun_19_5(INetData data)
        {
            HeroesChallengeMsg_19_5 msg = new HeroesChallengeMsg_19_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            DamageInfoView.curMyRank = Singleton<ArenaMode>.Instance.myArenaVo.rank;
            Singleton<ArenaMode>.Instance.UpdateChallengeResult(msg);
            Singleton<DamageInfoView>.Instance.OpenView(null, true);
        }

        private void Fun_19_9(INetData data)
        {
            HeroesPosMsg_19_9 msg = new HeroesPosMsg_19_9();
            msg.read(data.GetMemoryStream());
            Singleton<ArenaMode>.Instance.UpdateMyRank(msg.pos);
        }

        /// <summary>A challenge starts: the rival is kept for the fight; the arena window and the activity hall close
        /// before the switch to the arena map, as the other windows that start a fight close.</summary>
        private void Fun_19_10(INetData data)
        {
            HeroesChallengeBeginMsg_19_10 msg = new HeroesChallengeBeginMsg_19_10();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ArenaView>.Instance.CloseView();
            Singleton<ExperienceView>.Instance.CloseView();
            resultSent = false;
            Singleton<ArenaMode>.Instance.SetVsInfo(msg.vsInfo);
        }

        /// <summary>Challenges the rival at this rank.</summary>
        public void ReqChallenge(ushort pos)
        {
            AppNet.gameNet.send(Module_19.write_19_10(pos));
        }

        public void OneHeroDeath(PlayerDisplay playerDisplay)
        {
            if (playerDisplay == null || MapParser.Instance.MapId != ARENA_MAP_ID)
            {
                return;
            }
            SendResult(MeVo.instance.Id == playerDisplay.GetVo().Id ? ChallengeResult.Fail : ChallengeResult.Success);
        }

        /// <summary>A pet's death decides nothing while its master still stands.</summary>
        public void OnePetDeath(PetDisplay petDisplay)
        {
            if (petDisplay == null || MapParser.Instance.MapId != ARENA_MAP_ID)
            {
                return;
            }
            PlayerVo master = petDisplay.GetMeVoByType<TrumpVo>().MasterVo;
            if (master.CurHp <= 0)
            {
                SendResult(MeVo.instance.Id == master.Id ? ChallengeResult.Fail : ChallengeResult.Success);
            }
        }

        /// <summary>One result a challenge: later deaths of the same fight send nothing.</summary>
        private void SendResult(ChallengeResult result)
        {
            if (resultSent)
            {
                return;
            }
            resultSent = true;
            AppNet.gameNet.send(Module_19.write_19_5((byte)result));
        }
    }
}
