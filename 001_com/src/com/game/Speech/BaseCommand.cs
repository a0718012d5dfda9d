using System.Collections.Generic;

namespace Com.Game.Speech
{
    /// <summary>
    /// A voice line command of one role type: each command fills its cooldown (seconds), its
    /// probability (out of 100) and its candidate sound ids in InitData, called on creation.
    /// </summary>
    public class BaseCommand
    {
        protected float cd;
        protected int probability;
        protected List<string> soundList = new List<string>();

        public BaseCommand()
        {
            InitData();
        }

        protected virtual string roleType
        {
            get { return string.Empty; }
        }

        protected virtual void InitData()
        {
        }
    }
}
