/*
 * Maps player job and stat enum values to localized display names, and jobs to a sex code. The
 * properties dictionary is filled once during static initialization by calling
 * LanguageManager.GetWord for each PropertyConst key. getPropertyNameById reads that dictionary,
 * optionally swapping paired min/max attack stats for one merged label. getJobNameById and
 * getSexByJob switch on PlayerJobConst, whose JOB_NONE and JOB_MAX bound the valid range. Every
 * method is static, and the only shared state is the dictionary, which no shown method modifies.
 */
using System;
using System.Collections.Generic;
using XLua;

namespace Assets.Scripts.com.game.consts
{
    public class PlayerConst
    {
        /// <summary>
        /// Job identifiers; real jobs occupy 1 to 3, with JOB_NONE and JOB_MAX marking the ends of
        /// that range rather than actual jobs.
        /// </summary>
        public enum PlayerJobConst
        {
            /// <summary>
            /// Zero is the enum's default value, so an unset job field reads as JOB_NONE.
            /// </summary>
            JOB_NONE = 0,

            /// <summary>
            /// 剑尊
            /// </summary>
            JOB_JIANZUN = 1,

            /// <summary>
            /// 妖狐
            /// </summary>
            JOB_YAOHU = 2,

            /// <summary>
            /// 魔影
            /// </summary>
            JOB_MOYING = 3,
            /// <summary>
            /// Upper sentinel: getJobNameById rejects this value and anything above it, so a new
            /// job must be added below it and JOB_MAX raised to keep that guard correct.
            /// </summary>
            JOB_MAX = 4,
        }

        /// <summary>
        /// Built when the type is first initialized, so each GetWord call here runs once and the
        /// stored names reflect the language loaded at that moment; later lookups never call
        /// GetWord again for these entries. A collection initializer uses Add, so a duplicated key
        /// would throw during type initialization and make every member of PlayerConst unusable. A
        /// PropertyConst value missing from this table makes getPropertyNameById throw, so each new
        /// stat needs an entry here.
        /// </summary>
        private static Dictionary<PropertyConst, String> properties = new Dictionary<PropertyConst, string>
        {
            {PropertyConst.hp, LanguageManager.GetWord("PlayerConst_400")},
            {PropertyConst.mp, LanguageManager.GetWord("PlayerConst_500")},
            {PropertyConst.att_p_min, LanguageManager.GetWord("PlayerConst_4000")},
            {PropertyConst.att_p_max, LanguageManager.GetWord("PlayerConst_4100")},
            {PropertyConst.att_m_min, LanguageManager.GetWord("PlayerConst_4200")},//魔攻
            {PropertyConst.att_m_max, LanguageManager.GetWord("PlayerConst_4300")},
            {PropertyConst.luck, LanguageManager.GetWord("PlayerConst_4400")},
            {PropertyConst.def_p, LanguageManager.GetWord("PlayerConst_4500")},//物防
            {PropertyConst.def_m, LanguageManager.GetWord("PlayerConst_4600")},//魔防
            {PropertyConst.def_re, LanguageManager.GetWord("PlayerConst_1300")},
            {PropertyConst.hit, LanguageManager.GetWord("PlayerConst_800")},
            {PropertyConst.dodge, LanguageManager.GetWord("PlayerConst_900")},//闪避
            {PropertyConst.crit, LanguageManager.GetWord("PlayerConst_1000")},//暴击
            {PropertyConst.flex, LanguageManager.GetWord("PlayerConst_1100")},//韧性
            {PropertyConst.fatal, LanguageManager.GetWord("PlayerConst_10040")},//必杀率
            {PropertyConst.defFatal, LanguageManager.GetWord("PlayerConst_10041")},//必杀守护
            {PropertyConst.hurt_re_p, LanguageManager.GetWord("PlayerConst_4700")},
            {PropertyConst.hurt_re_m, LanguageManager.GetWord("PlayerConst_4800")},
            {PropertyConst.hurt_re, LanguageManager.GetWord("PlayerConst_1200")},
            {PropertyConst.hurt_p, LanguageManager.GetWord("PlayerConst_4900")},
            {PropertyConst.hurt_m, LanguageManager.GetWord("PlayerConst_5000")},
            {PropertyConst.hurt, LanguageManager.GetWord("PlayerConst_1400")},
            {PropertyConst.hurt_final, LanguageManager.GetWord("PlayerConst_5100")},
            {PropertyConst.att_min, LanguageManager.GetWord("PlayerConst_5200")},
            {PropertyConst.att_max, LanguageManager.GetWord("PlayerConst_5300")},
            {PropertyConst.speed, LanguageManager.GetWord("PlayerConst_2500")},
            {PropertyConst.att_speed, LanguageManager.GetWord("PlayerConst_2600")},
            {PropertyConst.hp_cur, LanguageManager.GetWord("PlayerConst_2700")},
            {PropertyConst.mp_cur, LanguageManager.GetWord("PlayerConst_2800")},
            {PropertyConst.dizzy, LanguageManager.GetWord("PlayerConst_2900")},
            {PropertyConst.silence, LanguageManager.GetWord("PlayerConst_3000")},
            {PropertyConst.sleep_bf, LanguageManager.GetWord("PlayerConst_3100")},
            {PropertyConst.petrifact, LanguageManager.GetWord("PlayerConst_3200")},
            {PropertyConst.hurt_reflect, LanguageManager.GetWord("PlayerConst_3300")},
            {PropertyConst.hidden, LanguageManager.GetWord("PlayerConst_3400")},
            {PropertyConst.god, LanguageManager.GetWord("PlayerConst_3500")},
            {PropertyConst.bondage, LanguageManager.GetWord("PlayerConst_3600")},
            {PropertyConst.pasv_shield, LanguageManager.GetWord("PlayerConst_3700")},
            {PropertyConst.auto_shield, LanguageManager.GetWord("PlayerConst_3800")},
            {PropertyConst.charm, LanguageManager.GetWord("PlayerConst_3900")},
            {PropertyConst.ratio_fire_wall, LanguageManager.GetWord("PlayerConst_5400")},
            {PropertyConst.ratio_thunder, LanguageManager.GetWord("PlayerConst_5500")},
            {PropertyConst.ratio_ice_frost, LanguageManager.GetWord("PlayerConst_5600")},
            {PropertyConst.hurt_fire_wall, LanguageManager.GetWord("PlayerConst_5700")},
            {PropertyConst.hurt_thunder, LanguageManager.GetWord("PlayerConst_5800")},
            {PropertyConst.hurt_ice_frost, LanguageManager.GetWord("PlayerConst_5900")},
            {PropertyConst.cd_reduce_1, LanguageManager.GetWord("PlayerConst_6000")},
            {PropertyConst.cd_reduce_2, LanguageManager.GetWord("PlayerConst_6100")},
            {PropertyConst.cd_reduce_3, LanguageManager.GetWord("PlayerConst_6200")},
            {PropertyConst.cd_reduce_4, LanguageManager.GetWord("PlayerConst_6300")},
            {PropertyConst.def_ignore, LanguageManager.GetWord("PlayerConst_6400")},
            {PropertyConst.mp_feedback, LanguageManager.GetWord("PlayerConst_6500")},
            {PropertyConst.mp_burning, LanguageManager.GetWord("PlayerConst_6600")},
            {PropertyConst.hurt_add, LanguageManager.GetWord("Role.Attr53")},
            {PropertyConst.hurt_add_p, LanguageManager.GetWord("Role.Attr54")},
            {PropertyConst.hurt_add_m, LanguageManager.GetWord("Role.Attr55")},
            {PropertyConst.ratio_element, LanguageManager.GetWord("PlayerConst_6900")},
            {PropertyConst.hurt_element, LanguageManager.GetWord("PlayerConst_7000")},
            {PropertyConst.def_fire_wall, LanguageManager.GetWord("Role.Attr49")},
            {PropertyConst.def_thunder, LanguageManager.GetWord("Role.Attr50")},
            {PropertyConst.def_ice_frost, LanguageManager.GetWord("Role.Attr51")},
            {PropertyConst.def_element, LanguageManager.GetWord("PlayerConst_7100")},
            {PropertyConst.att, LanguageManager.GetWord("Equip.Attr23")},
            {PropertyConst.def, LanguageManager.GetWord("Equip.Attr24")},
            {PropertyConst.crit_hurt, LanguageManager.GetWord("Equip.Attr46")},
            {PropertyConst.vertigo,LanguageManager.GetWord("PlayerConst_9000")},
            {PropertyConst.silence_attr,LanguageManager.GetWord("PlayerConst_9100")},
            {PropertyConst.def_silence,LanguageManager.GetWord("PlayerConst_9200")},
            {PropertyConst.charm_attr,LanguageManager.GetWord("PlayerConst_9300")},
            {PropertyConst.def_charm,LanguageManager.GetWord("PlayerConst_9400")},
            { PropertyConst.freeze, LanguageManager.GetWord("PlayerConst_9500") },
            { PropertyConst.def_freeze, LanguageManager.GetWord("PlayerConst_9600") },
            { PropertyConst.slow, LanguageManager.GetWord("PlayerConst_9700") },
            { PropertyConst.slow_def, LanguageManager.GetWord("PlayerConst_9800") },
            { PropertyConst.weak, LanguageManager.GetWord("PlayerConst_9900") },
            { PropertyConst.weak_def, LanguageManager.GetWord("PlayerConst_10001") },
            { PropertyConst.armorBreak, LanguageManager.GetWord("PlayerConst_10002") },
            { PropertyConst.armorBreak_def, LanguageManager.GetWord("PlayerConst_10003") },
            { PropertyConst.restrain, LanguageManager.GetWord("PlayerConst_10004") },
            { PropertyConst.restrain_def, LanguageManager.GetWord("PlayerConst_10005") },
            { PropertyConst.blind, LanguageManager.GetWord("PlayerConst_10006") },
            { PropertyConst.blind_def, LanguageManager.GetWord("PlayerConst_10007") },
            { PropertyConst.chain, LanguageManager.GetWord("PlayerConst_10008") },
            { PropertyConst.chain_def, LanguageManager.GetWord("PlayerConst_10009") },
            { PropertyConst.distube, LanguageManager.GetWord("PlayerConst_10010") },
            { PropertyConst.distube_def, LanguageManager.GetWord("PlayerConst_10011") },
            { PropertyConst.pierce, LanguageManager.GetWord("PlayerConst_10012") },
            { PropertyConst.pierce_def, LanguageManager.GetWord("PlayerConst_10013") },
            { PropertyConst.paralyze, LanguageManager.GetWord("PlayerConst_10014") },
            { PropertyConst.paralyze_def, LanguageManager.GetWord("PlayerConst_10015") },
            { PropertyConst.sleep, LanguageManager.GetWord("PlayerConst_10016") },
            { PropertyConst.sleep_def, LanguageManager.GetWord("PlayerConst_10017") },
            { PropertyConst.immobilize, LanguageManager.GetWord("PlayerConst_10018") },
            { PropertyConst.immobilize_def, LanguageManager.GetWord("PlayerConst_10019") },
            { PropertyConst.disarm, LanguageManager.GetWord("PlayerConst_10020") },
            { PropertyConst.disarm_def, LanguageManager.GetWord("PlayerConst_10021") },
            { PropertyConst.suppress, LanguageManager.GetWord("PlayerConst_10022") },
            { PropertyConst.suppress_def, LanguageManager.GetWord("PlayerConst_10023") },
            { PropertyConst.curse , LanguageManager.GetWord("PlayerConst_10024")},
            { PropertyConst.curse_def, LanguageManager.GetWord("PlayerConst_10025")},
            { PropertyConst.noHeal , LanguageManager.GetWord("PlayerConst_10026")},
            { PropertyConst.noHeal_def, LanguageManager.GetWord("PlayerConst_10027")},
            { PropertyConst.wound, LanguageManager.GetWord("PlayerConst_10028")},
            { PropertyConst.wound_def, LanguageManager.GetWord("PlayerConst_10029") },
            { PropertyConst.spellBreak , LanguageManager.GetWord("PlayerConst_10030")},
            { PropertyConst.spellBreak_def, LanguageManager.GetWord("PlayerConst_10031")},
            { PropertyConst.seal, LanguageManager.GetWord("PlayerConst_10032") },
            { PropertyConst.seal_def, LanguageManager.GetWord("PlayerConst_10033")},
            { PropertyConst.cut , LanguageManager.GetWord("PlayerConst_10034")},
            { PropertyConst.cut_def, LanguageManager.GetWord("PlayerConst_10035") },
            { PropertyConst.burn , LanguageManager.GetWord("PlayerConst_10036")},
            { PropertyConst.burn_def, LanguageManager.GetWord("PlayerConst_10037")},
            { PropertyConst.poison, LanguageManager.GetWord("PlayerConst_10038")},
            { PropertyConst.poison_def, LanguageManager.GetWord("PlayerConst_10039")},
        };

        /// <summary>
        /// Returns the localized job name, or an empty string for JOB_NONE, for JOB_MAX and above,
        /// and for any value the switch does not list.
        /// </summary>
        public static string getJobNameById(PlayerJobConst job)
        {
            // Rejects the sentinels before the switch; values below zero pass this check but still
            // end at the final empty-string return.
            if (job >= PlayerJobConst.JOB_MAX || job == PlayerJobConst.JOB_NONE)
            {
                return string.Empty;
            }

            // Unlike the stat names, these GetWord calls run on every invocation, so job names
            // follow the language current at call time.
            switch (job)
            {
                case PlayerJobConst.JOB_JIANZUN:
                    return LanguageManager.GetWord("PlayerConst_100");
                case PlayerJobConst.JOB_YAOHU:
                    return LanguageManager.GetWord("PlayerConst_200");
                case PlayerJobConst.JOB_MOYING:
                    return LanguageManager.GetWord("PlayerConst_300");
            }

            // Reached only for values the switch does not list, such as negative casts.
            return string.Empty;
        }

        /// <summary>
        /// Returns 2 only for JOB_YAOHU; JOB_JIANZUN, JOB_MOYING, JOB_NONE and any other value,
        /// including out-of-range ones, yield 1.
        /// </summary>
        public static int getSexByJob(PlayerJobConst job)
        {
            switch (job)
            {
                case PlayerJobConst.JOB_JIANZUN:
                case PlayerJobConst.JOB_MOYING:
                    return 1;
                case PlayerJobConst.JOB_YAOHU:
                    return 2;
                // Default also returns 1, so an unknown job is treated the same as JOB_JIANZUN
                // rather than failing.
                default:
                    return 1;
            }
        }

        /// <summary>
        /// With isMergeAtkName true, either half of a min/max attack pair returns one shared label,
        /// letting callers show a range under a single name; all other ids, and every id when the
        /// flag is false, come from the properties table. Example: att_p_max gives the
        /// PlayerConst_6700 word with the flag and the PlayerConst_4100 word without it.
        /// </summary>
        public static string getPropertyNameById(PropertyConst propertyId,bool isMergeAtkName = false)
        {
            if (isMergeAtkName)
            {
                // Only the three min/max pairs are handled; any other id falls out of the switch
                // to the dictionary lookup below.
                switch (propertyId)
                {
                    case PropertyConst.att_p_min:
                    case PropertyConst.att_p_max:
                        return LanguageManager.GetWord("PlayerConst_6700");
                    case PropertyConst.att_m_min:
                    case PropertyConst.att_m_max:
                        return LanguageManager.GetWord("PlayerConst_6800");
                    // The generic att_min/att_max pair merges to PlayerConst_7200, separate from
                    // the physical and magic pairs above.
                    case PropertyConst.att_min:
                    case PropertyConst.att_max:
                        return LanguageManager.GetWord("PlayerConst_7200");
                }
            }
            // The indexer throws KeyNotFoundException for an id with no entry, so callers must
            // pass only mapped PropertyConst values.
            return properties[propertyId];
        }
    }
}
