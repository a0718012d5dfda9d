/*
 * Declares voice-line commands for two role types. MagicCommand and AssassinCommand override
 * roleType with the strings "Magic" and "Assassin". Each leaf class overrides InitData to set cd,
 * probability and the sound ids it registers in soundList.
 */
namespace Com.Game.Speech
{
    public class MagicCommand : BaseCommand
    {
        protected override string roleType
        {
            get
            {
                return "Magic";
            }
        }
    }

    public class MagicContinueMoveDirectionCommand: MagicCommand
    {
        protected override void InitData()
        {
            // Registers two sound ids; most commands here register only one.
            cd = 60f;
            probability = 50;
            soundList.Add("20001");
            soundList.Add("20002");
        }
    }

    public class MagicUseSkillAndMonsterOver7Command : MagicCommand
    {
        protected override void InitData()
        {
            cd = 20f;
            probability = 40;
            soundList.Add("20003");
        }
    }

    public class MagicAttackedAndMonster0to4Command : MagicCommand
    {
        protected override void InitData()
        {
            cd = 30f;
            probability = 20;
            soundList.Add("20004");
            soundList.Add("20005");
        }
    }

    public class MagicHPBelowPercent5Command : MagicCommand
    {
        protected override void InitData()
        {
            cd = 30f;
            // probability 100, as in every command here except the first three Magic ones, which
            // use 50, 40 and 20.
            probability = 100;
            soundList.Add("20010");
            soundList.Add("20011");
        }
    }

    public class MagicNormalSkillCycleCommand : MagicCommand
    {
        protected override void InitData()
        {
            cd = 60f;
            probability = 100;
            soundList.Add("20016");
        }
    }

    public class MagicClearanceFailedCommand : MagicCommand
    {
        protected override void InitData()
        {
            cd = 60f;
            probability = 100;
            soundList.Add("20017");
        }
    }

    public class MagicWinCommand : MagicCommand
    {
        protected override void InitData()
        {
            // A cd of 0 is set here and on both Assassin leaf commands.
            cd = 0f;
            probability = 100;
            soundList.Add("20022");
        }
    }

    public class AssassinCommand : BaseCommand
    {
        protected override string roleType
        {
            get
            {
                return "Assassin";
            }
        }
    }

    public class AssassinClearanceFailedCommand : AssassinCommand
    {
        protected override void InitData()
        {
            cd = 0f;
            probability = 100;
            soundList.Add("30014");
        }
    }

    public class AssassinDeadCommand : AssassinCommand
    {
        protected override void InitData()
        {
            cd = 0f;
            probability = 100;
            soundList.Add("30018");
        }
    }
}
