/*
 * Keeps the player's client-side settings in one mode object: sound volumes, hiding other players,
 * per-channel voice chat, graphics quality, potion-use thresholds, and the auto destroy, pick-up,
 * revive and AI switches. ReadSystemSettingFromLocal loads them through LocalVarManager, filling
 * in defaults, and SaveSystemSettingToLocal writes the same keys back, so the two methods must
 * change together. Several properties forward straight to SoundMgr or AppMap, so assigning them
 * takes effect at once. Settings held on the server live in AllSeting, which OnSettingAll fills
 * and SetAllSystemSetting updates while also sending a message through gameNet.
 */
using System.Collections.Generic;
using com.game.vo;
using com.game.consts;
using System.IO;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Proto;
using static com.game.AppNet;
using com.net;
using System;
using com.game;
using com.game.sound;
using UnityEngine;
using com.game.Public.LocalVar;
using com.game.utils;
using com.game.module.test;

namespace Com.Game.Module.SystemSetting
{
    /// <summary>
    /// Passes itself as BaseMode's type argument; the DataUpdate call made by ShowButton comes from
    /// that base.
    /// </summary>
    public class SystemSettingMode : BaseMode<SystemSettingMode>
    {
        //中了暴击游戏画面是否晃一下
        public const int UpdateHookReward = 10;
        public const int UpdateHookTime = 11;

        /// <summary>
        /// Backs CritShake and starts as true; neither the read method nor the save method touches
        /// it.
        /// </summary>
        private bool _criteShake = true;

        /// <summary>
        /// Quality codes stored under sectionGameQuality. ReadSystemSettingFromLocal keeps only
        /// GAME_QUALITY_FILTER or GAME_QUALITY_GOOD, so a stored GAME_QUALITY_BAD (2) loads back as
        /// GAME_QUALITY_FILTER (0).
        /// </summary>
        public static uint GAME_QUALITY_GOOD = 1;
        public static uint GAME_QUALITY_BAD = 2;

        //隐藏猫耳他人
        private bool _hidePlayer = false;
        /// <summary>
        /// Starts true, but ReadSystemSettingFromLocal sets it false when no value is stored (its
        /// default is 0). GetSystemSettingFromLocal treats a missing key as 1 and so keeps it true.
        /// </summary>
        private bool _hideMainViewChat = true;
        /// <summary>
        /// Only written through ShowButton, which also raises ShowButtonUpdate.
        /// </summary>
        private bool _showButton = true;

        //UI 数据更新 
        public const int ShowButtonUpdate = 1;

        //local save
        private const string sectionSceneVolumn = "SceneVolumn";
        /// <summary>
        /// Storage keys shared by the read and save methods; renaming one breaks the link to values
        /// already stored. The auto buy, destroy, revive and pick keys ending in Percent hold 0/1
        /// flags; only the two eat keys hold real percentages.
        /// </summary>
        private const string sectionEffectVolumn = "EffectVolumn";
        private const string sectionHidePlayer = "HidePlayer";
        public const string sectionHideMainViewChat = "HideMainViewChat";
        private const string sectionWorldVoice = "WorldVoice";
        private const string sectionGuildVoice = "GuildVoice";
        private const string sectionTeamVoice = "TeamVoice";
        private const string sectionPrivateVoice = "PrivateVoice";
        /// <summary>
        /// The only key that passes true as LocalVarManager's third argument, both when it is read
        /// and when it is saved.
        /// </summary>
        private const string sectionGameQuality = "sectionGameQuality";//游戏品质 画质
        private const string autoEatHpPercent = "autoEatHpPercent";//血量设置
        private const string autoEatMpPercent = "autoEatMpPercent";
        private const string autoBuyHpPercent = "autoBuyHpPercent";//   //自动购买
        private const string autoBuyMpPercent = "autoBuyMpPercent";
        private const string autoDestroy1 = "autoDestroy1";//自动销毁
        private const string autoDestroy2 = "autoDestroy2";
        private const string autoDestroy3 = "autoDestroy3";
        private const string autoDestroy4 = "autoDestroy4";
        private const string sysAutpPopupSelect = "sysAutpPopupSelect";//战斗状态
        private const string autoRevivePercent = "autoRevivePercent";//死后
        private const string automaticallyAI = "automaticallyAI";
        private const string autoTaskAI = "autoTaskAI";
        private const string autoPickWhitePercent = "autoPickWhitePercent";//自动拾取
        private const string autoPickBluePercent = "autoPickBluePercent";
        private const string autoPickGoldPercent = "autoPickGoldPercent";
        private const string autoPickEatPercent = "autoPickEatPercent";
        private const string autoPickPercent = "autoPickPercent";
        private const string autoPickOtherPercent = "autoPickOtherPercent";
        private const string shieldFlowerEffect = "shieldFlowerEffect"; //是否屏蔽送花和喇叭的特效 

        //上线时间
        public uint m_OnhookTime;

        public static uint GAME_QUALITY_FILTER = 0;
        /// <summary>
        /// Starts at GAME_QUALITY_FILTER (0) until ReadSystemSettingFromLocal runs.
        /// </summary>
        private uint _gameQuality = GAME_QUALITY_FILTER;

        /// <summary>
        /// Held as fractions from 0 to 1, while storage keeps whole percents. For example, a stored
        /// 70 becomes 0.7 on read and goes back to 70 on save.
        /// </summary>
        private float _autoEatHpPer = 0;
        private float _autoEatMpPer = 0;

        /// <summary>
        /// Plain in-memory flag. It is separate from sysAutoRevive and is not persisted.
        /// </summary>
        public bool AutoRevive
        {
            get;
            set;
        }

        public bool CritShake
        {
            get
            {
                return _criteShake;
            }
            set
            {
                _criteShake = value;
            }
        }

        /// <summary>
        /// Read-only view for map code: it returns false on the listed map kinds whatever the
        /// setting is, and otherwise returns the stored flag.
        /// </summary>
        public bool HidePlayerInMap
        {
            get
            {
                if (MapParser.Instance.IsPVPMap || MapParser.Instance.isBraveDuel || MapParser.Instance.IsGuildPreBattleMap || MapParser.Instance.IsLuanDou
                    || MapParser.Instance.IsZiFuFight || MapParser.Instance.IsCrystal || MapParser.Instance.IsMarryMap || MapParser.Instance.IsKingWar || MapParser.Instance.IsPartyMap)
                    return false;
                return _hidePlayer;
            }
        }

        public bool HidePlayer
        {
            get
            {
                return _hidePlayer;
            }
            set
            {
                // Every assignment, even of the current value, reaches AppMap.Instance. That
                // includes the unconditional assignment in ReadSystemSettingFromLocal.
                _hidePlayer = value;
                if (value)
                {
                    AppMap.Instance.HideOtherPlayer();
                }
                else
                {
                    AppMap.Instance.ShowOtherPlayer(true);
                }
            }
        }

        /// <summary>
        /// Holds no state of its own; it reads and writes SoundMgr directly and is not persisted
        /// here.
        /// </summary>
        public bool Mute
        {
            get
            {
                return SoundMgr.Instance.Mute;
            }
            set
            {
                SoundMgr.Instance.Mute = value;
            }
        }

        //0-100
        public uint SceneVolumn
        {
            get
            {
                // Maps SoundMgr's 0–1 float to 0–100 and drops the fraction, so 0.555 reads as 55.
                // The setter divides by 100, so 50 becomes 0.5.
                return (uint)(SoundMgr.Instance.SceneVolumn * 100);
            }
            set
            {
                SoundMgr.Instance.SceneVolumn = (float)value / 100;
            }
        }

        /// <summary>
        /// The setter does no range check; only ReadSystemSettingFromLocal restricts the loaded
        /// value.
        /// </summary>
        public uint GameQuality
        {
            get
            {
                return _gameQuality;
            }
            set
            {
                _gameQuality = value;
            }
        }

        public float AutoEatHpPer
        {
            get { return _autoEatHpPer; }
            set
            {
                _autoEatHpPer = value;
            }
        }
        public float AutoEatMpPer
        {
            get { return _autoEatMpPer; }
            set
            {
                _autoEatMpPer = value;
            }
        }
        public bool AutoBuyHp //自动购买开关
        {
            get;
            set;
        }

        public bool AutoBuyMp
        {
            get;
            set;
        }

        public const uint Auto_BUY_NUMBER = 100;

        public bool sysAutoDestroy1
        {
            get;
            set;
        }

        public bool sysAutoDestroy2
        {
            get;
            set;
        }

        public bool sysAutoDestroy3
        {
            get;
            set;
        }

        public bool sysAutoDestroy4
        {
            get;
            set;
        }
        //自动销毁装备
        public int sysAutpPopup_Select
        {
            get;
            set;
        }
        //自动
        public bool sysAutoRevive
        {
            get;
            set;
        }

        public const float Auto_REVIVE_TIME = 5;
        public const float Auto_REVIVE_MONEY = 50;

        public bool sysAutomaticallyAI
        {
            get;
            set;
        }

        public bool sysAutoTaskAI
        {
            get;
            set;
        }

        public bool sysAutoPickWhite
        {
            get;
            set;
        }

        public bool sysAutoPickBlue
        {
            get;
            set;
        }

        public bool sysAutoPickGold
        {
            get;
            set;
        }

        public bool sysAutoPickEat
        {
            get;
            set;
        }

        public bool sysAutoPick
        {
            get;
            set;
        }

        public bool sysAutoPickOther
        {
            get;
            set;
        }


        public bool WorldVoice
        {
            get;
            set;
        }

        public bool GuildVoice
        {
            get;
            set;
        }

        public bool TeamVoice
        {
            get;
            set;
        }

        public bool PrivateVoice
        {
            get;
            set;
        }


        /// <summary>
        /// 只有指定的发送方式才设置为语音发送
        /// </summary>
        public bool IsAutoVoice(byte chatType)
        {
            // Returns true only when chatType equals one of the four CHAT_SRC_TYPE sources and
            // that channel's flag is on. For example, teamSrc with TeamVoice off gives false, and
            // any other chat type always gives false.
            if (chatType == (int)CHAT_SRC_TYPE.worldSrc && WorldVoice)
            {
                return true;
            }
            if (chatType == (int)CHAT_SRC_TYPE.guildSrc && GuildVoice)
            {
                return true;
            }
            if (chatType == (int)CHAT_SRC_TYPE.teamSrc && TeamVoice)
            {
                return true;
            }
            if (chatType == (int)CHAT_SRC_TYPE.privateSrc && PrivateVoice)
            {
                return true;
            }
            return false;
        }

        public uint EffectVolumn
        {
            get
            {
                // Same 0–100 to 0–1 mapping as SceneVolumn, applied to SoundMgr.EffectVolumn.
                return (uint)(SoundMgr.Instance.EffectVolumn * 100);
            }
            set
            {
                SoundMgr.Instance.EffectVolumn = (float)value / 100;
            }
        }

        public bool HideMainViewChat
        {
            get
            {
                return _hideMainViewChat;
            }
            set
            {
                _hideMainViewChat = value;
            }
        }

        public bool ShowButton
        {
            get
            {
                return _showButton;
            }

            set
            {
                _showButton = value;
                // Raises the update on every assignment, even when the value has not changed.
                DataUpdate(ShowButtonUpdate);
            }
        }

        /// <summary>
        /// Persisted under the shieldFlowerEffect key through SetBool/GetBool.
        /// </summary>
        public bool FlowerEffectvalue
        {
            get;
            set;
        }

        /// <summary>
        /// 检测装备是否设置自动拾取
        /// </summary>
        /// <param name="color">颜色枚举值</param>
        /// <param name="id">物品ID</param>
        /// <param name="type">物品类型 GoodsConfig-20=其他</param>
        public bool SysAutoPickCheck(int color, int id, int type)
        {
            // Starts as pick-up. Each category below either returns true at once when its flag is
            // on, or marks the item as not picked. At the end the item is picked only if
            // sysAutoPickOther is on and no category marked it false. For example, white equipment
            // with sysAutoPickWhite off returns false even when Other is on. Equipment of a colour
            // between white and indigo matches no category, so it is picked exactly when Other is
            // on.
            bool result = true;

            // GoodsConst.IsEquip on the item id chooses the equipment branch; the type argument is
            // ignored there.
            if (GoodsConst.IsEquip((uint)id))//装备
            {
                if (color <= (int)EQUIPCOLOR.write)
                {
                    if (sysAutoPickWhite) return true;
                    result = false;
                }
                else if (color >= (int)EQUIPCOLOR.indigol)
                {
                    if (sysAutoPickBlue) return true;
                    result = false;
                }
            }
            else//非装备
            {
                // These two ids are picked before any flag is checked, so no setting can turn them
                // off.
                if (id == 900003 || id == 900000)//银币金币
                    return true;

                // Type 20 is the "other" goods type named in the parameter doc. The auto-eat check
                // below still runs afterwards, so an item in both groups can be picked through
                // sysAutoPickEat even when sysAutoPick is off.
                if (type == 20)
                {
                    if (sysAutoPick) return true;
                    result = false;
                }
                if (GoodsConst.IsAutoEatGoodsId((uint)id))//是否为血或蓝
                {
                    if (sysAutoPickEat) return true;
                    result = false;
                }
            }
            // With Other off nothing reaches true here; the only way to get true is through a
            // category flag or the two fixed ids.
            if (sysAutoPickOther) return result;
            return false;
        }


        /// <summary>
        /// Plain stored value. RequestMy_instance only sends a request and does not write this
        /// field.
        /// </summary>
        private uint _My_instance;
        public uint My_instance
        {
            set
            {
                _My_instance = value;
            }
            get
            {
                return _My_instance;
            }
        }

        private List<uint> _MyMap_instance;
        public List<uint> MyMap_instance
        {
            set
            {
                _MyMap_instance = value;
            }
            get
            {
                // Sorts the shared list in place on every read, so callers always see ascending
                // order. The list must be assigned before the first read.
                _MyMap_instance.Sort();
                return _MyMap_instance;
            }
        }

        /// <summary>
        /// Returns the 1-based position of myInstance in the sorted list, or 1 when it is absent.
        /// For example, {7,3,5} sorts to {3,5,7}; 5 gives 2 and 9 gives 1, the same result as the
        /// first element. Each access to MyMap_instance inside the loop sorts the list again.
        /// </summary>
        public int getListNum(uint myInstance)
        {
            int num = 1;
            for (int i = 0; i < MyMap_instance.Count; ++i)
            {
                if (MyMap_instance[i] == myInstance)
                {
                    num = i + 1;
                    break;
                }
            }
            return num;
        }

        /// <summary>
        /// Server-side settings keyed by setting id; later values for a key overwrite earlier ones.
        /// </summary>
        public Dictionary<uint, uint> AllSeting = new Dictionary<uint, uint>();

        public void GetAllSystemSetting()
        {
            // Only sends the request; the reply is expected to arrive through OnSettingAll.
            MemoryStream stream = Module_11.write_11_1();
            gameNet.send(stream);
        }

        public void SetAllSystemSetting(uint key, uint value)
        {
            // The local map is updated before sending, so readers see the new value without
            // waiting for the server.
            AllSeting[key] = value;
            MemoryStream stream = Module_11.write_11_2(key, value);
            gameNet.send(stream);
        }

        public void ReadSystemSettingFromLocal()
        {
            // Defaults apply when nothing is stored yet: scene volume 50, effect volume 70, and
            // both eat thresholds 70 percent.
            int sceneVolumn = LocalVarManager.GetInt(sectionSceneVolumn, 50, false);
            int effectVolumn = LocalVarManager.GetInt(sectionEffectVolumn, 70, false);
            int hidePlayer = LocalVarManager.GetInt(sectionHidePlayer, 0, false);
            int hideMainViewChat = LocalVarManager.GetInt(sectionHideMainViewChat, 0, false);
            uint gameQuality = (uint)LocalVarManager.GetInt(sectionGameQuality, 0, true);
            int autoEatHpPer = LocalVarManager.GetInt(autoEatHpPercent, 70, false);
            int autoEatMpPer = LocalVarManager.GetInt(autoEatMpPercent, 70, false);
            WorldVoice = LocalVarManager.GetBool(sectionWorldVoice);
            GuildVoice = LocalVarManager.GetBool(sectionGuildVoice);
            TeamVoice = LocalVarManager.GetBool(sectionTeamVoice);
            PrivateVoice = LocalVarManager.GetBool(sectionPrivateVoice);
            FlowerEffectvalue = LocalVarManager.GetBool(shieldFlowerEffect);


            SceneVolumn = (uint)sceneVolumn;
            EffectVolumn = (uint)effectVolumn;
            // Goes through the HidePlayer setter, so loading also shows or hides other players on
            // the map.
            HidePlayer = hidePlayer == 0 ? false : true;
            HideMainViewChat = hideMainViewChat == 0 ? false : true;
            // Any stored quality other than 0 or 1 falls back to GAME_QUALITY_FILTER.
            if (gameQuality != GAME_QUALITY_FILTER && gameQuality != GAME_QUALITY_GOOD)
            {
                gameQuality = GAME_QUALITY_FILTER;
            }
            GameQuality = gameQuality;

            // Turns whole percents into fractions, for example 70 into 0.7.
            AutoEatHpPer = autoEatHpPer * 1f / 100;
            AutoEatMpPer = autoEatMpPer * 1f / 100;

            // Only a stored value of exactly 1 counts as on; any other number counts as off.
            sysAutoDestroy1 = LocalVarManager.GetInt(autoDestroy1, 0, false) == 1 ? true : false;
            sysAutoDestroy2 = LocalVarManager.GetInt(autoDestroy2, 0, false) == 1 ? true : false;
            sysAutoDestroy3 = LocalVarManager.GetInt(autoDestroy3, 0, false) == 1 ? true : false;
            sysAutoDestroy4 = LocalVarManager.GetInt(autoDestroy4, 0, false) == 1 ? true : false;
            // Reads the key twice: the first read tests for a missing, zero or negative value,
            // which maps to HalfOpen, and the second returns a positive stored value as it is.
            sysAutpPopup_Select = LocalVarManager.GetInt(sysAutpPopupSelect, 0, false) <= 0 ? (int)OpenType.HalfOpen : LocalVarManager.GetInt(sysAutpPopupSelect, (int)OpenType.HalfOpen, false);
            Debug.Log(sysAutpPopup_Select);
            AutoBuyHp = LocalVarManager.GetInt(autoBuyHpPercent, 0, false) == 1 ? true : false;
            AutoBuyMp = LocalVarManager.GetInt(autoBuyMpPercent, 0, false) == 1 ? true : false;


            sysAutoRevive = LocalVarManager.GetInt(autoRevivePercent, 0, false) == 1 ? true : false;
            // The AI switches and all the pick-up switches below default to on (1) when no value
            // is stored.
            sysAutomaticallyAI = LocalVarManager.GetInt(automaticallyAI, 1, false) == 1 ? true : false;
            sysAutoTaskAI = LocalVarManager.GetInt(autoTaskAI, 1, false) == 1 ? true : false;

            sysAutoPickWhite = LocalVarManager.GetInt(autoPickWhitePercent, 1, false) == 1 ? true : false;
            sysAutoPickBlue = LocalVarManager.GetInt(autoPickBluePercent, 1, false) == 1 ? true : false;
            sysAutoPickGold = LocalVarManager.GetInt(autoPickGoldPercent, 1, false) == 1 ? true : false;
            sysAutoPickEat = LocalVarManager.GetInt(autoPickEatPercent, 1, false) == 1 ? true : false;
            sysAutoPick = LocalVarManager.GetInt(autoPickPercent, 1, false) == 1 ? true : false;
            sysAutoPickOther = LocalVarManager.GetInt(autoPickOtherPercent, 1, false) == 1 ? true : false;
        }

        public void SaveSystemSettingToLocal()
        {
            // Volumes are saved from SoundMgr through the properties, so the 0–100 value is
            // truncated before it is stored.
            LocalVarManager.SetInt(sectionSceneVolumn, (int)SceneVolumn, false);
            LocalVarManager.SetInt(sectionEffectVolumn, (int)EffectVolumn, false);
            LocalVarManager.SetInt(sectionHidePlayer, HidePlayer ? 1 : 0, false);
            LocalVarManager.SetInt(sectionHideMainViewChat, HideMainViewChat ? 1 : 0, false);
            LocalVarManager.SetBool(sectionWorldVoice, WorldVoice);
            LocalVarManager.SetBool(sectionGuildVoice, GuildVoice);
            LocalVarManager.SetBool(sectionTeamVoice, TeamVoice);
            LocalVarManager.SetBool(sectionPrivateVoice, PrivateVoice);
            LocalVarManager.SetBool(shieldFlowerEffect, FlowerEffectvalue);
            // Stored with the same true argument that ReadSystemSettingFromLocal uses for this
            // key.
            LocalVarManager.SetInt(sectionGameQuality, (int)GameQuality, true);

            // Converts the fraction back to a whole percent by multiplying by 100 and truncating,
            // the reverse of the division on read.
            LocalVarManager.SetInt(autoEatHpPercent, (int)(AutoEatHpPer * 100), false);
            LocalVarManager.SetInt(autoEatMpPercent, (int)(AutoEatMpPer * 100), false);

            LocalVarManager.SetInt(autoBuyHpPercent, AutoBuyHp?1:0, false);
            LocalVarManager.SetInt(autoBuyMpPercent, AutoBuyMp ? 1 : 0, false);

            LocalVarManager.SetInt(autoRevivePercent, sysAutoRevive ? 1 : 0, false);
            LocalVarManager.SetInt(automaticallyAI, sysAutomaticallyAI ? 1 : 0, false);
            LocalVarManager.SetInt(autoTaskAI, sysAutoTaskAI ? 1 : 0, false);

            LocalVarManager.SetInt(autoDestroy1, sysAutoDestroy1 ? 1 : 0, false);
            LocalVarManager.SetInt(autoDestroy2, sysAutoDestroy2 ? 1 : 0, false);
            LocalVarManager.SetInt(autoDestroy3, sysAutoDestroy3 ? 1 : 0, false);
            LocalVarManager.SetInt(autoDestroy4, sysAutoDestroy4 ? 1 : 0, false);
            // Saved as it is, so a HalfOpen chosen on read is written back as HalfOpen.
            LocalVarManager.SetInt(sysAutpPopupSelect, sysAutpPopup_Select, false);

            LocalVarManager.SetInt(autoPickWhitePercent, sysAutoPickWhite ? 1 : 0, false);
            LocalVarManager.SetInt(autoPickBluePercent, sysAutoPickBlue ? 1 : 0, false);
            LocalVarManager.SetInt(autoPickGoldPercent, sysAutoPickGold ? 1 : 0, false);
            LocalVarManager.SetInt(autoPickEatPercent, sysAutoPickEat ? 1 : 0, false);
            LocalVarManager.SetInt(autoPickPercent, sysAutoPick ? 1 : 0, false);
            LocalVarManager.SetInt(autoPickOtherPercent, sysAutoPickOther ? 1 : 0, false);
        }

        public void GetSystemSettingFromLocal()
        {
            // Reads PlayerPrefs directly and covers only four settings. A volume of -1 marks a
            // missing key and leaves the current value in place.
            int value = PlayerPrefs.GetInt(sectionSceneVolumn, -1);
            if (value != -1) SceneVolumn = (uint)value;

            value = PlayerPrefs.GetInt(sectionEffectVolumn, -1);
            if (value != -1) EffectVolumn = (uint)value;

            value = PlayerPrefs.GetInt(sectionHidePlayer, 0);
            bool newHidePlayerValue = value == 1;
            // Assigns only on a change, which avoids calling AppMap when the state is already
            // right.
            if (newHidePlayerValue != HidePlayer) HidePlayer = newHidePlayerValue;

            // A missing key counts as 1 (hidden), unlike the 0 default in
            // ReadSystemSettingFromLocal.
            value = PlayerPrefs.GetInt(sectionHideMainViewChat, 1);
            bool hideMainViewChat = value == 1;
            if (hideMainViewChat != HideMainViewChat) HideMainViewChat = hideMainViewChat;
        }

        public void RequestMy_instance()
        {
            MemoryStream msd = Module_4.write_4_32();
            gameNet.send(msd);
        }
        public void RequestMyMap_instance(uint instance)
        {
            // Sends the current map id from MeVo.instance together with the given instance.
            MemoryStream msd = Module_4.write_4_33(MeVo.instance.mapId, instance);
            gameNet.send(msd);
        }
        public void OnSettingAll(List<uint> list1, List<uint> list2)
        {
            // Pairs list1[i] as the key with list2[i] as the value. list2 needs at least as many
            // items as list1, or indexing throws ArgumentOutOfRangeException. Existing keys are
            // overwritten, and keys not in list1 stay as they were.
            for (int i = 0; i < list1.Count; ++i)
            {
                AllSeting[list1[i]] = list2[i];
            }
        }
    }
}
