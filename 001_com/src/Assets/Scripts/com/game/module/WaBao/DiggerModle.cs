/*
 * Holds client-side treasure-digging state and runs an automatic dig loop. GetDiggerInfo stores
 * the dig positions sent by the server and, when AutoNext has set a first-request flag, calls
 * AutoWabao to walk the player to the matching site; arriving calls ShowDiggerIcon.
 * GetListDiggerResult stores the dig result, records the first entry as the reward, pads the list
 * with display entries, shuffles it and notifies listeners. getRewardAfter shows that reward, and
 * its popup callback either uses another dig item (goods 100021 or 100022) or, for reward types 4
 * to 6, has AutoOpen click a nearby monster or NPC. The Request methods serialize module 67
 * messages and send them.
 */
using com.game.vo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using XLua;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Role;
using Proto;
using UnityEngine;
using com.game.module.test;
using com.game.module.map;
using com.u3d.bases.display.controler;
using com.u3d.bases.display;
using com.game.module.battle;
using com.game.autoroad;
using com.u3d.bases.display.character;
using com.game.Public.Message;
using com.game.manager;
using com.game.utils;
using Assets.Scripts.com.game.module.Map;
using com.game;
using com.game.data;
using Assets.Scripts.com.game.utils.Tile;

namespace Assets.Scripts.com.game.module.WaBao
{
    [Hotfix]
    class DiggerModle : BaseMode<DiggerModle>
    {
        public static List<uint> list_DiggerId = new List<uint>()
        {
            100019,100020
        };
        public static List<int> list_NpcId = new List<int>()
        {
            100135,100136,100137
        };

        /// <summary>
        /// Event code passed to DataUpdate each time a dig result arrives.
        /// </summary>
        public const int UPDATE_DIGGEREWARD = 1;

        /// <summary>
        /// Set to true by ShowDiggerIcon when the player reaches the site, and back to false when a
        /// dig result arrives; ShowTips reads and writes it.
        /// </summary>
        private bool _showIsWAbao = false;

        /// <summary>
        /// Replaced as a whole by each 67_1 message and null until the first one arrives.
        /// </summary>
        public List<PCustomDataType.PDiggerPos> listDiggerPos;

        public List<PCustomDataType.PDiggerTreasure> listDiggerResult;

        /// <summary>
        /// Destination for goods 100021 and is set in GetDiggerInfo. It is cleared to null when a
        /// result for 100021 arrives, while any other goods id clears CurRunPathVo_High.
        /// </summary>
        public RunPathVo CurRunPathVo_low;

        public RunPathVo CurRunPathVo_High;

        /// <summary>
        /// rewardType, rewardGoodsId and rewardNum come from the first entry of the server list,
        /// read before padding and shuffling.
        /// </summary>
        private byte rewardType;

        private uint rewardGoodsId;

        private uint rewardNum;

        /// <summary>
        /// Item currently being dug. addShowItemToList, Request67_2, AutoNext and the continuation
        /// logic all read it.
        /// </summary>
        public uint goodsId;

        /// <summary>
        /// Set by AutoNext after an item is used and consumed by the next GetDiggerInfo, which then
        /// starts pathing automatically.
        /// </summary>
        public bool isFirstRequest_low = false;

        public bool isFirstRequest_high = false;

        public const uint BOSSMIN_ID = 610280;
        public const uint BOSSMAX_ID = 610281;
        public const uint GOLDTREE_ID = 900016;
        public const uint BOX_ID = 900018;
        public const uint MysticalFB_ID = 900017;

        public const uint BOX_NPC_ID = 980002;
        public const uint GOLDTREE_NPC_ID = 980001;
        public const uint FB_BIG_NPC_ID = 100136;
        public const uint FB_SMALL_NPC_ID = 100135;

        /// <summary>
        /// Ids of the box monster and NPC that AutoOpen last clicked.
        /// </summary>
        public ulong myBoxId;
        public ulong myNpcId;

        /// <summary>
        /// When true, a dig result sends Request67_4 instead of opening DiggerView.
        /// </summary>
        public bool isSkip = false;

        public ushort boxTimes;
        public byte doubleLimitTimes;

        public DiggerModle()
        {
        }

        public override bool ShowTips {
            get
            {
                return _showIsWAbao;
            }
            set
            {
                _showIsWAbao = value;
            }
        }

        public void GetDiggerInfo(DiggerInfoMsg_67_1 message)
        {
            listDiggerPos = message.list;
            if (listDiggerPos.Count > 0)
            {
                foreach (PCustomDataType.PDiggerPos data in listDiggerPos)
                {
                    if (data.goods == 100021)
                    {
                        // The server's y becomes the z of the world point, with height 0, before
                        // getWabaoNewPoint adjusts it. If several entries share a goods id, the
                        // last one wins.
                        Vector3 vec = Singleton<MapControl>.Instance.getWabaoNewPoint(data.mapId, new UnityEngine.Vector3((float)data.x, 0, (float)data.y));
                        CurRunPathVo_low = new RunPathVo(data.mapId, vec.x, vec.z);
                    }
                    else if (data.goods == 100022)
                    {
                        Vector3 vec = Singleton<MapControl>.Instance.getWabaoNewPoint(data.mapId, new UnityEngine.Vector3((float)data.x, 0, (float)data.y));
                        CurRunPathVo_High = new RunPathVo(data.mapId, vec.x, vec.z);
                    }
                    
                }
            }
            // At most one flag is consumed per message, and the low flag is checked first. If both
            // are set, the high one stays pending until a later message. An empty list leaves both
            // flags set.
            if (isFirstRequest_low && listDiggerPos.Count > 0)
            {
                isFirstRequest_low = false;
                AutoWabao(100021);
            }
            else if (isFirstRequest_high && listDiggerPos.Count > 0)
            {
                isFirstRequest_high = false;
                AutoWabao(100022);
            }
        }

        /// <summary>
        /// For each stored position matching goodsId, announces the target map and auto-paths
        /// there. Any goodsId other than 100021 uses the High path.
        /// </summary>
        public void AutoWabao(uint goodsId)
        {
            if (listDiggerPos != null)
            {
                foreach (PCustomDataType.PDiggerPos data in listDiggerPos)
                {


                    if (data.goods == goodsId)
                    {
                        this.goodsId = goodsId;
                        RunPathVo tempMapVo = (goodsId == 100021) ? CurRunPathVo_low : CurRunPathVo_High;
                        ViewManager.CloseAllView();
                        var mapvo = BaseDataMgr.instance.GetDataById<SysMapVo>(tempMapVo.MapId);
                        string str = string.Format(LanguageManager.GetWord("DiggerModle_100"), "[09C600]"+mapvo.name+"[-]");
                        MessageManager.Show(str);

                        MeControler me = AppMap.Instance.me.Controller as MeControler;
                        // In half-auto battle mode, the AI is switched off and the player is
                        // forced idle before the move starts.
                        if (Singleton<BattleMode>.Instance.IsHalfAutoSystem && me != null)
                        {
                            MeVo.instance.Controller.AiController.SetHalfAi(false);
                            MeVo.instance.Controller.ACTControler.SetImmediately("idel");
                        }

                        // ShowDiggerIcon runs when the route ends.
                        AutoRoad.intance.moveTo(tempMapVo, new MoveEndCallback(ShowDiggerIcon));
                        // If the player is standing on a transfer point of type 3 right now, the
                        // scene changes straight to the first map on the computed route, provided
                        // the route is not empty.
                        MapTransferVo mapTransfer = AppMap.Instance.CheckTransformPos(AppMap.Instance.me.Controller.transform.position);
                        if (mapTransfer != null)
                        {
                            SysTransPosVo mapTransferdata = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)mapTransfer.id);
                            if (mapTransferdata != null)
                            {
                                if (mapTransferdata.type == 3)
                                {
                                    if (AutoRoad.intance.rolePaths.Count > 0)
                                    {
                                        Singleton<MapMode>.Instance.changeScene(AutoRoad.intance.rolePaths[0]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when no position info has arrived yet, and true as soon as any stored
        /// position uses the given goods.
        /// </summary>
        public bool listDiggerPosCountsId(uint goodsId)
        {
            if (listDiggerPos == null) return false;
            foreach(var vo in listDiggerPos)
            {
                if(vo.goods == goodsId)
                {
                    return true;
                }
            }
            return false;

        }

        public void GetListDiggerResult(DiggerDoMsg_67_2 message)
        {
            if (Singleton<MapView>.Instance.IsOpened)
                Singleton<MapView>.Instance.CloseView();
            if(isSkip)
                Request67_4();
            else
                Singleton<DiggerView>.Instance.OpenView();
            listDiggerResult = message.list;
            // Reads message.list[0], so the server list must not be empty. listDiggerResult is the
            // same list object at this point, so addShowItemToList appends to the message list
            // itself.
            rewardType = message.list[0].type;
            rewardGoodsId = message.list[0].id;
            rewardNum = message.list[0].num;
            addShowItemToList();
            // The real reward and the appended display entries are shuffled together. For example,
            // one real entry plus a six-number show array gives three entries in random order.
            listDiggerResult = listSort(message.list);

            if (message.goods == 100021)
            {
                CurRunPathVo_low = null;
                _showIsWAbao = false;
            }
            else
            {
                CurRunPathVo_High = null;
                _showIsWAbao = false;
            }
            
            // Fired after the list and paths are updated, so listeners see the final state.
            DataUpdate(UPDATE_DIGGEREWARD);
        }

        public void ShowDiggerIcon(BaseControler controler)
        {
            MessageManager.Show(LanguageManager.GetWord("DiggerModle_200"));
            _showIsWAbao = true;

        }

        public int pos;
        #region 重新排序

        /// <summary>
        /// Walks the input from the end and inserts each item at a random index in [0,
        /// newList.Count). The first insert always lands at 0 because Next(0) returns 0. The result
        /// is a random ordering, and an empty input returns an empty list. The last index used
        /// stays in pos.
        /// </summary>
        public List<PCustomDataType.PDiggerTreasure> listSort(List<PCustomDataType.PDiggerTreasure> list)
        {
            System.Random ran = new System.Random();
            List<PCustomDataType.PDiggerTreasure> newList = new List<PCustomDataType.PDiggerTreasure>();

            for (int i = list.Count - 1; i >= 0; i--)
            {
                pos = ran.Next(newList.Count);

                newList.Insert(pos, list[i]);
            }
            return newList;
        }
        #endregion

        /// <summary>
        /// Finds the SysDigger row whose type equals the number parsed from the current item's
        /// other field. It keeps the last such row whose lvl is at least the player level. If no
        /// row matches, it falls back to the last row of the whole table, whatever its type.
        /// </summary>
        private void addShowItemToList()
        {
            var itemData = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            uint pao_id = uint.Parse(StringUtils.GetValueString(itemData.other));
            var dataList = BaseDataMgr.instance.GetDataListByType<SysDigger>();
            SysDigger tempData = null;
            SysDigger errorData = null;
            for (int i = 0; i < dataList.Count; i++)
            {
                errorData = dataList[i];
                if (dataList[i].type == pao_id && MeVo.instance.Level <= dataList[i].lvl)
                {
                    tempData = dataList[i];
                }
            }
            if (tempData == null)
            {
                tempData = errorData;
            }
            PCustomDataType.PDiggerTreasure dd;

            // show is a flat run of triples: type, id, num. For example, [1,5001,2,1,5002,1] adds
            // two entries, 2 of 5001 and 1 of 5002.
            for (int i = 0; i < tempData.show.Length; i += 3)
            {
                dd = new PCustomDataType.PDiggerTreasure();
                dd.type = (byte)tempData.show[i];
                dd.id = tempData.show[i + 1];
                dd.num = tempData.show[i + 2];
                listDiggerResult.Add(dd);
            }
        }

        public void getRewardAfter()
        {
            // Reward types 2 to 6 replace the goods id with a fixed display id, while other types
            // keep the id from the server. The amount is always the server's.
            switch (rewardType)
            {
                case 2:rewardGoodsId = BOSSMIN_ID;break;
                case 3:rewardGoodsId = BOSSMAX_ID;break;
                case 4:rewardGoodsId = GOLDTREE_ID; break;
                case 5:rewardGoodsId = BOX_ID; break;
                case 6:rewardGoodsId = MysticalFB_ID; break;
                default:
                    break;
            }
            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(rewardGoodsId, rewardNum, 0, 0);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(5);
            // NexItemsCallBack runs when the popup finishes, so the loop continues only after the
            // player has seen the reward.
            Singleton<CommonNewItemsAlertView>.Instance.CallBack = new Action(NexItemsCallBack);
        }

        private void NexItemsCallBack()
        {
            // Type 1 continues digging. If more of the current item is in the bag, it uses one.
            // Otherwise it switches between 100021 and 100022 if the other is in the bag, using it
            // directly when no positions are stored, or else pathing to the first stored position.
            if (rewardType == 1) //无
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId) > 0)
                {
                    AutoNext();
                }
                else if (goodsId == 100021)
                {
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100022) > 0)
                    {

                        if (listDiggerPos.Count == 0)
                        {
                            goodsId = 100022;
                            AutoNext();
                        }
                        else
                            AutoWabao(listDiggerPos[0].goods);
                    }
                }

                else if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100021) > 0)
                {
                    if (listDiggerPos.Count == 0)
                    {
                        goodsId = 100021;
                        AutoNext();
                    }
                    else
                        AutoWabao(listDiggerPos[0].goods);
                }


            }
            else
            {
                // Any other reward type waits half a second before AutoOpen looks for the spawned
                // target.
                vp_Timer.In(0.5f, AutoOpen,null);
            }


        }

        public void AutoOpen()
        {
            // Only monsters or NPCs within 1 unit of the player count, and only the first match is
            // clicked. Types 4 and 5 then continue through SpecialAutoNext. Type 6 does not
            // continue, and other types do nothing.
            if (rewardType == 4)
            {
                List<MonsterDisplay> listBox = AppMap.Instance.monsterList.Where(i =>
                {
                    return i.GetMeVoByType<MonsterVo>().monsterId == GOLDTREE_NPC_ID && Vector3.Distance(i.GoBase.transform.position, AppMap.Instance.me.GoBase.transform.position) <= 1f;
                }).ToList();

                if (listBox.Count != 0)
                {
                    var det = listBox[0];

                    ClickEventHandler.hitCallback(det);
                }
                SpecialAutoNext();
            }
            else if (rewardType == 5)
            {

                List<MonsterDisplay> listBox = AppMap.Instance.monsterList.Where(i =>
                {
                    return i.GetMeVoByType<MonsterVo>().monsterId == BOX_NPC_ID && Vector3.Distance(i.GoBase.transform.position, AppMap.Instance.me.GoBase.transform.position) <= 1f;
                }).ToList();
               
                if (listBox.Count != 0)
                {
                    var det = listBox[0];
                    // Saves the box's id before the click handler runs.
                    myBoxId = det.GetVo().Id;
                    ClickEventHandler.hitCallback(det);
                }
                SpecialAutoNext();
            }
            else if (rewardType == 6)
            {

                List<ServerNpcDisplay> listBox = AppMap.Instance.serverNpcList.Where(i =>
                {
                    return (i.GetMeVoByType<NpcVo>().NpcId == FB_BIG_NPC_ID || i.GetMeVoByType<NpcVo>().NpcId == FB_SMALL_NPC_ID) 
                    && Vector3.Distance(i.GoBase.transform.position, AppMap.Instance.me.GoBase.transform.position) <= 1f;
                }).ToList();
                
                if (listBox.Count != 0)
                {
                    var det = listBox[0];
                    myNpcId = det.GetVo().Id;
                    ClickEventHandler.hitCallback(det);
                }
            }
        }

        /// <summary>
        /// Makes the same choice as the type 1 branch of NexItemsCallBack, but each AutoNext waits
        /// one second.
        /// </summary>
        private void SpecialAutoNext()
        {
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId) > 0)
            {
                vp_Timer.In(1.0f, AutoNext,null);
            }
            else if (goodsId == 100021)
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100022) > 0)
                {

                    if (listDiggerPos.Count == 0)
                    {
                        goodsId = 100022;
                        vp_Timer.In(1.0f, AutoNext,null);
                    }
                    else
                        AutoWabao(listDiggerPos[0].goods);

                }
            }

            else if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100021) > 0)
            {

                if (listDiggerPos.Count == 0)
                {
                    goodsId = 100021;
                    vp_Timer.In(1.0f, AutoNext,null);
                }
                else
                    AutoWabao(listDiggerPos[0].goods);

            }
        }

        public void AutoNext()
        {
            // Takes an item stack of the current goods from the bag and uses it. Callers check the
            // bag count first.
            var diggerData = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(goodsId);          
            Singleton<GoodsControl>.Instance.UseGoods(diggerData.id);
            // Any goodsId other than 100021 sets the high flag.
            if (goodsId == 100021)
            {
                isFirstRequest_low = true;
            }else
            {
                isFirstRequest_high = true;
            }
        }            

        internal void UpdateBoxTimes(ushort times, byte doubleLimitTimes)
        {
            // Stores the two counters as given; nothing in this class reads them.
            this.boxTimes = times;
            this.doubleLimitTimes = doubleLimitTimes;
        }

        #region 请求

        //请求挖宝信息
        public void Request67_1()
        {
            // Sends an empty 67_1 request; the reply arrives through GetDiggerInfo.
            MemoryStream stream = Module_67.write_67_1();
            AppNet.gameNet.send(stream);
        }

        //请求挖宝
        public void Request67_2()
        {
            // Sends the current goodsId, so it must be set before this call; the reply arrives
            // through GetListDiggerResult.
            MemoryStream stream = Module_67.write_67_2(goodsId);
            AppNet.gameNet.send(stream);
        }

        public void Request67_3(uint tree_id)
        {
            // Sends the tree id given by the caller.
            MemoryStream stream = Module_67.write_67_3(tree_id);
            AppNet.gameNet.send(stream);
        }

        //挂机点击扫荡
        public  void Request67_4()
        {
            // Also called from GetListDiggerResult when isSkip is true.
            MemoryStream stream = Module_67.write_67_4();
            AppNet.gameNet.send(stream);
        }

        // 挖宝双倍宝箱
        public void Request67_6(uint boxId)
        {
            // Sends the box id given by the caller, such as myBoxId.
            MemoryStream stream = Module_67.write_67_6(boxId);
            AppNet.gameNet.send(stream);
        }

        #endregion
    }
}
