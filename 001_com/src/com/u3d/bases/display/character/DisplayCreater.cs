/*
 * Static factory that turns config ids and view objects into scene displays. Each Create method
 * fills the VO's Type, ModelID, ClothUrl (model bundle path) and Mapping (material bundle path),
 * builds the display, calls SetVo(vo, true) and usually registers it through
 * AppMap.Instance.AddDisplay; the VO fields are written before SetVo so the display reads final
 * values. The get...Url helpers resolve bundle paths from BaseDataMgr tables by checking which id
 * range an item falls in. The CheckChangeCard overloads chain buff list → card buff →
 * SetPetChangeVo or SetMeVoNoChange to switch a player between a transformed and a normal look.
 * Shared state is the AppMap singleton's display slots and the static DropID counter.
 */
using Com.Game.Module.Buff;
using Com.Game.Module.Role;
using UnityEngine;
using System;
using System.Collections.Generic;
using com.game;
using com.game.autoroad;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.character;
using com.u3d.bases.display.effect;
using com.u3d.bases.display.vo;
using com.game.module.map;
using Assets.Scripts.com.game.utils.Tile;


namespace com.u3d.bases.display.character
{

    /// <summary>
    /// Holds no instance state; every member is static, and the only mutable static is DropID.
    /// </summary>
    class DisplayCreater
    {

        /// <summary>
        /// Looks up the holy record and builds the model bundle path from its model field twice,
        /// e.g. model 3 gives "Model/holy/3/Model/3.assetbundle"; a missing record yields
        /// String.Empty.
        /// </summary>
        public static string getHolyModelUrl(uint holyId)
        {

            SysHolyVo holyData = BaseDataMgr.instance.GetDataById<SysHolyVo>(holyId);
            if (holyData != null)
            {
                return "Model/holy/" + holyData.model + "/Model/" + holyData.model + ".assetbundle";
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Has three outcomes that callers must tell apart: a material path when print is nonzero,
        /// the literal string "0" when print is zero, and String.Empty when the record is missing.
        /// </summary>
        public static string getHolyMappingUrl(uint holyId)
        {
            SysHolyVo vo = BaseDataMgr.instance.GetDataById<SysHolyVo>(holyId);
            if (vo != null)
            {
                if (vo.print != 0)
                {
                    return "Model/holy/" + vo.model + "/FBX/Materials/" + vo.print + ".assetbundle";
                }
                else
                {
                    return "0";
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Wardrobe ids are checked first and read resource_id from the wardrobe table; mask ids
        /// read model from the rebirth table; any other id, or a wardrobe id with no record,
        /// returns String.Empty.
        /// </summary>
        public static string getMaskModelUrl(uint maskId)
        {
            if (GoodsConst.IsWardrobe(maskId))
            {
                SysWardrobeVo wardrobeData = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(maskId);

                if (wardrobeData != null)
                {
                    return "Model/Monster/" + wardrobeData.resource_id + "/Model/" + wardrobeData.resource_id + ".assetbundle";
                }
            }
            else if (GoodsConst.IsMask(maskId))
            {
                // List.Find walks the rebirth list in order and returns the first entry whose id
                // equals maskId.
                SysRoleRebirthVo masktData = BaseDataMgr.instance.GetDataListByType<SysRoleRebirthVo>().Find(o => o.id == maskId);

                return "Model/Monster/" + masktData.model + "/Model/" + masktData.model + ".assetbundle";
            }

            return String.Empty;
        }

        /// <summary>
        /// Wardrobe ids follow the same "0"-when-print-is-zero rule as the holy helper; mask ids
        /// always name the material as the model followed by "00", e.g. model 5 gives
        /// "Model/Monster/5/FBX/Materials/500.assetbundle".
        /// </summary>
        public static string getMaskMappingUrl(uint maskId)
        {
            if (GoodsConst.IsWardrobe(maskId))
            {
                SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(maskId);
                if (vo != null)
                {
                    if (vo.print != 0)
                    {
                        return "Model/Monster/" + vo.resource_id + "/FBX/Materials/" + vo.print + ".assetbundle";
                    }
                    else
                    {
                        return "0";
                    }
                }
            }
            else if (GoodsConst.IsMask(maskId))
            {
                SysRoleRebirthVo masktData = BaseDataMgr.instance.GetDataListByType<SysRoleRebirthVo>().Find(o => o.id == maskId);

                return "Model/Monster/" + masktData.model + "/FBX/Materials/" + masktData.model + "00.assetbundle";
            }

            return String.Empty;
        }

        /// <summary>
        /// Equip ids are tested before wardrobe ids; both branches produce the same folder layout
        /// from resource_id, and a missing record in either branch returns String.Empty.
        /// </summary>
        public static string getWingModelUrl(uint wingId)
        {
            if (GoodsConst.IsEquip(wingId))
            {
                SysEquipVo wingData = BaseDataMgr.instance.GetDataById<SysEquipVo>(wingId);
                if (wingData != null)
                    return "Model/wing/" + wingData.resource_id + "/Model/" + wingData.resource_id + ".assetbundle";

            }
            else if (GoodsConst.IsWardrobe(wingId))
            {
                SysWardrobeVo wingData = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);

                if (wingData != null)
                    return "Model/wing/" + wingData.resource_id + "/Model/" + wingData.resource_id + ".assetbundle";
            }

            return String.Empty;
        }

        /// <summary>
        /// The equip branch builds a path from print whatever its value, so print 0 gives a path
        /// ending "/0.assetbundle", while the wardrobe branch returns the literal "0" for print 0.
        /// </summary>
        public static string getWingMappingUrl(uint wingId)
        {
            if (GoodsConst.IsEquip(wingId))
            {
                SysEquipVo wingData = BaseDataMgr.instance.GetDataById<SysEquipVo>(wingId);
                if (wingData != null)
                    return "Model/wing/" + wingData.resource_id + "/FBX/Materials/" + wingData.print + ".assetbundle";

            }
            else if (GoodsConst.IsWardrobe(wingId))
            {
                SysWardrobeVo wingData = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);

                if (wingData != null)
                {
                    if (wingData.print != 0)
                    {
                        return "Model/wing/" + wingData.resource_id + "/FBX/Materials/" + wingData.print + ".assetbundle";
                    }
                    else
                    {
                        return "0";
                    }
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Checks equip, then wardrobe, then weapon-advance ids. An equip or wardrobe id with no
        /// record falls through to the job default, e.g. job 2 gives
        /// "Model/Weapon/20001.assetbundle".
        /// </summary>
        public static string getWeaponUrl(uint weaponId, byte job)
        {
            if (GoodsConst.IsEquip(weaponId))
            {
                SysEquipVo weaponData = BaseDataMgr.instance.GetDataById<SysEquipVo>(weaponId);

                if (weaponData != null)
                    return "Model/Weapon/" + weaponData.resource_id + ".assetbundle";
            }
            else if (GoodsConst.IsWardrobe(weaponId))
            {
                SysWardrobeVo weaponData = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(weaponId);

                if (weaponData != null)
                    return "Model/Weapon/" + weaponData.resource_id + ".assetbundle";
            }
            else if (GoodsConst.IsWeapon(weaponId))
            {
                SysWeaponAadvance WeaponAadvanceData = BaseDataMgr.instance.GetDataById<SysWeaponAadvance>(weaponId);
                // resource_id is indexed by job - 1, so job 1 reads the first entry; job 0 would
                // index -1.
                return "Model/Weapon/" + WeaponAadvanceData.resource_id[job - 1] + ".assetbundle";
            }
            return "Model/Weapon/" + job + "0001.assetbundle";

        }

        /// <summary>
        /// Returns null rather than String.Empty when there is no effect. The equip table stores
        /// skin_effect as text and needs at least two characters; the wardrobe table stores a
        /// number that must be positive.
        /// </summary>
        public static string getWeaponEffectUrl(uint weaponId)
        {
            if (GoodsConst.IsEquip(weaponId))
            {
                SysEquipVo weaponData = BaseDataMgr.instance.GetDataById<SysEquipVo>(weaponId);

                if (weaponData != null && weaponData.skin_effect.Length > 1)
                    return "Effect/Weapon/" + weaponData.skin_effect + ".assetbundle";
            }
            else if (GoodsConst.IsWardrobe(weaponId))
            {
                SysWardrobeVo weaponData = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(weaponId);

                if (weaponData != null && weaponData.skin_effect > 0)
                    return "Effect/Weapon/" + weaponData.skin_effect + ".assetbundle";
            }

            return null;
        }

        public static string getFashionStrenEffectId(uint weaponId, byte star)
        {
            return String.Empty;
        }

        /// <summary>
        /// 获得翅膀觉醒特效id
        /// </summary>
        /// <param name="wingId"></param>
        /// <param name="star"></param>
        /// <returns></returns>
        public static bool getWingAwakenEffectId(uint wingId, byte star = 1)
        {
            return false;
        }

        /// <summary>
        /// Type 100 marks the local player. The new MeDisplay is stored in AppMap.Instance.me
        /// before SetVo, so the rest of the program can reach it through that slot.
        /// </summary>
        public static void CreateMe(MeVo vo)
        {
            if (vo == null)
                return;

            vo.Type = 100;
            AppMap.Instance.me = new MeDisplay();
            AppMap.Instance.me.SetVo(vo, true);
            AppMap.Instance.AddDisplay(AppMap.Instance.me);
            // Runs after SetVo and AddDisplay and keeps the local player's root object alive
            // across Unity scene loads.
            UnityEngine.Object.DontDestroyOnLoad(AppMap.Instance.me.GoBase);
            AppMap.Instance.me.SetEffectRun();
        }

        /// <summary>
        /// Rebuilds the local player's look after login or a map change. ModelID is reset to the
        /// base role model first, so a later untransformed path starts from the role model.
        /// </summary>
        public static void InitMeVoChange(MeVo vo)
        {

            vo.ModelID = vo.SysRoleBaseInfo.Model;
            // A body change with trigger type 0 is re-applied as-is through ChangeId. Any other
            // state is cleared and re-derived from buffs. Clearing ChangedBody first matters
            // because CheckChangeCard only restores the normal look while ChangedBody is false.
            if (!vo.ChangedBody || vo.ChangedTriggerType != 0)
            {
                if (vo.ChangedBody)
                    vo.ChangedBody = false;

                if (vo.BuffList != null)
                {
                    // The pending BuffList is used once and then nulled, so later calls fall back
                    // to the live vo.Buffer.
                    CheckChangeCard(vo, vo.BuffList, null);
                    vo.BuffList = null;
                }
                else
                {
                    CheckChangeCard(vo);
                }
            }
            else
            {
                SetMeVoChange(vo, vo.ChangeId);
            }
        }
        /// <summary>
        /// Marks the VO as transformed into NPC changeId and resets the attack ratio to 1. When the
        /// NPC record is missing, only these flags change and the appearance fields keep their old
        /// values.
        /// </summary>
        public static void SetMeVoChange(PlayerVo vo, uint changeId, Action<BaseDisplay> callback = null)
        {
            vo.ChangedBody = true;
            vo.ChangeId = changeId;
            vo.ChangeAttackRadio = 1;
            SysNpcVo npcData = BaseDataMgr.instance.GetNpcVoById(vo.ChangeId);
            if (npcData != null)
            {
                // For job-based NPCs, change holds [fashion, wing, weapon, mount id, mount grade].
                // Positive fashion and wing ids are shifted by the local player's job, e.g.
                // change[0] 5000 with job 3 gives 5002. Zero falls back to the Org value for
                // fashion and wing, and leaves the current weapon untouched.
                if (npcData.is_job)
                {
                    // MeVo.instance.job is used even when vo is another player, so the offset
                    // follows the local player's job.
                    uint roleModel = (uint)(npcData.change[0] > 0 ? npcData.change[0] + MeVo.instance.job - 1 : npcData.change[0]);
                    vo.fashionId = roleModel > 0 ? roleModel : vo.OrgFashionId;

                    uint wingModel = (uint)(npcData.change[1] > 0 ? npcData.change[1] + MeVo.instance.job - 1 : npcData.change[1]);
                    vo.WingId = wingModel > 0 ? wingModel : vo.OrgWingId;
                    uint weaponModel = (uint)(npcData.change[2] > 0 ? npcData.change[2] : npcData.change[2]);
                    if (weaponModel != 0)
                    {
                        vo.WeaponId = weaponModel;
                    }
                    vo.MountId = (uint)npcData.change[3];
                    vo.MountGrade = (byte)npcData.change[4];
                }
                else
                {
                    // Non-job NPCs take their model and material paths from UrlUtils, and mount
                    // and wing are cleared so none are drawn on the NPC body.
                    vo.ClothUrl = UrlUtils.npcModeUrl(vo.ModelID, npcData.model_url);
                    vo.Mapping = UrlUtils.npcMappingUrl(vo.ModelID, npcData.print, npcData.model_url);
                    vo.MountId = 0;
                    vo.WingId = 0;
                }

                // model_url 2 limits the transformation to ChangeTargetType.MEONLY; every other
                // value applies it to ALL.
                vo.ChangedTargetType = npcData.model_url == 2 ? ChangeTargetType.MEONLY : ChangeTargetType.ALL;
                if (callback != null)
                {
                    // Only a non-null callback is stored, so passing none leaves any earlier
                    // ModelLoadCallBack in place.
                    vo.ModelLoadCallBack = callback;
                }
            }
        }

        /// <summary>
        /// Restores the untransformed look: role model path, then every Org value for fashion,
        /// wing, weapon and mount, e.g. model 1001 gives "Model/Role/1001/Model/1001.assetbundle".
        /// </summary>
        public static void SetMeVoNoChange(PlayerVo vo, Action<BaseDisplay> callback = null)
        {
            vo.ChangedBody = false;
            vo.ChangeAttackRadio = 1;
            vo.ModelID = vo.SysRoleBaseInfo.Model;
            vo.ClothUrl = "Model/Role/" + vo.SysRoleBaseInfo.Model + "/Model/" + vo.SysRoleBaseInfo.Model + ".assetbundle";

            // Only the local player reads the fashion star from the equipped fashion slot; it
            // defaults to 0 when that slot is empty. Other players keep their current FashionStar.
            if (vo == MeVo.instance)
            {
                PCustomDataType.PEquipPos fashionData = Singleton<RoleMode>.Instance.GetEquipPos((int)EquipmentPostionEnum.Fashion);
                vo.FashionStar = 0;
                if (fashionData != null)
                    vo.FashionStar = (byte)fashionData.stren;
            }
            vo.fashionId = vo.OrgFashionId;
            vo.WingId = vo.OrgWingId;
            vo.WeaponId = vo.OrgWeaponId;
            vo.MountId = vo.OrgMountId;
            vo.MountGrade = vo.OrgMountGrade;
            if (callback != null)
            {
                vo.ModelLoadCallBack = callback;
            }
        }

        /// <summary>
        /// Switches the look to a trump (pet) model, using the first trump_res entry as the
        /// material. It does not set ChangedBody; the caller does that.
        /// </summary>
        public static void SetPetChangeVo(PlayerVo vo, uint trumpId)
        {
            SysTrumpVo trumpData = BaseDataMgr.instance.GetSysTrump(trumpId);
            vo.ChangedTargetType = ChangeTargetType.PET;
            vo.ChangeId = trumpId;
            vo.ClothUrl = "Model/Monster/" + trumpData.model + "/Model/" + trumpData.model + ".assetbundle";
            vo.Mapping = "Model/Monster/" + trumpData.model + "/FBX/Materials/" + trumpData.trump_res[0] + ".assetbundle";
        }

        /// <summary>
        /// Copies the ids of the live buff list into a fresh list and delegates, so the caller's
        /// Buffer is not touched.
        /// </summary>
        public static bool CheckChangeCard(PlayerVo vo, Action<BaseDisplay> callback = null)
        {
            List<uint> buffList = new List<uint>();
            foreach (BuffData buffData in vo.Buffer)
            {
                buffList.Add(buffData.id);
            }
            return CheckChangeCard(vo, buffList, callback);
        }

        public static bool CheckChangeCard(PlayerVo vo, List<uint> buffList, Action<BaseDisplay> callback = null)
        {
            // Card transformation is allowed only on map type 1 or the new hot spring map.
            // Anywhere else, or with no map loaded, the normal look is refreshed unless a
            // transformation is active, and the result is false.
            if (MapParser.Instance.MapVo == null || MapParser.Instance.MapVo.type != 1 && MapParser.Instance.MapVo.type != MapType.MAP_NEW_HOTSPRING)
            {
                if (!vo.ChangedBody)
                {
                    SetMeVoNoChange(vo, callback);
                }
                return false;
            }

            // Picks the first buff whose config type is 31. If none matches, Find yields the uint
            // default 0, and that 0 is looked up as a buff id in the next overload.
            uint cardId = buffList.Find(o =>
            {
                SysBuffVo buffConfig = com.game.manager.BaseDataMgr.instance.GetSysBuffVo(o);
                if (buffConfig == null)
                    return false;
                return buffConfig.type == 31;
            });

            return CheckChangeCard(vo, cardId, callback);
        }

        /// <summary>
        /// Returns true only when the visible state changed. For example, already transformed to id
        /// 7 and handed card id 7 gives false; card id 8 gives true. The callback is passed on only
        /// in the branches that restore the normal look.
        /// </summary>
        public static bool CheckChangeCard(PlayerVo vo, uint buffId, Action<BaseDisplay> callback)
        {
            SysBuffVo buffConfig = com.game.manager.BaseDataMgr.instance.GetSysBuffVo(buffId);
            bool lastChangedBody = vo.ChangedBody;
            bool state = false;

            if (buffConfig != null)
            {
                uint lastChangeId = vo.ChangeId;
                // valueArray[0] of the card buff is the trump id whose model the player turns
                // into.
                SetPetChangeVo(vo, (uint)buffConfig.valueArray[0]); //乱舞卡牌
                vo.ChangedBody = true;
                vo.ChangedTriggerType = 3;
                state = lastChangedBody != vo.ChangedBody || lastChangeId != vo.ChangeId ? true : false;
            }
            else if (buffConfig == null && vo.ChangedTriggerType == 3)
            {
                SetMeVoNoChange(vo, callback);
                vo.ChangedBody = false;
                state = lastChangedBody != false ? true : false;
            }
            else if (buffConfig == null && !vo.ChangedBody)
            {
                SetMeVoNoChange(vo, callback);
            }
            return state;
        }

        /// <summary>
        /// Type 100 marks players. The role model path is written only when the player is not
        /// transformed, so a transformed ClothUrl set earlier survives.
        /// </summary>
        public static PlayerDisplay CreatePlayer(PlayerVo vo)
        {
            if (vo == null)
                return null;

            vo.Type = 100;
            PlayerDisplay display = new PlayerDisplay();
            vo.ModelID = vo.SysRoleBaseInfo.Model;

            if (!vo.ChangedBody)
            {
                vo.ClothUrl = "Model/Role/" + vo.SysRoleBaseInfo.Model + "/Model/" + vo.SysRoleBaseInfo.Model + ".assetbundle";
                vo.fashionId = vo.fashionId;
            }

            // Runs before SetVo so the display is created at the adjusted position rather than on
            // top of another player.
            checkAndChangePlayerPos(display, vo);

            display.SetVo(vo, true);
            AppMap.Instance.AddDisplay(display);
            // The FollowLovePlayer component is attached after SetVo, once GoBase is in use, and
            // points back at this display.
            if (vo.IsFollowLove)
            {
                FollowLovePlayer flp = NGUITools.AddMissingComponent<FollowLovePlayer>(display.GoBase);
                flp.player = display;
            }
            return display;
        }

        /// <summary>
        /// Titles 20301, 20420 and 20419 each have their own AppMap slot; an existing statue for
        /// that title is disposed and the slot cleared before the new one is built. The new display
        /// is returned but is not written back into these slots here.
        /// </summary>
        public static MonumentDisplay CreateMonumentDisplay(PCustomDataType.PMonument monument, float x, float y, uint title)
        {
            if (AppMap.Instance._MonumentDisplay != null && title == 20301)
            {
                AppMap.Instance._MonumentDisplay.Dispose();
                AppMap.Instance._MonumentDisplay = null;
            }

            if (AppMap.Instance._SaltMonumentDisplay != null && title == 20420)
            {
                AppMap.Instance._SaltMonumentDisplay.Dispose();
                AppMap.Instance._SaltMonumentDisplay = null;
            }

            if (AppMap.Instance._SugarMonumentDisplay != null && title == 20419)
            {
                AppMap.Instance._SugarMonumentDisplay.Dispose();
                AppMap.Instance._SugarMonumentDisplay = null;
            }

            PlayerVo vo = MonumentDisplay.GetPlayerVoByMonumentVO(monument, title);
            vo.X = x;
            vo.Y = y;
            // Statues get fixed hp 100 and type 800, and always use the plain role model.
            vo.Hp = vo.CurHp = 100;
            vo.Type = 800;

            MonumentDisplay display = new MonumentDisplay();
            display.title = title;
            vo.ModelID = vo.SysRoleBaseInfo.Model;
            vo.ClothUrl = "Model/Role/" + vo.SysRoleBaseInfo.Model + "/Model/" + vo.SysRoleBaseInfo.Model + ".assetbundle";
            vo.fashionId = vo.fashionId;

            display.SetVo(vo, true);
            AppMap.Instance.AddDisplay(display);

            return display;
        }

        /// <summary>
        /// Returns null when the current statue already shows the requested level, so callers must
        /// treat null as "unchanged". Otherwise the old statue is disposed and a new one is built
        /// at a fixed map position with type 900.
        /// </summary>
        public static GuildTemperanceDisplay CreateGuildTemperanceDisplay(uint level)
        {
            if (AppMap.Instance.GuildTemperance != null)
            {
                if (AppMap.Instance.GuildTemperance.GetMeVoByType<PlayerVo>().Level == level)
                {
                    return null;
                }
                AppMap.Instance.GuildTemperance.Dispose();
                AppMap.Instance.GuildTemperance = null;
            }

            PlayerVo vo = GuildTemperanceDisplay.GetPlayerVo(level);
            vo.X = 20.845507f;
            vo.Y = 18.356491f;
            vo.Hp = vo.CurHp = 100;
            vo.Type = 900;

            GuildTemperanceDisplay display = new GuildTemperanceDisplay();
            display.SetVo(vo, true);
            AppMap.Instance.AddDisplay(display);

            return display;
        }

        /// <summary>
        /// Type 405 marks followers. The material defaults to the role model followed by "01" only
        /// when no Mapping was supplied, e.g. model 1001 gives ".../Materials/100101.assetbundle".
        /// </summary>
        public static FollowDisplay CreateFollow(PlayerVo vo)
        {
            if (vo == null)
                return null;

            vo.Type = 405;
            FollowDisplay follow = new FollowDisplay();
            vo.ModelID = vo.SysRoleBaseInfo.Model;
            vo.ClothUrl = "Model/Role/" + vo.SysRoleBaseInfo.Model + "/Model/" + vo.SysRoleBaseInfo.Model + ".assetbundle";
            if (vo.Mapping == null)
            {
                vo.Mapping = "Model/Role/" + vo.SysRoleBaseInfo.Model + "/FBX/Materials/" + vo.SysRoleBaseInfo.Model + "01.assetbundle";
            }
            follow.SetVo(vo, true);


            AppMap.Instance.AddDisplay(follow);
            return follow;
        }

        public static PetDisplay CreatePet(DisplayVo vo)
        {
            // A hard cast, so passing a DisplayVo that is not a TrumpVo throws
            // InvalidCastException.
            TrumpVo data = (TrumpVo)vo;
            PetDisplay pet = new PetDisplay();
            vo.Type = 402;
            vo.job = 20;

            // SysTrump takes priority, with the material chosen by resGrade as an index into
            // trump_res. SysAdvance is the fallback. With neither, a message is logged and the pet
            // is still created with whatever paths the VO already held.
            if (data.SysTrump != null)
            {
                vo.ModelID = data.SysTrump.model.ToString();
                vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/" + vo.ModelID + ".assetbundle";
                vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + data.SysTrump.trump_res[data.resGrade] + ".assetbundle";
            }
            else if (data.SysAdvance != null)
            {
                vo.ModelID = data.SysAdvance.trump.ToString();
                vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/" + vo.ModelID + ".assetbundle";
                vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + data.SysAdvance.trump_res + ".assetbundle";
            }
            else
            {
                Debug.Log("宠物id错误");
            }

            pet.SetVo(vo, true);
            AppMap.Instance.AddDisplay(pet);

            return pet;
        }

        public static GuardDisplay CreateGuard(GuardVo vo, bool AddScene = true)
        {
            GuardDisplay guard = new GuardDisplay();

            return guard;
        }

        /// <summary>
        /// type defaults to 404 and job is fixed at 40. With AddScene false, the display is built
        /// but not registered in AppMap, which leaves that step to the caller.
        /// </summary>
        public static DancerDisplay CreateDancer(DancerVo vo, bool AddScene = true, int type = 404)
        {
            DancerDisplay dancer = new DancerDisplay();

            vo.Type = type;
            vo.job = 40;
            vo.ModelID = vo.SysAdvance.dancer.ToString();
            vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/" + vo.ModelID + ".assetbundle";
            vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.SysAdvance.dancer_res + ".assetbundle";

            dancer.SetVo(vo, true);

            if (AddScene)
            {
                AppMap.Instance.AddDisplay(dancer);
            }

            return dancer;
        }

        /// <summary>
        /// Builds an escort-style monster from ConvoyVo with type 702; AddScene controls scene
        /// registration as in CreateDancer.
        /// </summary>
        public static ElfDisplay CreateElf(ElfVo vo, bool AddScene = true)
        {
            ElfDisplay elf = new ElfDisplay();

            vo.Type = 702;
            vo.ModelID = vo.ConvoyVo.model.ToString();
            vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/" + vo.ModelID + ".assetbundle";
            vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.ConvoyVo.print + ".assetbundle";

            elf.SetVo(vo, true);

            if (AddScene)
            {
                AppMap.Instance.AddDisplay(elf);
            }

            return elf;
        }


        public static ElfNDisplay CreateElfN(ElfNVo vo, bool AddScene = true, bool IsTrailing = false, int type = 704)
        {
            // IsTrailing is set before SetVo, so the value is already in place while the VO is
            // applied.
            ElfNDisplay elf = new ElfNDisplay();
            elf.IsTrailing = IsTrailing;

            vo.Type = type;
            vo.ModelID = vo.ElfNInfo.model.ToString();
            vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/" + vo.ModelID + ".assetbundle";
            vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.ElfNInfo.print + ".assetbundle";

            elf.SetVo(vo, true);

            if (AddScene)
            {
                AppMap.Instance.AddDisplay(elf);
            }

            return elf;
        }
        /// <summary>
        /// 创建法术书
        /// </summary>
        /// <param name="vo"></param>
        /// <param name="AddScene"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static SpellbookDisplay CreateSpellbook(SpellbookVo vo, bool AddScene = true, int type = 406)
        {
            // Material name comes from SpellbookInfo.model_res; the type defaults to 406.
            SpellbookDisplay Spellbook = new SpellbookDisplay();

            vo.Type = type;
            vo.ModelID = vo.SpellbookInfo.model.ToString();
            vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/" + vo.ModelID + ".assetbundle";
            vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.SpellbookInfo.model_res + ".assetbundle";

            Spellbook.SetVo(vo, true);
            if (AddScene)
            {
                AppMap.Instance.AddDisplay(Spellbook);
            }

            return Spellbook;
        }
        /// <summary>
        /// 创建精灵神
        /// </summary>
        /// <param name="vo"></param>
        /// <param name="AddScene"></param>
        /// <returns></returns>
        public static HolyDisplay CreateHOLY(HolyVo vo, bool AddScene = true)
        {
            // Reads the same ElfNInfo fields as CreateElfN but uses the fixed type 1000.
            HolyDisplay holy = new HolyDisplay();

            vo.Type = 1000;
            vo.ModelID = vo.ElfNInfo.model.ToString();
            vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/" + vo.ModelID + ".assetbundle";
            vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.ElfNInfo.print + ".assetbundle";

            holy.SetVo(vo, true);

            if (AddScene)
            {
                AppMap.Instance.AddDisplay(holy);
            }

            return holy;
        }

        public static NpcDisplay CreateNpc(DisplayVo vo)
        {
            if (vo == null)
                return null;

            // Type 200 is written before the config lookup, so even when null is returned because
            // the NPC is unknown, vo.Type has already changed.
            vo.Type = 200;
            NpcDisplay display = new NpcDisplay();
            SysNpcVo npcData = BaseDataMgr.instance.GetNpcVoById(vo.Id);
            if (npcData == null)
                return null;

            vo.ModelID = npcData.model.ToString();
            // Uses the same change-array layout and job offset as SetMeVoChange, but zero entries
            // stay zero instead of falling back to Org values, and the weapon is always assigned.
            if (npcData.is_job)
            {
                uint roleModel = (uint)(npcData.change[0] > 0 ? npcData.change[0] + MeVo.instance.job - 1 : npcData.change[0]);
                vo.fashionId = roleModel;

                uint wingModel = (uint)(npcData.change[1] > 0 ? npcData.change[1] + MeVo.instance.job - 1 : npcData.change[1]);
                vo.WingId = wingModel;
                uint weaponModel = (uint)(npcData.change[2] > 0 ? npcData.change[2] : npcData.change[2]);
                vo.WeaponId = weaponModel;
                vo.MountId = (uint)npcData.change[3];
                vo.MountGrade = (byte)npcData.change[4];
            }
            else
            {
                vo.ClothUrl = UrlUtils.npcModeUrl(vo.ModelID, npcData.model_url);
                vo.Mapping = UrlUtils.npcMappingUrl(vo.ModelID, npcData.print, npcData.model_url);
            }

            // model_url 2 marks NPCs drawn with the role model pipeline.
            vo.NpcUseRoleMode = (npcData.model_url == 2);
            vo.Name = npcData.name;
            display.SetVo(vo, true);
            AppMap.Instance.AddDisplay(display);
            return display;
        }

        /// <summary>
        /// Same construction as CreateNpc, but keyed by vo.NpcId; Type is left as the caller set
        /// it.
        /// </summary>
        public static ServerNpcDisplay CreateServerNpc(NpcVo vo)
        {
            if (vo == null)
                return null;

            ServerNpcDisplay display = new ServerNpcDisplay();
            SysNpcVo npcData = BaseDataMgr.instance.GetNpcVoById(vo.NpcId);
            if (npcData == null)
                return null;

            vo.ModelID = npcData.model.ToString();
            if (npcData.is_job)
            {
                uint roleModel = (uint)(npcData.change[0] > 0 ? npcData.change[0] + MeVo.instance.job - 1 : npcData.change[0]);
                vo.fashionId = roleModel;

                uint wingModel = (uint)(npcData.change[1] > 0 ? npcData.change[1] + MeVo.instance.job - 1 : npcData.change[1]);
                vo.WingId = wingModel;
                uint weaponModel = (uint)(npcData.change[2] > 0 ? npcData.change[2] : npcData.change[2]);
                vo.WeaponId = weaponModel;
                vo.MountId = (uint)npcData.change[3];
                vo.MountGrade = (byte)npcData.change[4];
            }
            else
            {
                vo.ClothUrl = UrlUtils.npcModeUrl(vo.ModelID, npcData.model_url);
                vo.Mapping = UrlUtils.npcMappingUrl(vo.ModelID, npcData.print, npcData.model_url);
            }

            vo.NpcUseRoleMode = (npcData.model_url == 2);
            vo.Name = npcData.name;
            display.SetVo(vo, true);
            AppMap.Instance.AddDisplay(display);
            return display;
        }
        public static TrapDisplay CreateTrap(TrapVo vo)
        {
            if (vo == null)
                return null;

            // Type 501 marks traps. Every trap starts with the empty teleport model, and only trap
            // types 3 and 6 to 13 are given a monster model.
            vo.Type = 501;
            TrapDisplay display = new TrapDisplay();
            vo.ClothUrl = "Model/Teleport/Empty.assetbundle";

            if (vo.SysTrapVo.type == 3 || vo.SysTrapVo.type == 6 || vo.SysTrapVo.type == 7 || vo.SysTrapVo.type == 8 || vo.SysTrapVo.type == 9 ||
                vo.SysTrapVo.type == 10 || vo.SysTrapVo.type == 11 || vo.SysTrapVo.type == 12 || vo.SysTrapVo.type == 13)// 只有3 6 - 13 有战斗模型
            {
                vo.ClothUrl = "Model/Monster/" + vo.SysTrapVo.res + "/Model/" + vo.SysTrapVo.res + ".assetbundle";

                // Print 0 means no material, negative means the res id followed by "00" (res 300
                // gives "30000.assetbundle"), and positive names the material directly.
                if (vo.SysTrapVo.print == 0)
                {
                    vo.Mapping = null;
                }
                else if (vo.SysTrapVo.print < 0)
                {
                    vo.Mapping = "Model/Monster/" + vo.SysTrapVo.res + "/FBX/Materials/" + vo.SysTrapVo.res + "00.assetbundle";
                }
                else
                {
                    vo.Mapping = "Model/Monster/" + vo.SysTrapVo.res + "/FBX/Materials/" + vo.SysTrapVo.print + ".assetbundle";
                }
            }

            display.SetVo(vo, true);
            AppMap.Instance.AddDisplay(display);
            return display;
        }

        public static MapPointDisplay CreateMapPoint(DisplayVo vo)
        {
            if (vo == null)
                return null;

            // Map points get type 500 and no model or material paths.
            vo.Type = 500;
            MapPointDisplay display = new MapPointDisplay();

            display.SetVo(vo, true);
            AppMap.Instance.AddDisplay(display);
            return display;
        }

        public static MonsterDisplay CreateMonster(DisplayVo vo)
        {
            if (vo == null)
                return null;

            // Type 400 is written before the type test, so a VO that is not a MonsterVo is still
            // changed even though null is returned.
            vo.Type = 400;

            MonsterVo monsterVo = vo as MonsterVo;

            if (monsterVo != null)
            {
                MonsterDisplay display = MonsterDisplay.CreateMonster(monsterVo);
                AppMap.Instance.AddDisplay(display);
                return display;
            }
            return null;
        }

        public static MonsterDisplay CreateNpcToMonster(DisplayVo vo)
        {
            if (vo == null)
                return null;

            vo.Type = 400;
            MonsterVo monsterVo = vo as MonsterVo;

            if (monsterVo != null)
            {
                // Same as CreateMonster, except the display is built by
                // MonsterDisplay.CreateNpcToMonster.
                MonsterDisplay display = MonsterDisplay.CreateNpcToMonster(monsterVo);
                AppMap.Instance.AddDisplay(display);
                return display;
            }
            return null;
        }

        public static BaseDisplay CreateMoneyDrop(int num, float x, float z, bool autoPick = false)
        {
            // Builds a type-700 coin drop named "700-900002-<num>", e.g. num 50 gives
            // "700-900002-50". The ground z goes into Y. autoPick defaults to false here, while
            // CreateDrop defaults it to true.
            return CreateDrop(new DisplayVo() { Type = 700, Name = 700 + "-" + 900002 + "-" + num, X = x, Y = z,
                ModelLoadCallBack = display =>
                {
                    // After the model loads, it is scaled to 2x and handed to MapControl to move
                    // from (x-0.3, z+0.3) to (x, z).
                    if (display.GoBase != null)
                    {
                        display.GoBase.transform.localScale = new Vector3(2f, 2f, 2f);
                    }
                    Singleton<MapControl>.Instance.CreateDropCallBack(display, new Vector3(x - 0.30f, 0f, z + 0.30f), new Vector3(x, 0f, z));
                }
            }, autoPick);
        }

        /// <summary>
        /// Shared counter that gives every drop a unique id, starting at 1000 and increasing by one
        /// for each CreateDrop call.
        /// </summary>
        private static ulong DropID = 1000;
        public static BaseDisplay CreateDrop(DisplayVo vo, bool autoPick = true)
        {
            if (vo == null)
                return null;

            DropDisplay display = new DropDisplay();
            // The display stores the inverse of autoPick.
            display.cannotAutoPick = !autoPick;
            if (vo != null)
            {
                vo.Id = DropID++;
                // Type 1, 2 and 700 each select their own goods model, and any other type gets the
                // 600005 model. ModelID is then fixed at "100001" for every drop.
                if (vo.Type == 1)
                {
                    vo.ClothUrl = "Model/Goods/100004/Model/BIP.assetbundle";
                }
                else if (vo.Type == 2)
                {
                    vo.ClothUrl = "Model/Goods/100006/Model/BIP.assetbundle";
                }
                else if (vo.Type == 700)
                {
                    vo.ClothUrl = "Model/Goods/900002/Model/BIP.assetbundle";
                }
                else
                {
                    vo.ClothUrl = "Model/Goods/600005/Model/BIP.assetbundle";
                }
            }

            vo.ModelID = "100001";
            display.SetVo(vo, true);
            AppMap.Instance.AddDisplay(display);

            return display;
        }

        /// <summary>
        /// Converts world X and Y to grid cells with the factor 1.6070609, truncating, e.g. X 10
        /// gives 16. A player standing exactly on the same world point in the same cell counts as a
        /// clash.
        /// </summary>
        private static void checkAndChangePlayerPos(PlayerDisplay display, PlayerVo vo)
        {

            int ax = (int)(vo.X * 1.6070609f);
            int ay = (int)(vo.Y * 1.6070609f);
            bool isSame = false;
            IList<PlayerDisplay> aPlayerList = AppMap.Instance.playerList;
            foreach (PlayerDisplay otherData in aPlayerList)
            {
                if (otherData != display && otherData.Controller != null)
                {
                    // Controller position z is compared with vo.Y because VO Y holds the world z
                    // axis.
                    Vector3 pos = otherData.Controller.transform.position;
                    if (pos.x != vo.X || pos.z != vo.Y)
                        continue;

                    int bx = (int)(pos.x * 1.6070609f);
                    int by = (int)(pos.z * 1.6070609f);
                    if (bx == ax && by == ay)
                    {
                        isSame = true;
                        break;
                    }
                }
            }

            if (isSame)
            {
                // On a clash, the A* grid supplies a neighbouring node. If it returns null, the
                // original cell is kept.
                Node node = AutoRoad.intance.GetAstar().getArround(ax, ay);
                if (node != null)
                {
                    ax = node.x;
                    ay = node.y;
                }
                // 0.62225395 is the inverse of the grid factor. Adding a random fraction below
                // 0.99 spreads players within the cell, e.g. cell 16 gives X between about 9.96
                // and 10.57.
                vo.X = (ax + UnityEngine.Random.Range(0f, .99f)) * 0.62225395f;
                vo.Y = (ay + UnityEngine.Random.Range(0f, .99f)) * 0.62225395f;
            }
        }

		/// <summary>
		/// 创建战灵外形
		/// </summary>
		/// <param name="vo"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		public static BaseDisplay CreateFightSpiritObj(SysFightAwakeVo vo,Action<BaseDisplay> callback)
		{
			// Route 1 builds a monster-model display carrying the callback in its VO. It is not
			// added to the scene, so the caller decides where it appears.
			if(vo.route == 1)
			{
				DisplayVo d = new DisplayVo();
				d.Type = 101;
				d.ClothUrl = "Model/Monster/" + vo.model + "/Model/" + vo.model + ".assetbundle";
				d.Mapping = "Model/Monster/" + vo.model + "/FBX/Materials/" + vo.res + ".assetbundle";
				d.ModelLoadCallBack = callback;

				RoleDisplay RoleModel = new RoleDisplay();
				RoleModel.SetVo(d, true);

				return RoleModel;
			}

			{
				RoleDisplay RoleModel = new RoleDisplay();

				// Ids 10001 to 10003 build role models with job 1 to 3 and model 1001 to 1003; the
				// callback receives the RoleDisplay once the model object is ready. Any other id
				// returns a RoleDisplay on which CreateRole was not called and whose callback is
				// never invoked.
				if(vo.id == 10001)
				{
					RoleModel.CreateRole(1, 1001,0,0,0,0,0,new Com.Game.Module.Role.ModelControl(delegate (UnityEngine.GameObject o)
					{
						callback(RoleModel);
					}),1,true, 0, false);
				}
				else if(vo.id == 10002)
				{
					RoleModel.CreateRole(2, 1002,0,0,0,0,0,new Com.Game.Module.Role.ModelControl(delegate (UnityEngine.GameObject o)
					{
						callback(RoleModel);
					}),1,true, 0, false);
				}
				else if(vo.id == 10003)
				{
					RoleModel.CreateRole(3, 1003, 0, 0,0,0,0,new Com.Game.Module.Role.ModelControl(delegate (UnityEngine.GameObject o)
					{
						callback(RoleModel);
					}),1,true, 0, false);
				}

				return RoleModel;
			}
		}
	}
}
