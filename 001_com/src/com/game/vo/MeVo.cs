using System.Collections.Generic;
using com.game.consts;
using com.game.data;

namespace com.game.vo
{
    /// <summary>
    /// The hero: the player's own role, with its wallet (gold, diamonds and the other moneys),
    /// experience, account and equipment sets. DataUpdate(code) tells the role's own handlers and
    /// every DataUpdated listener.
    /// </summary>
    public class MeVo : PlayerVo
    {
        public static MeVo instance = new MeVo();

        /// <summary>The hero's buffs to check for a transformation card when its look is set up again (used once).</summary>
        public List<uint> BuffList;

        // The hero's HP changed (the code BaseRoleVo's HP change tells), and a hit took more than a tenth of it.
        public static readonly int DataHpUpdate = DATA_HP_UPDATE;
        public static readonly int DataHurtOverPercent10Update = 105;
        public static readonly int DataHpMpUpdate = 101;
        public static readonly int DataMyPetHpUpdate = 102;
        public static readonly int DataLoveStatusUpdata = 103;
        public static readonly int DataMyPetSummon = 104;

        public event MeDataUpateHandler DataUpdated;
        public event DataUpateHandlerWithParam DataUpdatedWithParam;

        public string accountName = string.Empty;
        public uint serverId;
        public uint qqZoneId;
        public uint regTime;
        public byte nation;
        public bool MyHeadIconPass;
        public bool isShowSq;
        public ushort photoFrameID;
        public byte chatBeautify;
        public bool showWelcome;

        public ulong gold;
        public ulong diamond;
        public ulong bindingDiamond;
        public ulong magicCrystal;
        public ulong livenessCoin;
        public ulong arenaCoin;
        public uint expedition;
        public ulong ctdCoin;
        public uint consumeDiam;
        public uint DiamNeedForVigour;
        public uint charm;
        public uint refinePoint;

        public ulong exp;
        public ulong expFull;
        public int pkMode = 1;
        public int Collect;
        public int monWave;
        public SysRedCostVo RedCostVo;

        public bool loveOnline;
        public uint loveTime;
        public ushort loveFaithLvl;
        public bool IsMarryCruise;
        internal FollowLovePlayer FollowLove;

        public byte EquipSet;
        public List<byte> EquipSetList = new List<byte>();
        public bool TeamFollowState;
        private bool titleActive = true;

        public bool IsSingleDog
        {
            get { return this.loveState == LoveState.SingleDog; }
        }

        public bool IsMarry
        {
            get { return this.loveId != 0 && this.loveState != LoveState.SingleDog && this.loveState != LoveState.Single; }
        }

        /// <summary>Gold in ten-thousands, for labels too narrow for the whole number.</summary>
        /// <summary>Whether one of the hero's trumps is a legend pet (TrumpMode tells).</summary>
        public bool HasLegendPet()
        {
            Com.Game.Module.Trump.TrumpMode trumps = com.game.module.test.Singleton<Com.Game.Module.Trump.TrumpMode>.Instance;
            return trumps.AllTrumps.Exists(trump => trumps.IsLegendPet(trump));
        }

        public string DiamStr
        {
            get { return (this.gold / 10000) + "w"; }
        }

        /// <summary>Tells the hero's listeners of each hp change (as an hp change and as an hp/mp change: the fight
        /// panels' bars), and of a loss of more than a tenth of the full hp.</summary>
        public override ulong CurHp
        {
            get { return base.CurHp; }
            set
            {
                ulong old = base.CurHp;
                base.CurHp = value;
                if (old != value)
                {
                    this.DataUpdate(DataHpUpdate);
                    this.DataUpdate(DataHpMpUpdate);
                    if (value < old && (old - value) * 10 > this.Hp)
                    {
                        this.DataUpdate(DataHurtOverPercent10Update);
                    }
                }
            }
        }

        public new void DataUpdate(int code = 0)
        {
            base.DataUpdate(code);
            if (this.DataUpdated != null)
            {
                this.DataUpdated(this, code);
            }
        }

        public ulong GetMoneyByType(StoreShopConst.MoneyType type)
        {
            switch (type)
            {
                case StoreShopConst.MoneyType.Diamond:
                    return this.diamond;
                case StoreShopConst.MoneyType.Gold:
                    return this.gold;
                case StoreShopConst.MoneyType.ARENA:
                    return this.arenaCoin;
                case StoreShopConst.MoneyType.EXPEDITION:
                    return this.expedition;
                case StoreShopConst.MoneyType.Liveness:
                    return this.livenessCoin;
                case StoreShopConst.MoneyType.CTD:
                    return this.ctdCoin;
                case StoreShopConst.MoneyType.Diam_Bind:
                    return this.bindingDiamond;
                default:
                    return 0;
            }
        }

        /// <summary>Keeps a money's new amount in the field GetMoneyByType reads for its type (magic crystals in magicCrystal).</summary>
        public void SetMoneyByType(StoreShopConst.MoneyType type, ulong value)
        {
            switch (type)
            {
                case StoreShopConst.MoneyType.Diamond:
                    this.diamond = value;
                    break;
                case StoreShopConst.MoneyType.Gold:
                    this.gold = value;
                    break;
                case StoreShopConst.MoneyType.ARENA:
                    this.arenaCoin = value;
                    break;
                case StoreShopConst.MoneyType.EXPEDITION:
                    this.expedition = (uint)value;
                    break;
                case StoreShopConst.MoneyType.Liveness:
                    this.livenessCoin = value;
                    break;
                case StoreShopConst.MoneyType.CTD:
                    this.ctdCoin = value;
                    break;
                case StoreShopConst.MoneyType.Diam_Bind:
                    this.bindingDiamond = value;
                    break;
                case StoreShopConst.MoneyType.Mojing:
                    this.magicCrystal = value;
                    break;
            }
        }

        /// <summary>True while the hero follows the team leader; asked with cancel, it stops following.</summary>
        public bool CheckTeamFollowState(bool cancel = false)
        {
            bool following = this.TeamFollowState;
            if (cancel)
            {
                this.TeamFollowState = false;
            }
            return following;
        }

        public void SetTitleActive(bool visible)
        {
            this.titleActive = visible;
            this.UpdateTitleInfo();
        }
    }
}
