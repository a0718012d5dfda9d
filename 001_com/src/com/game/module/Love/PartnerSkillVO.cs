/*
 * Wraps one partner skill table row and exposes the skill's display data, lock state, feeding
 * progress and upgrade checks, using the PLoveSkill the server sends. The current skill row is
 * looked up lazily from the table row's skill id until updatePSkill replaces it with the server's
 * skill id. Every level-dependent property reads that cached row. Item costs come from the row's
 * goods array, indexed by the current skill level.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;

namespace com.game.module.Love
{
    public class PartnerSkillVO
    {
        SysPartnerSkillVo vo = null;

        private SysSkillBaseVo _skill;
        /// <summary>
        /// Loaded on first read from the table row's base skill, so the base skill is shown until
        /// updatePSkill overwrites this cache.
        /// </summary>
        private SysSkillBaseVo skill
        {
            get
            {
                if (_skill == null)
                {
                    _skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)vo.skill);
                }
                return _skill;
            }
        }

        /// <summary>
        /// Server state for this skill. Null means the skill is still locked, and isLocked,
        /// canFeed, canUpgrade and curProgress all depend on it.
        /// </summary>
        private PLoveSkill p;

        public PartnerSkillVO(SysPartnerSkillVo vo)
        {
            this.vo = vo;
        }

        /// <summary>
        /// 更新进度
        /// </summary>
        public void updateProgress(uint sum)
        {
            // Ignored while locked, so progress that arrives before updatePSkill is not kept.
            if (p != null)
                p.sum = sum;
        }
        /// <summary>
        /// 更新技能 数据 主要是替换技能id
        /// </summary>
        public void updatePSkill(PLoveSkill p)
        {
            this.p = p;
            // Replaces the cached row at once, so icon, name, level, costs and max-level checks
            // follow the server's skill id rather than the table's starting skill.
            this._skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(p.skillid);
        }

        /// <summary>
        /// 技能图标
        /// </summary>
        public int skillIcon
        {
            get { return skill.icon; }
        }

        /// <summary>
        /// 是否已上锁
        /// </summary>
        public bool isLocked
        {
            get { return p == null; }
        }
        /// <summary>
        /// 当前进度
        /// </summary>
        public float curProgress
        {
            get
            {
                if (isMaxLevel == true)
                    return 0;

                if (p != null)
                {
                    uint maxCount = this.needConsumeItemNum;
                    if (maxCount == 0)
                        return 0;
                    // Example: a sum of 3 against a cost of 10 gives 0.3. The value is not
                    // clamped, so a sum of 15 gives 1.5.
                    return p.sum * 1.0f / maxCount;
                }
                return 0;
            }
        }
        /// <summary>
        /// 是否可以升级
        /// </summary>
        public bool canUpgrade
        {
            get
            {
                if (isMaxLevel == true)
                    return false;
                if (p != null)
                {
                    // When the goods array has no entry for the level, the cost is 0, so any
                    // unlocked skill below max level passes this check.
                    return p.sum >= needConsumeItemNum;
                }
                return false;
            }
        }
        /// <summary>
        /// 是否满级
        /// </summary>
        public bool isMaxLevel
        {
            get
            {
                // A zero next skill id marks the last level; nextSkillDesc uses the same rule.
                return skill.next == 0;
            }
        }

        /// <summary>
        /// 是否可以喂养
        /// </summary>
        public bool canFeed
        {
            get
            {
                //满级不可喂养
                if (isMaxLevel == true)
                    return false;

                //还未激活
                if (p == null)
                    return false;

                // Feeding only needs one matching item in the bag; the full cost is checked by
                // canUpgrade.
                int count = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(consumeItemId);

                return count > 0;
            }
        }

        //技能名字
        public string skillName
        {
            get { return skill.name; }
        }
        //技能等级
        public int skillLevel
        {
            get { return skill.skill_lvl; }
        }
        //解锁所需要的爱恋度
        public int unLockLoveValue
        {
            get { return vo.qinmi; }
        }
        //技能描述
        public string skillDesc
        {
            get { return skill.desc; }
        }
        //下一级技能描述
        public string nextSkillDesc
        {
            get
            {
                int nextSkill = skill.next;
                if (nextSkill != 0)
                {
                    var vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)nextSkill);
                    return vo.desc;
                }
                // Null at max level, so callers must handle a missing description.
                return null;
            }
        }
        //当前等级需要消耗的物品数目
        public uint needConsumeItemNum
        {
            get
            {
                // Each goods entry is an [item id, count] pair, and level 1 uses entry 0; for
                // example, level 2 reads goods[1][1]. Levels past the end of the array cost 0.
                int index = this.skillLevel - 1;
                if (vo.goods.Length > index)
                {
                    return vo.goods[index][1];
                }
                return 0;
            }
        }
        //消耗物品的Id
        public uint consumeItemId
        {
            get
            {
                // Reads the same entry as needConsumeItemNum, element 0. It is 0 when no entry
                // exists, and canFeed then counts item 0 in the bag.
                int index = this.skillLevel - 1;
                if (vo.goods.Length > index)
                {
                    return vo.goods[index][0];
                }
                return 0;
            }
        }

        //伙伴类型Id
        public int id
        {
            get
            {
                return this.vo.id;
            }
        }
    }
}
