/*
 * Holds the latest camp messages from the server and tells listeners what changed through
 * DataUpdate codes. Several Update methods store the message in a field and then raise their code,
 * so handlers read that field. The rank, score and kitchen collect methods pass the message as a
 * parameter without storing it. UpdateLastWeek stores without raising anything. UpdateChangeCamp
 * raises nothing but rewrites the camp group of the player or of another player on the map.
 */
using Proto;
using com.game;
using com.game.vo;
using com.u3d.bases.controller;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.sound;
using com.game.utils;
using com.game.module.map;
using com.game.Public.Message;

namespace Com.Game.Module.Camp
{
    class CampMode : BaseMode<CampMode>
    {
        /// <summary>
        /// Codes listeners switch on; CampInfoView handles only 1 and 8.
        /// </summary>
        public const int UPDATE_CAMP_INFO = 1;
        public const int UPDATE_CAMP_SELECT = 2;
        public const int UPDATE_CAMP_RANK = 4;
        public const int UPDATE_CAMP_SCORE = 6;
        public const int UPDATE_CAMP_CREDITRANK = 8;
        public const int UPDATE_CAMP_WAR_INFO = 21;
        public const int UPDATE_CAMP_KITCHEN = 22;
        public const int UPDATE_CAMPKITCHENDOUBLE = 23;
        public const int UPDATE_CAMP_TICKE = 30;

        /// <summary>
        /// Read by CampInfoView after UPDATE_CAMP_INFO and replaced whole by each reply.
        /// </summary>
        public CampInfoMsg_115_1 m_CampInfo;
        public CampCreditRankMsg_115_8 m_CampCreditRankMsg;
        public CampKitchenInfoMsg_115_21 m_info;
        public CampLastResultMsg_115_9 lastWeekinfo;
        public bool isOperationMyself;

        public uint CampTick;
        /// <summary>
        /// 阵营厨房双倍时间
        /// </summary>
        public int CampKitchenDoubleTime;

        public void UpdateCampInfo(CampInfoMsg_115_1 msg)
        {
            m_CampInfo = msg;
            DataUpdate(UPDATE_CAMP_INFO);
        }

        public void UpdateCampSelect()
        {
            DataUpdate(UPDATE_CAMP_SELECT);
        }

        public void UpdateLastWeek(CampLastResultMsg_115_9 msg)
        {
            lastWeekinfo = msg;
        }

        public void UpdateCampRank(CampRankMsg_115_4 msg)
        {
            DataUpdateWithParam(UPDATE_CAMP_RANK, msg);
        }

        public void UpdateChangeCamp(CampUpdateMsg_115_3 msg)
        {
            // Shows a message only when the player already had a camp and the change is their own.
            // The check runs before campGroup is overwritten below, so it sees the old camp, and a
            // first join shows nothing.
            if(MeVo.instance.campGroup != (byte)campEnum.none && msg.roleId == MeVo.instance.Id)
            {
                switch (msg.camp)
                {
                    case 1:
                        MessageManager.Show(LanguageManager.GetWord("CampMode_100"), MessageManager.ShowType.NORMAL);   
                        break;
                    case 2:
                        MessageManager.Show(LanguageManager.GetWord("CampMode_200"), MessageManager.ShowType.NORMAL);
                        break;
                }                        
            }
                

            if(msg.roleId == MeVo.instance.Id)
            {
                MeVo.instance.campGroup = msg.camp;
            }
            else
            {
                // Other players are found on the map by their id as a string; a player not on the
                // map is skipped.
                PlayerDisplay m_Target = AppMap.Instance.GetPlayer(msg.roleId.ToString());
                if (m_Target != null)
                {
                    m_Target.playerVo.campGroup = msg.camp;
                }
            }
        }

        public void UpdateCampScore(CampScoreInfoMsg_115_6 msg)
        {
            
            DataUpdateWithParam(UPDATE_CAMP_SCORE, msg);
        }

        public void UpdateCampCreditRank(CampCreditRankMsg_115_8 msg)
        {
            m_CampCreditRankMsg = msg;
            DataUpdate(UPDATE_CAMP_CREDITRANK);
        }
        public void UpdateCampWarInfo(CampKitchenInfoMsg_115_21 msg)
        {
            m_info = msg;
            DataUpdateWithParam(UPDATE_CAMP_WAR_INFO, msg);
        }
        public void UpdateCampKitchenCollect(CampKitchenCollectMsg_115_22 msg)
        {
            DataUpdateWithParam(UPDATE_CAMP_KITCHEN, msg);
        }
        public void UpdateCampTicke(uint num)
        {
            this.CampTick = num;
            DataUpdate(UPDATE_CAMP_TICKE);
            
        }
        public static SysSideJobVo GetSideJob(uint id)
        {
            return BaseDataMgr.instance.GetDataById<SysSideJobVo>(id);
        }

        /// <summary>
        /// Any byte outside the three camp values gets the fallback word.
        /// </summary>
        public static string GetCampGroupName(byte camp){
            switch (camp)
            {
                case (byte)campEnum.none:
                    return LanguageManager.GetWord("CampMode_400");
                case (byte)campEnum.tang:
                    return LanguageManager.GetWord("CampMode_500");
                case (byte)campEnum.yan:
                    return LanguageManager.GetWord("CampMode_600");
            }
            return LanguageManager.GetWord("CampMode_700");
        }

        /// <summary>
        /// 阵营厨房双倍时间
        /// </summary>
        public void UpdateCampKitchenDoubleTime(ushort time)
        {
            // Stores an absolute end time rather than a duration. Example: time 600 with server
            // timestamp T stores T + 600.
            CampKitchenDoubleTime = time + ServerTime.Instance.Timestamp;
            DataUpdate(UPDATE_CAMPKITCHENDOUBLE);
        }
    }
}
