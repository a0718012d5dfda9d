/*
 * Represents a player's trump as a role: it holds the server PTrump record, computed attributes,
 * fight value and config rows that are looked up once and then cached. Assigning pTrump rebuilds
 * the normal skill list. If attr is already set, assigning pTrump copies attributes from it
 * through setAttrByPBase; otherwise TrumpLogic computes them. Server attributes therefore need to
 * be in attr before pTrump is assigned. The CurHp setter passes HP changes on to MeVo, to
 * DATA_HP_UPDATE listeners and to the controller's skill and animation state. TrumpNormalSkillVo
 * pairs a skill id with an open flag and looks up its skill row once.
 */
using com.game.data;
using com.game.manager;
using com.game.vo;
using Com.Game.Module.Trump;
using com.u3d.bases.display.character;
using PCustomDataType;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace com.game.vo
{
    [Serializable]
    public class TrumpVo : BaseRoleVo
    {
        private SysTrumpAdvance _sysAdvance;
        private SysTrumpVo _sysTrump;
        private PTrump _pTrump;
        private uint _sumtrain;
        private uint _talentSkill; //防重复获取天赋技能
        public PlayerVo MasterVo;
        public PlayerDisplay MasterDisplay;
        private List<TrumpNormalSkillVo> _normalskillList;
        public ulong PlayerRoleId;

        public float critRatio = 1;
        public int critType;

        public int attackByHurt;
        public int attackByHurtPer;
        public int poisonHurt;
        public uint addMasterMpRecover;
        public byte group;
        public byte set;

        public Dictionary<int, List<Com.Game.Module.Trump.TrumpSpecialEffectVo>> trumpSpecialEffects =
            new Dictionary<int, List<Com.Game.Module.Trump.TrumpSpecialEffectVo>>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ulong _fight;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private PBaseAttr _attr;

        /// <summary>
        /// Keeps only the low 32 bits, so 0x100000005 becomes 5.
        /// </summary>
        public static uint long2int(ulong id)
        {
            return (uint) id;
        }

        public override ulong CurHp
        {
            set
            {
                // Setting the same value does nothing, so no events are raised for an unchanged
                // HP.
                if (value != this.CurHp)
                {
                    base.CurHp = value;

                    // Tells MeVo when this trump belongs to the local player.
                    if (MasterVo != null && MeVo.instance.Id == MasterVo.Id)
                    {
                        MeVo.instance.DataUpdate(MeVo.DataMyPetHpUpdate);
                    }

                    // Outside map type 1, the generic HP event is sent for other players' trumps,
                    // and for the local player's own trump only when IsZiFuFight is true.
                    if (MapParser.Instance.MapVo != null && MapParser.Instance.MapVo.type != 1 &&
                        this.MasterVo != null)
                    {
                        //如果自己是主角 且 不是自负模式 是别人都不派发
                        if (MeVo.instance.Id != MasterVo.Id
                            || MapParser.Instance.IsZiFuFight)
                        {
                            this.DataUpdate(com.game.vo.BaseRoleVo.DATA_HP_UPDATE);
                        }
                    }
                    if (Controller != null)
                    {
                        // Lost HP as ten-thousandths of max HP: with Hp 2000 and CurHp 1500 this
                        // gives 2500.
                        this.Controller.trumpSkillController
                            .CheckAddAttackByHurt((uint) ((float) (Hp - CurHp)*10000f/Hp));
                        // When the controller is in state 11 and HP is above zero, it is returned
                        // to the idel animation, its foot shadow is shown and the around skill
                        // effect is added back.
                        if (Controller.ACTControler.State == 11 && this.CurHp > 0)
                        {
                            Controller.ACTControler.SetImmediately("idel");
                            Controller.Me.ShowFootShadow(true);
                            Controller.trumpSkillController.AddAroundSkillEffect();
                        }
                    }
                }
            }

            get { return base.CurHp; }
        }

        public uint trumpId //策划定义的精灵id
        {
            get { return pTrump.trumpId; }
        }

        public uint talentSkill //精灵天赋
        {
            get
            {
                // Always returns 0, whatever pTrump holds.
                return 0; //此功能取消
            }
        }

        public ulong fight //精灵战力
        {
            get { return _fight; }
            set { _fight = value; }
        }

        public PBaseAttr attr //精灵属性集合
        {
            get { return _attr; }
            set { _attr = value; }
        }

        public PTrump pTrump //玩家服务器数据
        {
            get { return _pTrump; }
            set
            {
                _pTrump = value;
                // The skill list is rebuilt from the new record before attributes are set, on
                // every assignment.
                _normalskillList = TrumpLogic.CreateTrumpNormalSkillList(_pTrump);
                if (attr != null)
                {
                    setAttrByPBase(attr, true);
                    // Fight value is copied from the existing attribute set only in this branch.
                    this.fight = this.attr.fightPoint; // 更改精灵界面从浏览器进入创建模型时战力不显示问题
                }
                else
                {
                    TrumpLogic.calcTrumpAllProperty(this);
                }
            }
        }

        public uint sumTrain
        {
            get
            {
                // Zero counts as not yet computed, so a sum of 0 is recalculated on every read.
                // Once a nonzero sum is cached, later changes to pTrump.train are not reflected.
                // Reading it needs pTrump with at least four train entries.
                if (_sumtrain != 0)
                {
                    return _sumtrain;
                }
                for (int i = 0; i < 4; i++)
                {
                    _sumtrain += pTrump.train[i].val;
                }
                return _sumtrain;
            }
        }

        public int resGrade //服用God果实减少的战力系数
        {
            get
            {
                // With no record or star 0 the result is 0; otherwise it is the star row's grade
                // minus one, so grade 3 gives 2.
                if (pTrump == null || pTrump.star == 0)
                {
                    return 0;
                }
                return TrumpLogic.GetSysTrumpStarByID((int) pTrump.trumpId, pTrump.star).grade - 1;
            }
        }

        public List<TrumpNormalSkillVo> normalSkillList
        {
            get { return _normalskillList; }
        }

        public SysTrumpVo SysTrump
        {
            get
            {
                // Cached by the trumpId seen on first read; assigning a different pTrump later
                // keeps the old row.
                if (_sysTrump == null)
                {
                    _sysTrump = BaseDataMgr.instance.GetSysTrump(this.trumpId);
                }
                return _sysTrump;
            }
        }

        public SysTrumpAdvance SysAdvance
        {
            get
            {
                // Uses trumpId directly as the advance row id and is cached the same way.
                if (this._sysAdvance == null)
                {
                    this._sysAdvance =
                        BaseDataMgr.instance.GetDataById<SysTrumpAdvance>(this.trumpId);
                }
                return this._sysAdvance;
            }
        }

        public void setUnEmbedMarks(ushort markId)
        {
            if (_pTrump == null)
                return;
        }
    }

    public class TrumpNormalSkillVo
    {
        private SysSkillBaseVo _skillInfo;

        public uint id;

        public bool isOpen;


        public SysSkillBaseVo skillInfo
        {
            get
            {
                if (_skillInfo == null)
                {
                    // The row is looked up once by id and reused afterwards.
                    _skillInfo = BaseDataMgr.instance.GetSysSkillBaseVo(id);
                }
                return _skillInfo;
            }
        }
    }
}
