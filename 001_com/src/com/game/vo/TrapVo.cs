/*
 * Describes a trap by its config id, a delay and whether it needs a control script, and loads its
 * SysTrapVo row the first time it is read.
 */
namespace com.game.vo
{
    using com.game.data;
    using com.game.manager;

    public class TrapVo : BaseRoleVo
    {
        private SysTrapVo _sysTrapVo;
        public uint TrapId;
        public float delay;
        public bool NeedControlScript;

        public TrapVo()
        {
            // The flag starts true and stays true unless it is set false later.
            this.NeedControlScript = true;
        }

        public SysTrapVo SysTrapVo
        {
            get
            {
                // The row is fetched only once, so changing TrapId after the first read still
                // returns the old row.
                if (this._sysTrapVo == null)
                {
                    this._sysTrapVo = BaseDataMgr.instance.GetDataById<SysTrapVo>(this.TrapId);
                }
                return this._sysTrapVo;
            }
        }

        /// <summary>
        /// These are trap category ids with explicit values from 1 to 13, with no zero member.
        /// </summary>
        public enum TrapVoIdType
        {
            TYPE_SOLID = 1,
            TYPE_LOCK = 2,
            TYPE_THING = 3,
            TYPE_BUFF = 4,
            TYPE_CANDY = 5,
            TYPE_COLLECTION = 6,
            TYPE_SKYDROPITEM = 7,
            TYPE_RESOURCE_FIGHT = 8,
            TYPE_CRYSTA = 9,
            TYPE_MTASK = 10,
            TYPE_GUILDWAR = 11,
            TYPE_STARWAR = 12,
            TYPE_CAMP = 13
        }
    }
}
