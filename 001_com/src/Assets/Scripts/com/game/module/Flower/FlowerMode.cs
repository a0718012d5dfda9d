/*
 * Holds the client-side state of a flower-gifting feature and tells listeners what changed. Most
 * handlers store the values or message they receive, then call DataUpdate with their own code.
 * UpdateFlowerEffectData is the exception: it notifies only when it adds a new effect. Helper
 * lookups read item and flower configuration through BaseDataMgr. Log pages build up per log type
 * in a private dictionary. GetFlowerLogList() reads that dictionary using the type of the last log
 * message, and ClearDictFlowerLog empties it.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using Proto;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.Flower
{
    class FlowerMode : BaseMode<FlowerMode>
    {      
        /// <summary>
        /// Notification codes, one per handler: 1 flower count, 2 charm, 3 present success, 4
        /// target info, 5 unread counts, 6 received message, 7 self history, 8 global history, 9
        /// new effect, 10 catch success, 11 log page.
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_5 = 5;
        public readonly int UPDATE_CODE_6 = 6;
        public readonly int UPDATE_CODE_7 = 7;
        public readonly int UPDATE_CODE_8 = 8;
        public readonly int UPDATE_CODE_9 = 9;
        public readonly int UPDATE_CODE_10 = 10;
        public readonly int UPDATE_CODE_11 = 11;

        /// <summary>
        /// Item ids used by getSysFlowerByType; looking up a FlowerType missing from this map
        /// throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<FlowerType, uint> FlowerDic = new Dictionary<FlowerType, uint>()
        {
            {FlowerType.Rose,           100043u},
            {FlowerType.Carnation,      100044u},
            {FlowerType.Lily,           100045u},
            {FlowerType.Small_Daisy,    100097u}
        }; 

        public override bool ShowTips
        {
            set { base.ShowTips = value; }
            get { return base.ShowTips; }
        }
        
        public bool ShowMainViewTips
        {
            get
            {
                // True whenever at least one unread flower message is counted.
                return UnReadFlowerMsgCount == 0 ? false : true;
            }
        }

        public bool ShowMainViewEggTips
        {
            get
            {
                return UnReadEggsMsgCount == 0 ? false : true;
            }
        }


        public uint MyFlowerCount
        {
            get;
            private set;
        }

        public uint MyCharm
        {
            get;
            private set;
        }

        public uint UnReadFlowerMsgCount
        {
            get;
            private set;
        }

        public uint UnReadEggsMsgCount
        {
            get;
            private set;
        }

        public FlowerRoleFlowerInfoMsg_52_4 TargetFlowerInfo
        {
            get;
            private set;
        }

        public FlowerReadMsg_52_6 ReceiveFlowerMsg
        {
            get;
            private set;
        }

        public FlowerSelfHistoryMsg_52_7 SelfFlowerHistory
        {
            get;
            private set;
        }

        /// <summary>
        /// Public and assignable, so UpdateFlowerEffectData recreates the list if it has been set
        /// to null.
        /// </summary>
        public List<FlowerEffectMsg_52_9> FlowerEffectList = new List<FlowerEffectMsg_52_9>();

        public FlowerGlobalHistoryMsg_52_8 GlobalFlowerHistory
        {
            get;
            private set;
        }

        /// <summary>
        /// logType and page start at 1, and totalPage holds the count from the last log message.
        /// </summary>
        public byte logType = 1;
        public byte page = 1;
        public byte totalPage;

        public bool isShowLogRed = false;

        public List<PFlowerLog> listFlowerLog;
        private Dictionary<byte, List<PFlowerLog>> dictFlowerLog = new Dictionary<byte, List<PFlowerLog>>();

        public void UpdateMyFlower(FlowerRecvCountMsg_52_1 data)
        {
            MyFlowerCount = data.count;
            DataUpdate(UPDATE_CODE_1);
        }

        public void UpdateMyCharm(FlowerCharmMsg_52_2 data)
        {
            MyCharm = data.charm;
            DataUpdate(UPDATE_CODE_2);
        }

        public void FlowerPresentSuccsed()
        {
            DataUpdate(UPDATE_CODE_3);
        }

        public void UpdateTargetFlowerInfo(FlowerRoleFlowerInfoMsg_52_4 data)
        {
            TargetFlowerInfo = data;
            DataUpdate(UPDATE_CODE_4);
        }

        public void UpdateUnReadFlowerMsgCount(FlowerRecvMsgNumMsg_52_5 data)
        {
            UnReadFlowerMsgCount = data.num;
            // Flower and egg counts arrive in the same message, so both tip flags change under the
            // single code 5 notification.
            UnReadEggsMsgCount = data.eggNum;
            DataUpdate(UPDATE_CODE_5);
        }

        public void UpdateReceiveFlowerInfo(FlowerReadMsg_52_6 data)
        {
            ReceiveFlowerMsg = data;
            DataUpdate(UPDATE_CODE_6);
        }

        public void UpdateSelfHistory(FlowerSelfHistoryMsg_52_7 data)
        {
            SelfFlowerHistory = data;
            DataUpdate(UPDATE_CODE_7);
        }

        public void UpdateGlobalHistory(FlowerGlobalHistoryMsg_52_8 data)
        {
            GlobalFlowerHistory = data;
            DataUpdate(UPDATE_CODE_8);
        }

        public void UpdateFlowerEffectData(FlowerEffectMsg_52_9 msg)
        {
            if (FlowerEffectList == null)
                FlowerEffectList = new List<FlowerEffectMsg_52_9>();

            // An effect is matched by effectId. A repeat id returns early, so nothing is added and
            // no update is raised.
            foreach(var item in FlowerEffectList)
            {
                if(msg.effectId == item.effectId)
                {
                    return;
                }
            }

            FlowerEffectList.Add(msg);

            DataUpdate(UPDATE_CODE_9);
         
        }

        public void CatchFlowerSuccsed()
        {
            DataUpdate(UPDATE_CODE_10);
        }

        /// <summary>
        /// With isTarget true it returns the flower's receive value; otherwise it returns give cast
        /// to int.
        /// </summary>
        public int getFlowerCharmValue(uint flowerId, bool isTarget = true)
        {
            if (isTarget)
                return BaseDataMgr.instance.GetDataById<SysFlower>(flowerId).receive;
            else
                return (int)BaseDataMgr.instance.GetDataById<SysFlower>(flowerId).give;
        }

        public SysItemVo getSysFlowerByType(FlowerType type)
        {           
            return BaseDataMgr.instance.GetDataById<SysItemVo>(FlowerDic[type]);
        }

        public uint getFlowerPrice(FlowerType type)
        {            
            // The numeric FlowerType value itself is used as the SysFlower id, not the item id
            // from FlowerDic.
            return BaseDataMgr.instance.GetDataById<SysFlower>((uint)type).cost;
        }

        public void GetFlowerLogList(FlowerFlowerLogMsg_52_11 msg)
        {
            listFlowerLog = msg.list;
            totalPage = msg.totalPage;
            logType = msg.type;

            // The first message of a type stores msg.list itself, so the dictionary entry and
            // listFlowerLog share that object. Later messages of the same type are appended to it.
            // For example, type 1 pages of 10 and then 5 logs leave 15 entries under key 1.
            if(!dictFlowerLog.ContainsKey(msg.type))
            {
                dictFlowerLog.Add(msg.type, msg.list);
            }
            else
            {
                foreach (var log in msg.list)
                {
                    dictFlowerLog[msg.type].Add(log);
                }
            }

            DataUpdate(UPDATE_CODE_11);
        }

        public List<PFlowerLog> GetFlowerLogList()
        {
            // Throws KeyNotFoundException if no log message for logType has arrived since the
            // dictionary was created or cleared.
            return dictFlowerLog[logType];
        }

        public void ClearDictFlowerLog()
        {
            // Without this, a later page-one message for a type already stored is appended after
            // the earlier entries instead of replacing them.
            dictFlowerLog.Clear();
        }
    }
}
