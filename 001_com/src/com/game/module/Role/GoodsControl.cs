/*
 * Handles the client side of protocol module 5, which covers bag and item messages. Public request
 * methods write a message through Module_5 and send it on AppNet.gameNet. Each reply arrives at
 * the Fun_5_x handler that NetListener bound to its protocol id, so NetListener must run before
 * any reply comes in. A handler parses the message, shows the error code and stops on failure, and
 * otherwise passes the data on to GoodsMode, other module singletons or views. The class also
 * keeps its own state: item uses waiting for their local effect, the first bag listing, and the
 * bag cooldown.
 */
using System.Collections.Generic;
using PCustomDataType;
using Proto;
using com.game;
using com.game.consts;
using com.net;
using UnityEngine;
using com.net.interfaces;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.Public.Message;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.vo;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Trump;
using Com.Game.Module.Dancer;
using System.IO;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.consts;
using com.game.Module.Title;
using Com.Game.Module.LuckDraw;
using com.game.module.ShenBing;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using com.game.module.Mall;
using Com.Game.Module.Guild;
using Assets.Scripts.com.game.module.VIP;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.WaBao;
using com.game.module.GetTrumpEffectView;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// Singleton controller for goods messages; most handlers change shared singletons and open
    /// views, so they expect to run on the thread that dispatches network messages.
    /// </summary>
    public class GoodsControl : BaseControl<GoodsControl>
    {
        /// <summary>
        /// Maps an item instance id to its item type id. CopyUseGoods adds entries and UseEatGoods
        /// applies and removes them once a use reply arrives; the map is emptied whenever the map
        /// needs syncing.
        /// </summary>
        private Dictionary<uint, uint> m_UseGoodsList = new Dictionary<uint, uint>();

        /// <summary>
        /// Instance ids from the first bag listing that had any items; nothing is added after
        /// Changenum leaves 1.
        /// </summary>
        public List<uint> HasGoodsInfo = new List<uint>();
        /// <summary>
        /// Stays 1 until a bag listing adds at least one id, then becomes 2. An empty first bag
        /// leaves it at 1, so the next bag listing is still recorded.
        /// </summary>
        private int Changenum = 1;//物品信息获取次数
        /// <summary>
        /// True until the first Fun_5_1 run ends, whichever repository that message was for.
        /// </summary>
        public bool isFirstUpdateGoodsInfo = true;
        /// <summary>
        /// Set only from the bagCd field of a successful bag open-position reply.
        /// </summary>
        public uint bagCD;
        #region 网络消息
        /// <summary>
        /// Each protocol id gets exactly one handler, and each handler reads the message type that
        /// matches it. A reply whose id is not bound here never reaches this class.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(ProtoFun.GoodsInfo, Fun_5_1);
            AppNet.main.addCMD(ProtoFun.GoodsDelete, Fun_5_2);
            AppNet.main.addCMD(ProtoFun.GoodsUse, Fun_5_3);
            AppNet.main.addCMD(ProtoFun.GoodsBatchUse, Fun_5_4);
            AppNet.main.addCMD(ProtoFun.GoodsSale, Fun_5_5);
            AppNet.main.addCMD(ProtoFun.GoodsCombine, Fun_5_8);
            AppNet.main.addCMD(ProtoFun.GoodsBuyQuickly, Fun_5_12);//紧急购买
            AppNet.main.addCMD(ProtoFun.GoodsOpenPos, Fun_5_16);//开启背包位置
            AppNet.main.addCMD(ProtoFun.GoodsTidy, Fun_5_17);//物品整理
            AppNet.main.addCMD(ProtoFun.GoodsRewardPopUp, Fun_5_21);//奖励弹框
            AppNet.main.addCMD(ProtoFun.GoodsOpenAsOneWishGift, Fun_5_25);//选择礼包打开
            AppNet.main.addCMD(ProtoFun.GoodsShowWishGiftGoods, Fun_5_26);//请求礼包内容
            AppNet.main.addCMD(ProtoFun.GoodsTreasurePopUp, Fun_5_28);//打开提示弹窗
            AppNet.main.addCMD(ProtoFun.GoodsFixDurability, Fun_5_30);//响应装备修理
            AppNet.main.addCMD(ProtoFun.GoodsUseDrawGift, Fun_5_31);//使用抽奖礼包
            AppNet.main.addCMD(ProtoFun.GoodsGetDrawGiftGoods, Fun_5_32);//回复抽奖礼包
            AppNet.main.addCMD(ProtoFun.GoodsCalcFight, Fun_5_33);//计算身上装备战力
            AppNet.main.addCMD(ProtoFun.GoodsExpireUseTips, Fun_5_35);//有时限道具使用提示
            AppNet.main.addCMD(ProtoFun.GoodsCalcSmeltFight, Fun_5_36);//预估战力
        }
        #endregion

        /// <summary>
        /// Asks for an estimated fight value for a smelt choice; the answer goes to GoodsMode
        /// through Fun_5_36.
        /// </summary>
        public void Send_5_36(byte repos, byte smeltYpe, uint id, byte slot)
        {
            MemoryStream ms = Module_5.write_5_36(repos, smeltYpe, id, slot);
            AppNet.gameNet.send(ms);
        }
        /// <summary>
        /// Follows the common reply pattern: parse, show the error and stop on a failure code,
        /// otherwise hand the whole message to GoodsMode.
        /// </summary>
        private void Fun_5_36(INetData receiveData)
        {
            GoodsCalcSmeltFightMsg_5_36 netMsg = new GoodsCalcSmeltFightMsg_5_36();
            netMsg.read(receiveData.GetMemoryStream());
            if (netMsg.code != ErrorCode.SUCCESS)
            {
                ErrorCodeManager.ShowError(netMsg.code);
                return;
            }
            Singleton<GoodsMode>.Instance.GetCalcSmeltFight(netMsg);
        }

        /// <summary>
        /// 有时限道具使用
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_5_35(INetData receiveData)
        {
            // This reply has no code check. Only the first goodsId is used, so the message is
            // expected to carry at least one id. The name and colour come from GoodsConst, the
            // name is wrapped in that colour, and the result fills the GoodsControl_1500 text in
            // an OK alert.
            GoodsExpireUseTipsMsg_5_35 _netMsg = new GoodsExpireUseTipsMsg_5_35();
            _netMsg.read(receiveData.GetMemoryStream());

            string _goodName;
            string _nameColor;
            GoodsConst.GetNameColor(_netMsg.goodsId[0], out _goodName, out _nameColor);

            _goodName = ColorUtils.GetColorText(_nameColor, _goodName);

            ConfirmMgr.Instance.ShowOkAlert(string.Format(LanguageManager.GetWord("GoodsControl_1500"), _goodName), "OK");
        }
        /// <summary>
        /// Sends a repository and a list of instance ids for a fight calculation. ids must not be
        /// null, because its Count is logged before the write.
        /// </summary>
        public void Sen_5_33(byte repos, List<uint> ids)
        {
            Debug.Log("Send5-33        " + ids.Count);
            MemoryStream ms = Module_5.write_5_33(repos, ids);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// On success the equip reminder is refreshed before the new fight values are applied.
        /// </summary>
        private void Fun_5_33(INetData receiveData)
        {
            Debug.Log("Fun5-33");
            GoodsCalcFightMsg_5_33 netMsg = new GoodsCalcFightMsg_5_33();
            netMsg.read(receiveData.GetMemoryStream());
            if (netMsg.code != ErrorCode.SUCCESS)
            {
                ErrorCodeManager.ShowError(netMsg.code);
                return;
            }
            Singleton<GoodsMode>.Instance.UpdateEquipReMind();
            Singleton<GoodsMode>.Instance.UpdateEquipFight(netMsg);
        }

        /// <summary>
        /// 5-30响应
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_5_30(INetData receiveData)
        {
            // Serves single repairs from FixEquip and FixEquipNew and the repair of everything
            // from FixAllEquip; every success ends in the same OnFix call.
            GoodsFixDurabilityMsg_5_30 netMsg = new GoodsFixDurabilityMsg_5_30();
            netMsg.read(receiveData.GetMemoryStream());

            if (netMsg.code != ErrorCode.SUCCESS)
            {
                ErrorCodeManager.ShowError(netMsg.code);
                return;
            }
            Singleton<GoodsMode>.Instance.OnFix();
        }

        /// <summary>
        /// 5-31响应
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_5_31(INetData receiveData)
        {
            // Reply to UseDrawGift; on success the full message goes to GoodsMode.UseDrawGift.
            GoodsUseDrawGiftMsg_5_31 netMsg = new GoodsUseDrawGiftMsg_5_31();
            netMsg.read(receiveData.GetMemoryStream());

            if (netMsg.code != ErrorCode.SUCCESS)
            {
                ErrorCodeManager.ShowError(netMsg.code);
                return;
            }
            Singleton<GoodsMode>.Instance.UseDrawGift(netMsg);
        }
        /// <summary>
        /// 获取抽奖品
        /// </summary>
        /// <param name="id"></param>
        public void UseDrawGift(uint id)
        {
            // Sends only the draw gift's id; the reply is handled by Fun_5_31.
            MemoryStream ms = Module_5.write_5_31(id);
            AppNet.gameNet.send(ms);
        }

        public void GetDrawGift()
        {
            // Sends 5-32 with no arguments; its reply is handled by Fun_5_32.
            MemoryStream ms = Module_5.write_5_32();
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 5-32响应
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_5_32(INetData receiveData)
        {
            // On success GoodsMode.GetDrawGift is called without any data from the message, so
            // whatever it needs must already be in GoodsMode.
            GoodsGetDrawGiftGoodsMsg_5_32 netMsg = new GoodsGetDrawGiftGoodsMsg_5_32();
            netMsg.read(receiveData.GetMemoryStream());

            if (netMsg.code != ErrorCode.SUCCESS)
            {
                ErrorCodeManager.ShowError(netMsg.code);
                return;
            }
            Singleton<GoodsMode>.Instance.GetDrawGift();
        }
        /// <summary>
        /// 修理装备
        /// </summary>
        /// <param name="_pGoodsInfo"></param>
        /// <param name="_equipVo"></param>
        public void FixEquip(PGoods _pGoodsInfo, SysEquipVo _equipVo, byte repos)
        {
            // Builds a confirm text only while the item still has durability. The cost is 10000 ×
            // grade × missing / max durability, doubled for colour above 4, in integer arithmetic
            // that truncates at the end. Example: grade 3, max 100, current 40 gives missing 60,
            // and 10000×3×60/100 = 18000, or 36000 at colour 5. At zero durability it never
            // confirms or sends: with durabilityTime 0 it opens the repair tips view, with a time
            // still in the future it shows a message, and with a past time it does nothing.
            string _tipsStr = null;
            if (_pGoodsInfo.durability > 0)
            {
                int _heathNum = _equipVo.durability - (int)_pGoodsInfo.durability;
                if (_equipVo.color > 4)
                {
                    _tipsStr = string.Format(LanguageManager.GetWord("GoodsControl_1000"), 20000 * _equipVo.grade * _heathNum / _equipVo.durability);
                }
                else
                {
                    _tipsStr = string.Format(LanguageManager.GetWord("GoodsControl_1000"), 10000 * _equipVo.grade * _heathNum / _equipVo.durability);
                }
            }
            else
            {
                if (_pGoodsInfo.durabilityTime == 0)
                {
                    Singleton<Com.Game.Module.Tips.EquiptRepairTipsView>.Instance.OpenView(_pGoodsInfo, _equipVo, repos);
                }
                else if (_pGoodsInfo.durabilityTime - ServerTime.Instance.Timestamp > 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("EquiptRepairTipsView_600"));
                }
                return;
            }
            // The id is copied into a local so the delegate sends the same item even if the
            // argument object changes later. The 5-30 request with type 0 goes out only when OK is
            // chosen.
            uint _goodsId = _pGoodsInfo.id;
            ConfirmMgr.Instance.ShowOkCancelAlert(
                _tipsStr,
                "OK_CANCEL",
                delegate
                {
                    MemoryStream _ms = Module_5.write_5_30(_goodsId, repos, 0);
                    AppNet.gameNet.send(_ms);
                });
        }

        /// <summary>
        /// 5-30一键修理装备
        /// </summary>
        public void FixAllEquip()
        {
            // Sends without confirmation, using fixed arguments id 0, repository 2 and type 1;
            // single repairs use type 0.
            MemoryStream _ms = Module_5.write_5_30(0, 2, 1);
            AppNet.gameNet.send(_ms);
        }

        /// <summary>
        /// Passes id, repository and type straight through, with no cost prompt or durability
        /// check.
        /// </summary>
        public void FixEquipNew(uint id, byte repos, byte type)
        {
            MemoryStream _ms = Module_5.write_5_30(id, repos, type);
            AppNet.gameNet.send(_ms);

        }

        /// <summary>
        /// 选择主宰宝箱
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_5_25(INetData receiveData)
        {
            // WaitingView is closed before the code check, so it also closes on failure. Only a
            // success closes SelectGiftView; on an error it stays open for another choice.
            GoodsOpenAsOneWishGiftMsg_5_25 netMsg = new GoodsOpenAsOneWishGiftMsg_5_25();
            netMsg.read(receiveData.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (netMsg.code != ErrorCode.SUCCESS)
            {
                ErrorCodeManager.ShowError(netMsg.code);
                return;
            }
            else
            {
                Singleton<SelectGiftView>.Instance.CloseView();
            }

        }



        /// <summary>
        /// 奖励提示
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_5_21(INetData receiveData)
        {
            // Routes by reward type. TREASURE turns each reward into a PGoods for GetItemView and
            // opens that view once after all of them are added; the ushort cast keeps only the low
            // 16 bits of each count.
            GoodsRewardPopUpMsg_5_21 netMsg = new GoodsRewardPopUpMsg_5_21();
            netMsg.read(receiveData.GetMemoryStream());
            if (netMsg.type == (byte)GoodsRewardType.TREASURE)
            {
                for (int i = 0; i < netMsg.reward.Count; i++)
                {
                    PGoods _pGood = new PGoods();
                    _pGood.goodsId = netMsg.reward[i].id; 
                    _pGood.count = (ushort) netMsg.reward[i].count;
                    _pGood.bind = netMsg.reward[i].bind;
                    Singleton<GetItemView>.Instance.SetPGoods(_pGood);
                }
                Singleton<GetItemView>.Instance.OpenView();
            }
            else
            {
                // Set on every non-treasure reward, true only for OLD_LOVERS_QUEST, so a value
                // from an earlier popup does not carry over.
                if (netMsg.type == (byte)GoodsRewardType.OLD_LOVERS_QUEST)
                    CommonNewItemsAlertView.islovetask = true;
                else
                    CommonNewItemsAlertView.islovetask = false;
                // TEAM shows one floating message per reward with the name and "X1", whatever the
                // real count; every id must exist as an item record.
                if (netMsg.type == (byte)GoodsRewardType.TEAM)
                {
                    for (int i = 0; i < netMsg.reward.Count; i++)
                    {
                        MessageManager.Show(BaseDataMgr.instance.GetDataById<SysItemVo>(netMsg.reward[i].id).name + "X1", MessageManager.ShowType.NORMAL);
                    }
                }
                else
                {
                    // CITY_WAR shows a single text and returns before the alert view is used.
                    // Entries are joined with commas: two known items A with count 3 and B with
                    // count 5 give "A×3,B×5". Ids with no item record add no name. Id 900000 has
                    // its count passed through RoleMode.GetWorldExpAdd first.
                    if (netMsg.type == (byte)GoodsRewardType.CITY_WAR)
                    {
                        string content = string.Empty;
                        foreach (PGoodsSimple item in netMsg.reward)
                        {
                            SysItemVo _sysItem = BaseDataMgr.instance.GetDataById<SysItemVo>(item.id);
                            if (content != string.Empty)
                                content += ",";
                            if (_sysItem != null)
                            {
                                uint item_num = item.count;
                                if (item.id == 900000)
                                {
                                    item_num = Singleton<RoleMode>.Instance.GetWorldExpAdd(item_num);
                                }
                                content += _sysItem.name + "×" + item_num;
                            }
                        }
                        MessageManager.Show(LanguageManager.GetWord("GoodsControl_1200") + content);
                        return;
                    }
                    // GUILD_TASK sets a title holding the guild task score and turns off the
                    // effect before any goods are added, so the alert opens already set up.
                    if (netMsg.type == (byte)GoodsRewardType.GUILD_TASK)
                    {
                        CommonNewItemsAlertView _commonNewItemsAlertView = Singleton<CommonNewItemsAlertView>.Instance;
                        _commonNewItemsAlertView.setTitle(string.Format(LanguageManager.GetWord("GoodsControl_900"), GuildMode.Instance.MTaskScore));
                        _commonNewItemsAlertView.ShowEffect(false);
                    }
                    // Every remaining type, GUILD_TASK and LEVEL included, adds each reward to the
                    // alert and finishes with one addComplete.
                    for (int i = 0; i < netMsg.reward.Count; i++)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(
                            netMsg.reward[i].id, netMsg.reward[i].count, netMsg.reward[i].bind);
                    }
                    // For LEVEL the callback is set before addComplete, so it is in place when the
                    // alert closes. It checks nextipGiftVo only when it runs, not when it is set.
                    if (netMsg.type == (byte)GoodsRewardType.LEVEL)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.CallBack = () =>
                        {
                            if (Singleton<MallMode>.Instance.nextipGiftVo != null)
                            {
                                Singleton<VIPView>.Instance.OpenView(VipShowType.IP_SHOW);
                            }
                        };
                    }
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete();
                }
            }
        }

        /// <summary>
        /// 请求背包物品信息
        /// </summary>
        public void RequestGoodsInfo(byte repos)
        {
            // Requests the contents of one repository; the reply arrives in Fun_5_1.
            MemoryStream _ms = Module_5.write_5_1(repos);
            AppNet.gameNet.send(_ms);
        }

        /// <summary>
        /// 请求合并物品
        /// </summary>
        /// <param name="goodsId">物品ID</param>
        /// <param name="num">合并个数</param>
        public void combineGoods(uint goodsId, uint num, bool isBind)
        {
            // num is cast to ushort when written, so only its low 16 bits are sent.
            MemoryStream _ms = Module_5.write_5_8(goodsId, (ushort)num, isBind);
            AppNet.gameNet.send(_ms);
        }

        /// <summary>
        /// Applies the local effect of an item use recorded by CopyUseGoods. While the map needs
        /// syncing, every pending entry is dropped without any effect. Otherwise, for type 100136,
        /// the third number in the item's value string is read as ten-thousandths of max HP.
        /// Example: Hp 20000 and value 1500 give 3000; a CurHp of 18500 is then clamped to 20000.
        /// The entry is removed for every type, so each record is applied at most once.
        /// </summary>
        public void UseEatGoods(uint id)
        {
            if (MapParser.Instance.NeedSyn)
            {
                m_UseGoodsList.Clear();
            }
            else
            {
                if (m_UseGoodsList.ContainsKey(id))
                {
                    if (m_UseGoodsList[id] == 100136)
                    {
                        int[] _buffData = StringUtils.GetStringToInt(BaseDataMgr.instance.getGoodsVo(m_UseGoodsList[id]).value);
                        if (MeVo.instance.CurHp >= 0)
                        {
                            float addHp = MeVo.instance.Hp * (_buffData[2] / 10000f);
                            MeVo.instance.CurHp = ((MeVo.instance.CurHp + (uint)addHp) > MeVo.instance.Hp) ? MeVo.instance.Hp : (MeVo.instance.CurHp + (uint)addHp);
                        }
                    }
                    m_UseGoodsList.Remove(id);
                }
            }
        }
        /// <summary>
        /// Records a pending use only while the map does not need syncing, and replaces any earlier
        /// record for the same instance. The debug log reads the goods record, so goodid must exist
        /// in the data.
        /// </summary>
        public void CopyUseGoods(uint id, uint goodid)
        {
            Debug.Log(BaseDataMgr.instance.getGoodsVo(goodid).value);
            if (!MapParser.Instance.NeedSyn)
                m_UseGoodsList[id] = goodid;
        }
       /// <summary>
       /// The name defaults to empty and is written with the id into 5-3; the reply arrives in
       /// Fun_5_3.
       /// </summary>
       public void UseGoods(uint id, string name = "")
        {
            MemoryStream _ms = Module_5.write_5_3(id, name);
            AppNet.gameNet.send(_ms);
        }

        /// <summary>
        /// Batch use of count units of one instance; the reply arrives in Fun_5_4.
        /// </summary>
        public void UseGoodsMany(uint id, ushort count)
        {
            MemoryStream _ms = Module_5.write_5_4(id, count);
            AppNet.gameNet.send(_ms);
        }

        /// <summary>
        /// 打开选择礼包
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="id"></param>
        public void SelectGiftOpen(uint goodsId, uint id)
        {
            // The writer takes the instance id first and the chosen gift's goods id second, the
            // reverse of this method's parameters.
            MemoryStream _ms = Module_5.write_5_25(id, goodsId);
            AppNet.gameNet.send(_ms);
        }

        /// <summary>
        /// 请求选择礼包内容
        /// </summary>
        /// <param name="goodsId"></param>
        public void RequestGiftContent(uint goodsId)
        {
            // Asks for what a selectable gift contains; Fun_5_26 opens the choice view with the
            // answer.
            MemoryStream _ms = Module_5.write_5_26(goodsId);
            AppNet.gameNet.send(_ms);
        }

        /// <summary>
        /// 返回礼包内容
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_5_26(INetData receiveData)
        {
            // Closes WaitingView before the code check, so it closes on failure too.
            // SelectGiftView opens only on success.
            GoodsShowWishGiftGoodsMsg_5_26 netMsg = new GoodsShowWishGiftGoodsMsg_5_26();
            netMsg.read(receiveData.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (netMsg.code != ErrorCode.SUCCESS)
            {
                ErrorCodeManager.ShowError(netMsg.code);
                return;
            }
            else
            {
                Singleton<SelectGiftView>.Instance.OpenView(netMsg.list);
            }
        }

        /// <summary>
        /// 物品信息
        /// </summary>
        /// <param name="data"></param>
        private void Fun_5_1(INetData data)
        {

            // Applies a repository update. The same message can pass through several of the
            // branches below, so their order decides which modules hear about it first.
            GoodsInfoMsg_5_1 _netMsg = new GoodsInfoMsg_5_1();
            _netMsg.read(data.GetMemoryStream());
            // Only the first bag listing that has items fills HasGoodsInfo; see Changenum.
            if (_netMsg.repos == GoodsConst.REPOS_BAG && Changenum == 1)
            {

                for (int i = 0; i < _netMsg.goodsInfo.Count; i++)
                {
                    HasGoodsInfo.Add(_netMsg.goodsInfo[i].id);
                }
                if (HasGoodsInfo.Count != 0)
                {
                    Changenum = 2;
                }

            }

            // For these three repositories only the first entry goes to UpdataChangeElement, so
            // each such message is expected to carry at least one item.
            if (_netMsg.repos == GoodsConst.REPOS_BAGEQUIP || _netMsg.repos == GoodsConst.REPOS_DragonSpirit || _netMsg.repos == GoodsConst.REPOS_EQUIP)
            {

                Singleton<GoodsMode>.Instance.UpdataChangeElement(_netMsg.goodsInfo[0]);
            }
            // The equip repository also refreshes the role's equip list, on top of the change
            // element call above.
            if (_netMsg.repos == GoodsConst.REPOS_EQUIP)
            {
                Singleton<RoleMode>.Instance.UpdateEquipList(_netMsg.goodsInfo);
            }
            // For bag-type repositories GoodsMode is updated first. Then, if the detail view is
            // open, any updated entry with the same instance id as the shown item replaces it in
            // both views. A count of 0 closes the detail view; otherwise the use count resets to 1
            // and the detail view redraws.
            if (_netMsg.repos == GoodsConst.REPOS_BAG || _netMsg.repos == GoodsConst.REPOS_DEBRIS || _netMsg.repos == GoodsConst.REPOS_BAGEQUIP || _netMsg.repos == GoodsConst.REPOS_BAGGEM)
            {
                List<PGoods> list = _netMsg.goodsInfo;
                Singleton<GoodsMode>.Instance.UpdateGoodsInfo(list);
                if (Singleton<GoodsDetailView>.Instance.IsOpened)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        // Checked on every pass, because closing the view can leave cureentGoods
                        // null partway through the list.
                        if(Singleton<GoodsDetailView>.Instance.cureentGoods == null)
                        {
                            break;
                        }
                        if (list[i].id == Singleton<GoodsDetailView>.Instance.cureentGoods.id)
                        {
                            if (Singleton<GoodsView>.Instance.IsOpened)
                            {
                                Singleton<GoodsView>.Instance.currentGoods = list[i];
                            }
                            Singleton<GoodsDetailView>.Instance.cureentGoods = list[i];
                            if (list[i].count == 0)
                            {
                                Singleton<GoodsDetailView>.Instance.CloseView();
                            }
                            else
                            {
                                Singleton<GoodsDetailView>.Instance.currentUseCount = 1;
                                Singleton<GoodsDetailView>.Instance.showGoodsDetail(Singleton<GoodsDetailView>.Instance.cureentGoods);
                            }
                        }
                    }
                }
                // Bag equipment also makes dragon spirit re-check its tips and rebuilds
                // GoodsMode's equipment data.
                if (_netMsg.repos == GoodsConst.REPOS_BAGEQUIP)
                {
                    Singleton<DragonSpiritMode>.Instance.NeedReCheckTips = true;
                    Singleton<GoodsMode>.Instance.UpdateEquip();
                }
            }
            else if (_netMsg.repos == GoodsConst.REPOS_PETEQUIP)
            {
                Singleton<TrumpEquipMode>.Instance.UpdateGoodsInfo(_netMsg.goodsInfo);
            }
            else if (_netMsg.repos == GoodsConst.REPOS_Dancer)
            {
                Singleton<DancerMode>.Instance.UpdateEquipInfo(_netMsg.goodsInfo);
            }
            else if (_netMsg.repos == GoodsConst.REPOS_Wing)
            {
                Singleton<Assets.Scripts.com.game.module.Alchemy.Wing.WingNewMode>.Instance.UpdataWingEquip(_netMsg.goodsInfo);
            }
            else if (_netMsg.repos == GoodsConst.REPOS_Mount)
            {
                Singleton<MountAdvanceMode>.Instance.UpdataWingEquip(_netMsg.goodsInfo);
            }
            else if (_netMsg.repos == GoodsConst.REPOS_GuardSprite)
            {
                Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.UpdataWingEquip(_netMsg.goodsInfo);
            }
            else if (_netMsg.repos == GoodsConst.REPOS_ShenBing)
            {
                Singleton<ShenBingMode>.Instance.UpdataWingEquip(_netMsg.goodsInfo);
            }
            else if (_netMsg.repos == GoodsConst.REPOS_SPELLBOOK)
            {
                Singleton<com.game.module.Spellbook.SpellbookMode>.Instance.UpdateEquipInfo(_netMsg.goodsInfo);
            }
            else if (_netMsg.repos == GoodsConst.REPOS_DragonSpirit)
            {
                Singleton<DragonSpiritMode>.Instance.UpdataDragonSpiritEquip(_netMsg.goodsInfo);
            }
            else if (_netMsg.repos == GoodsConst.REPOS_SOUL)
            {
                Singleton<com.game.module.SoulStar.SoulStarMode>.Instance.updateSoulList(_netMsg.goodsInfo);
            }
            else if (_netMsg.repos == GoodsConst.REPOS_IMPRIT)
            {
                Singleton<com.game.module.FightAwake.ImpressMode>.Instance.UpdateBagListInfo(_netMsg.goodsInfo);
            }
            // Runs after every goods info message, whatever its repository or branch.
            Singleton<Com.Game.Module.Equip.Equip1Control>.Instance.AutoEquipDestory();
            // The first goods-info update is over: later gains show in GetItemView.
            isFirstUpdateGoodsInfo = false;
        }

 
        /// <summary>
        /// 使用物品
        /// </summary>
        /// <param name="data"></param>
        private void Fun_5_3(INetData data)
        {
            // WaitingView closes first, whatever the outcome. When GoodsView has a selected item,
            // goods ids listed in DiggerModle.list_DiggerId get neither the success message nor
            // the reward alert; isNeedTips being true means no tips.
            GoodsUseMsg_5_3 netMsg = new GoodsUseMsg_5_3();
            netMsg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (netMsg.code == ErrorCode.SUCCESS)
            {
                if (Singleton<GoodsView>.Instance.currentGoods != null)
                {
                     bool isNeedTips = DiggerModle.list_DiggerId.Contains(Singleton<GoodsView>.Instance.currentGoods.goodsId);//挖宝使用时 不提示使用成功，选择奖励时才提示该消息
                    if (!isNeedTips)
                    {
                        MessageManager.Show(LanguageManager.GetWord("Goods.UseSuccess"), MessageManager.ShowType.NORMAL);
                        showNewItemGet(netMsg.rewardGoods);
                    }
                    
                }
                else
                {

                    // With no GoodsView selection the item name comes from GoodsMode if the
                    // instance is still there. UseEatGoods then applies any pending local effect,
                    // which happens only on this path.
                    PGoods pgood = Singleton<GoodsMode>.Instance.GetPGoodsById(netMsg.id);
                    if (pgood != null)
                    {
                        MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsControl_1300"), BaseDataMgr.instance.getGoodsVo(pgood.goodsId).name), MessageManager.ShowType.NORMAL);
                    }
                    GoodsControl.Instance.UseEatGoods(netMsg.id);
                    showNewItemGet(netMsg.rewardGoods);
                }

            }
            else
            {
                ErrorCodeManager.ShowError(netMsg.code);
            }
        }

        /// <summary>
        /// 批量使用物品
        /// </summary>
        /// <param name="data"></param>
        private void Fun_5_4(INetData data)
        {
            // WaitingView closes first. The reward count test always passes, so the outcome
            // depends on the code alone. With a GoodsView selection, feedback shows only when the
            // reply's id matches the selected instance; a different id shows nothing.
            GoodsBatchUseMsg_5_4 netMsg = new GoodsBatchUseMsg_5_4();
            netMsg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (netMsg.rewardGoods.Count >= 0 && netMsg.code == ErrorCode.SUCCESS)
            {
                if (Singleton<GoodsView>.Instance.currentGoods != null)
                {
                    if (netMsg.id == Singleton<GoodsView>.Instance.currentGoods.id)
                    {
                        MessageManager.Show(LanguageManager.GetWord("Goods.UseSuccess"), MessageManager.ShowType.NORMAL);
                        showNewItemGet(netMsg.rewardGoods);
                    }

                }
                else
                {
                    // Without a selection the name message needs the instance to still be in
                    // GoodsMode, but the rewards are shown either way. This path does not call
                    // UseEatGoods.
                    PGoods pgood = Singleton<GoodsMode>.Instance.GetPGoodsById(netMsg.id);
                    if (pgood != null)
                    {
                        MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsControl_1300"), BaseDataMgr.instance.getGoodsVo(pgood.goodsId).name), MessageManager.ShowType.NORMAL);

                    }
                    showNewItemGet(netMsg.rewardGoods);
                }

            }
            else
            {
                if (netMsg.code != ErrorCode.SUCCESS)
                {
                    ErrorCodeManager.ShowError(netMsg.code);
                }
            }
        }

        /// <summary>
        /// 使用显示
        /// </summary>
        /// <param name="rewardGoods"></param>
        private void showNewItemGet(List<PGoodsSimple> rewardGoods)
        {
            // Skips ids with neither an item nor an equip record. addComplete still runs after a
            // non-empty list even if every entry was skipped.
            if (rewardGoods.Count <= 0) return;
            for (int i = 0; i < rewardGoods.Count; i++)
            {
                if (BaseDataMgr.instance.GetDataById<SysItemVo>(rewardGoods[i].id) != null ||
                    BaseDataMgr.instance.GetDataById<SysEquipVo>(rewardGoods[i].id) != null)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(
                        rewardGoods[i].id, rewardGoods[i].count, rewardGoods[i].bind);
                }
            }
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
        }

        /// <summary>
        /// 出售物品
        /// </summary>
        /// <param name="data"></param>
        private void Fun_5_5(INetData data)
        {
            // On success the sell view refreshes its count and a fixed text is shown; WaitingView
            // closes before either outcome.
            GoodsSaleMsg_5_5 netMsg = new GoodsSaleMsg_5_5();
            netMsg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (netMsg.code == ErrorCode.SUCCESS)
            {
                Singleton<GoodsSellView>.Instance.updateSellCount();
                MessageManager.Show(LanguageManager.GetWord("GoodsControl_200"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                ErrorCodeManager.ShowError(netMsg.code);
            }
        }

        /// <summary>
        /// 物品合成返回
        /// </summary>
        /// <param name="data"></param>
        private void Fun_5_8(INetData data)
        {
            // Success fires GoodsMode's combine update and notifies RuneMode. Waiting and detail
            // views close whatever the outcome.
            GoodsCombineMsg_5_8 netMsg = new GoodsCombineMsg_5_8();
            netMsg.read(data.GetMemoryStream());
            if (netMsg.code != ErrorCode.SUCCESS)
            {
                ErrorCodeManager.ShowError(netMsg.code);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GoodsControl_400"), MessageManager.ShowType.NORMAL);
                Singleton<GoodsMode>.Instance.DataUpdate(Singleton<GoodsMode>.Instance.UPDATA_COMBINE);
                Singleton<RuneMode>.Instance.runeUpSuccse();
            }
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<GoodsDetailView>.Instance.CloseView();
        }

        /// <summary>
        /// 物品删除通知
        /// </summary>
        /// <param name="data"></param>
        private void Fun_5_2(INetData data)
        {
            // The chain below is the first step and touches at most one module repository. The
            // later store check runs separately, so every repository except the store is also
            // removed from GoodsMode.
            GoodsDeleteMsg_5_2 netMsg = new GoodsDeleteMsg_5_2();
            netMsg.read(data.GetMemoryStream());


            if (netMsg.repos == GoodsConst.REPOS_BAGEQUIP)
            {
                Singleton<GoodsMode>.Instance.UpdateEquip();
                Singleton<DragonSpiritMode>.Instance.NeedReCheckTips = true;
            }
            else if (netMsg.repos == GoodsConst.REPOS_DragonSpirit)
                Singleton<DragonSpiritMode>.Instance.RemoveEquipInfo(netMsg.id);
            else if (netMsg.repos == GoodsConst.REPOS_PETEQUIP)
                Singleton<TrumpEquipMode>.Instance.RemoveEquipInfo(netMsg.id);
            else if (netMsg.repos == GoodsConst.REPOS_Dancer)
                Singleton<DancerMode>.Instance.RemoveEquipInfo(netMsg.id);
            else if (netMsg.repos == GoodsConst.REPOS_Wing)
                Singleton<Assets.Scripts.com.game.module.Alchemy.Wing.WingNewMode>.Instance.RemoveEquipInfo(netMsg.id);
            else if (netMsg.repos == GoodsConst.REPOS_Mount)
                Singleton<MountAdvanceMode>.Instance.RemoveEquipInfo(netMsg.id);
            else if (netMsg.repos == GoodsConst.REPOS_GuardSprite)
                Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.RemoveEquipInfo(netMsg.id);
            else if (netMsg.repos == GoodsConst.REPOS_ShenBing)
                Singleton<ShenBingMode>.Instance.RemoveEquipInfo(netMsg.id);
            else if (netMsg.repos == GoodsConst.REPOS_SPELLBOOK)
                Singleton<com.game.module.Spellbook.SpellbookMode>.Instance.RemoveEquipInfo(netMsg.id);
            else if (netMsg.repos == GoodsConst.REPOS_SOUL)
                Singleton<com.game.module.SoulStar.SoulStarMode>.Instance.deleteItems(netMsg.id);
            else if (netMsg.repos == GoodsConst.REPOS_IMPRIT)
                Singleton<com.game.module.FightAwake.ImpressMode>.Instance.DeletBagList(netMsg.id);
            if (netMsg.repos == GoodsConst.REPOS_STORE)
            {
                Singleton<com.game.module.Warehouse.WarehouseMode>.Instance.DeleteGoods(netMsg.id);
            }
            else
            {
                // Every non-store deletion refreshes the equip reminder. The detail view closes
                // when its shown instance is in the deleted id list, and cureentGoods must not be
                // null while the view is open.
                Singleton<GoodsMode>.Instance.DeleteGoods(netMsg.id, netMsg.repos);
                Singleton<GoodsMode>.Instance.UpdateEquipReMind();
                if (Singleton<GoodsDetailView>.Instance.IsOpened && netMsg.id.IndexOf(Singleton<GoodsDetailView>.Instance.cureentGoods.id) != -1)
                {
                    Singleton<GoodsDetailView>.Instance.CloseView();
                }

            }
        }

        /// <summary>
        /// num defaults to 1; Fun_5_12 hands the successful reply to GoodsMode.
        /// </summary>
        public void RequestQuicklyBuy(uint goodsId, ushort num = 1)
        {
            MemoryStream _ms = Module_5.write_5_12(goodsId, num);
            AppNet.gameNet.send(_ms);
        }

        private void Fun_5_12(INetData data)
        {
            GoodsBuyQuicklyMsg_5_12 _netMsg = new GoodsBuyQuicklyMsg_5_12();
            _netMsg.read(data.GetMemoryStream());
            if (_netMsg.code != ErrorCode.SUCCESS)
            {
                ErrorCodeManager.ShowError(_netMsg.code);
                return;
            }
            Singleton<GoodsMode>.Instance.UpdateQuickBuyInfo(_netMsg);
        }

        /// <summary>
        /// 请求解锁背包
        /// </summary>
        /// <param name="pos"></param>
        public void ReqUnLockBag(int pos)
        {
            // Positions at or below CapacityStart are ignored. Price record 4770 gives three
            // numbers: base, step and cap. Slot CapacityStart+1 costs the base, and each later
            // slot costs base + offset × step, capped. Example: CapacityStart 50, capacity 50, pos
            // 53, prices [10,5,18] give slots costing 10, 15 and 18, for 43 in total and len 3.
            if (pos <= GoodsMode.CapacityStart) return;
            uint[] _cost = BaseDataMgr.instance.GetDataById<SysPriceVo>(4770).diam;

            int _needNum = 0;
            uint maxNum = _cost[2];
            int len = pos - Singleton<GoodsMode>.Instance.capacity;
            for (int i = Singleton<GoodsMode>.Instance.capacity + 1; i <= pos; i++)
            {
                if (i == GoodsMode.CapacityStart + 1)
                {
                    _needNum += (int)_cost[0];
                }
                else if ((_cost[0] + (i - GoodsMode.CapacityStart - 1) * _cost[1]) <= maxNum)
                {
                    _needNum += (int)(_cost[0] + (i - GoodsMode.CapacityStart - 1) * _cost[1]);
                }
                else
                {
                    _needNum += (int)maxNum;
                }
            }


            // The cost and slot count appear in green between three language fragments; the total
            // shown is only this client-side estimate.
            string _tips = string.Concat(LanguageManager.GetWord("GoodsControl_500"), ColorConst.GreenText(_needNum.ToString()),
                LanguageManager.GetWord("GoodsControl_600"), ColorConst.GreenText(len.ToString()), LanguageManager.GetWord("GoodsControl_700"));
            ConfirmMgr.Instance.ShowOkCancelAlert(_tips, "OK_CANCEL", delegate
            {
                // Only the slot count is sent, after confirmation; the server reply in Fun_5_16
                // sets the new capacity.
                MemoryStream _ms = Module_5.write_5_16(1, (byte)len);
                AppNet.gameNet.send(_ms);
            });
        }

        /// <summary>
        /// 开背包
        /// </summary>
        /// <param name="num"></param>
        public void OpenBagItem(byte num)
        {
            // Sends the same open-position request as ReqUnLockBag, with no cost prompt.
            MemoryStream _ms = Module_5.write_5_16(1, num);
            AppNet.gameNet.send(_ms);
        }

        /// <summary>
        /// 开启背包位置
        /// </summary>
        /// <param name="data"></param>
        private void Fun_5_16(INetData data)
        {
            // For the bag, the reply's count replaces capacity outright, bagCD is stored, and
            // UPDATE_BAG_COUNT is fired. For the store, the warehouse count is updated; other
            // repositories are ignored.
            GoodsOpenPosMsg_5_16 _netMsg = new GoodsOpenPosMsg_5_16();
            _netMsg.read(data.GetMemoryStream());
            if (_netMsg.code != ErrorCode.SUCCESS)
            {
                ErrorCodeManager.ShowError(_netMsg.code);
                return;
            }
            if (_netMsg.repos == GoodsConst.REPOS_BAG)
            {
                bagCD = _netMsg.bagCd;
                Singleton<GoodsMode>.Instance.capacity = _netMsg.count;
                Singleton<GoodsMode>.Instance.DataUpdate(Singleton<GoodsMode>.Instance.UPDATE_BAG_COUNT);
            }
            else if (_netMsg.repos == GoodsConst.REPOS_STORE)
            {
                Singleton<com.game.module.Warehouse.WarehouseMode>.Instance.UpdateWarehoseCount(_netMsg.count);
            }
        }

        /// <summary>
        /// 背包整理
        /// </summary>
        /// <param name="repos"></param>
        public void ReqSort(int repos = 0)
        {
            // Blocks GetItemView while sorting; the block is lifted only when the 5-17 reply
            // arrives.
            GetItemView.CanNotOpen = true;
            MemoryStream _ms = Module_5.write_5_17((byte)repos);
            AppNet.gameNet.send(_ms);
        }

        /// <summary>
        /// 物品整理返回
        /// </summary>
        /// <param name="data"></param>
        private void Fun_5_17(INetData data)
        {
            // Cleared before parsing, so a failed sort also lets GetItemView open again.
            GetItemView.CanNotOpen = false;
            GoodsTidyMsg_5_17 netMsg = new GoodsTidyMsg_5_17();
            netMsg.read(data.GetMemoryStream());
            if (netMsg.code != ErrorCode.SUCCESS)
            {
                ErrorCodeManager.ShowError(netMsg.code);
                return;
            }
        }

        /// <summary>
        /// 获得宝物弹窗
        /// </summary>
        /// <param name="data"></param>
        private void Fun_5_28(INetData data)
        {

            // Ignored entirely while LuckDrawView is open. Trump also needs the lucky roulette
            // view to be closed. Each other type opens one CommonGetTreasureView display for the
            // id, and types not listed show nothing.
            GoodsTreasurePopUpMsg_5_28 netMsg = new GoodsTreasurePopUpMsg_5_28();
            netMsg.read(data.GetMemoryStream());

            if (Singleton<LuckDrawView>.Instance.IsOpened)
            {
                return;
            }

            if (netMsg.type == (byte)RewardTreasureType.TYPE_TRUMP)
            {
                if(!Singleton<LuckDrawView>.Instance.IsOpened && !Singleton<com.game.module.TurnPlate.GiftLuckyRouletteView>.Instance.IsOpened)
                {
                Singleton<CommonGetTreasureView>.Instance.OpenGetTrump(netMsg.id);
                }
            }
            else if (netMsg.type == (byte)RewardTreasureType.TYPE_MOUNT)
            {
                Singleton<CommonGetTreasureView>.Instance.ShowMount(netMsg.id);
            }
            else if (netMsg.type == (byte)RewardTreasureType.TYPE_WING)
            {
                Singleton<CommonGetTreasureView>.Instance.ShowWing(netMsg.id);
            }
            else if (netMsg.type == (byte)RewardTreasureType.TYPE_GUARDSPRITE)
            {
                Singleton<CommonGetTreasureView>.Instance.ShowGuardSprite(netMsg.id);
            }
            else if (netMsg.type == (byte)RewardTreasureType.TYPE_FASHION)
            {
                Singleton<CommonGetTreasureView>.Instance.ShowFashion(netMsg.id);
            }
            else if (netMsg.type == (byte)RewardTreasureType.TYPE_SHENBING)
            {
                Singleton<CommonGetTreasureView>.Instance.ShowShenBing(netMsg.id);
            }
            else if (netMsg.type == (byte)RewardTreasureType.TYPE_ELFN)
            {
                Singleton<CommonGetTreasureView>.Instance.ShowElfN(netMsg.id);
            }
            else if (netMsg.type == (byte)RewardTreasureType.TYPE_HOLY)
            {
                Singleton<CommonGetTreasureView>.Instance.ShowHoly(netMsg.id);
            }
            else if (netMsg.type == (byte)RewardTreasureType.TYPE_DANCER)
            {
                Singleton<CommonGetTreasureView>.Instance.ShowDancer(netMsg.id);
            }
            else if (netMsg.type == (byte)RewardTreasureType.TYPE_SPELLBOOK)
            {
                Singleton<CommonGetTreasureView>.Instance.ShowSpellbook(netMsg.id);
            }
            else if (netMsg.type == (byte)RewardTreasureType.TYPE_TREASURE)
            {
                Singleton<CommonGetTreasureView>.Instance.ShowAmulet(netMsg.id);
            }
            else if (netMsg.type == (byte)RewardTreasureType.TYPE_TITLE)
            {
                Singleton<CommonGetTreasureView>.Instance.ShowTitle(netMsg.id);
            }
            else if (netMsg.type == (byte)RewardTreasureType.TYPE_HEADFRAME)
            {
                Singleton<CommonGetTreasureView>.Instance.ShowPhotoFrame(netMsg.id);
            }
            else if (netMsg.type == (byte)RewardTreasureType.TYPE_HEADCHATFRAME)
            {
                Singleton<CommonGetTreasureView>.Instance.ShowChatBubble(netMsg.id);
            }
        }
    }
}
