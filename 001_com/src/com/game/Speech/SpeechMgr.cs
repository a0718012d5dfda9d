using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.vo;

namespace Com.Game.Speech
{
    /// <summary>
    /// The voice lines of the hero's role type: the magic lines (sounds 2xxxx) for the fox job,
    /// the assassin lines (3xxxx) for the shadow job. PlaySpeech(event) plays the command of the
    /// events the fight code names: 5 a hit of more than a tenth of the HP, 6 the HP below 5%,
    /// 21 the assassin's death.
    /// </summary>
    public class SpeechMgr
    {
        public static readonly SpeechMgr Instance = new SpeechMgr();

        private readonly Dictionary<int, BaseCommand> commands = new Dictionary<int, BaseCommand>
        {
            { 5, new MagicAttackedAndMonster0to4Command() },
            { 6, new MagicHPBelowPercent5Command() },
            { 21, new AssassinDeadCommand() }
        };

        public bool IsMagicSpeech
        {
            get { return MeVo.instance.job == (int)PlayerConst.PlayerJobConst.JOB_YAOHU; }
        }

        public bool IsAssassinSpeech
        {
            get { return MeVo.instance.job == (int)PlayerConst.PlayerJobConst.JOB_MOYING; }
        }

        public void PlaySpeech(int speechEvent)
        {
            BaseCommand command;
            if (commands.TryGetValue(speechEvent, out command))
            {
                command.Play();
            }
        }
    }
}
