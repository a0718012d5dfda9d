using com.game;
using com.game.module.test;
using com.game.vo;
using com.net.interfaces;
using Com.Game.Module.ClimbTower;
using Proto;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// A copy's reward (8_5): read into AwardMode, the player's win action plays, then the
    /// award view opens; play can't be interrupted from the reward until the award is taken. On a
    /// tower floor it is the floor's result, handed to ClimbTowerControl.
    /// </summary>
    public class AwardControl : BaseControl<AwardControl>
    {
        /// <summary>False from a copy's reward until its award view is done.</summary>
        public bool CanInterrupt = true;

        /// <summary>A reward came and the win action still has to play.</summary>
        public bool bWaitPlayWinAnim;

        protected override void NetListener()
        {
            AppNet.main.addCMD(2053u, Fun_8_5);
        }

        private void Fun_8_5(INetData data)
        {
            DungeonRewardMsg_8_5 msg = new DungeonRewardMsg_8_5();
            msg.read(data.GetMemoryStream());
            Singleton<AwardMode>.Instance.UpdateAwardData(msg);
            Singleton<CopyPointMode>.Instance.UpdateStar((uint)MeVo.instance.mapId, msg.grade);
            // A tower floor's end is its result (a grade: cleared, none: failed): the tower goes
            // on to the next floor or shows its fail, with no award view.
            if (Singleton<ClimbTowerMode>.Instance.IsTowerMapId(MapParser.Instance.MapId))
            {
                Singleton<ClimbTowerControl>.Instance.ReciveChallengeResult((byte)(msg.grade > 0 ? 1 : 0));
                return;
            }
            CanInterrupt = false;
            bWaitPlayWinAnim = true;
            PlayWinAnim();
        }

        /// <summary>The player's win action ends the wait.</summary>
        public void PlayWinAnim()
        {
            bWaitPlayWinAnim = false;
            winActionPlayOver();
        }

        public void winActionPlayOver()
        {
            Singleton<CopyAwardView>.Instance.OpenView();
        }

        /// <summary>The award is taken: the copy ends.</summary>
        public void AwardEnd()
        {
            CanInterrupt = true;
            Singleton<CopyAwardView>.Instance.CloseView();
            Singleton<CopyControl>.Instance.CopyEnd(true, Singleton<AwardMode>.Instance.award.isFirstPass);
        }
    }
}
