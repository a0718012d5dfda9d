/*
 * Holds the client's wing state taken from server messages and derives red-dot and bubble hints
 * from it. Each Update method stores its message, or copies part of it into winginfo, and then
 * calls DataUpdate with a numeric code so listeners can tell which part changed. The Check methods
 * compare the current wing level against SysWingGrowVo and SysEquipVo config and against bag
 * counts from GoodsMode. ShowTips combines these checks lazily and recomputes them only after
 * NeedReCheckTips is set. UpdateWinginfoMsg must run before InitConfig, UpdateJinjieMsg,
 * UpdateSkillUpMsg and the four Check...Tips methods, which read or write winginfo without a null
 * check.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;
using UnityEngine;
using com.game.consts;


namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
	class WingNewMode:BaseMode<WingNewMode>
	{
        /// <summary>
        /// Every wing growth config, keyed by id. The Check methods index it by the current wing
        /// level, so its keys are used as levels here.
        /// </summary>
        public Dictionary<uint, object> wingDic = BaseDataMgr.instance.GetDicByType<SysWingGrowVo>();
        public WingInfoMsg_51_1 winginfo;// 坐骑
        public WingAdvanceMsg_51_2 jinjiemsg;
        public WingBlessExpireMsg_51_7 zfvtime;
        public List<uint> WingAdvancedIdList { get; private set; }
        public WingTalentUpMsg_51_3 zizhi;
        public WingGrowUpMsg_51_4 grow;
        public WingSkillUpdateMsg_51_6 skillupdata;
        /// <summary>
        /// Codes passed to DataUpdate so listeners know which update ran: 1 full info, 2 advance, 3
        /// talent, 4 growth, 6 skill upgrade, 12 equipment changes and 100 a pending red-dot
        /// recheck. Codes 5, 7, 8, 9 and 10 are raised by the parameterless update methods.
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
        public const int UpdateWingEquip = 12;
        public readonly int UPDATE_CODE_12 = UpdateWingEquip;
        public readonly int UPDATA_RED_TIPS = 100;

        /// <summary>
        /// Cached red-dot and bubble results, valid until NeedReCheckTips is set again.
        /// </summary>
        private bool _isShowTips;
        private bool _needReCheckTips;
        private bool _isShowQiPao;
        /// <summary>
        /// Equipped wing pieces. Each entry's pos is its slot, and CheckEquipTips scans slots 1 to
        /// 4.
        /// </summary>
        public List<PGoods> WingEquipList = new List<PGoods>();

        /// <summary>
        /// Rebuilds WingAdvancedIdList from scratch on each call. A config's wing value is kept
        /// when the player's level is nonzero and the config's level is at most one above it. For
        /// example, at level 3 every entry of level 4 or lower is kept, and at level 0 the list
        /// stays empty.
        /// </summary>
        public void InitConfig()
        {
            WingAdvancedIdList = new List<uint>();
            foreach (SysWingGrowVo templateData in wingDic.Values)
            {
                
                if (winginfo.lvl != 0 && templateData.level <= winginfo.lvl + 1)
                {
                    WingAdvancedIdList.Add((uint)templateData.wing);
                }
            }
        }
        ///<summary>潜力验证</summary>
        public bool CheckAptitudeTips()
        {
            // True when talent is still below the cap in aptitude_max[1] for the current level and
            // the bag holds at least one of item aptitude_max[0]. The dictionary indexer throws if
            // no config exists for that level.
            var vo = (SysWingGrowVo)Singleton<WingNewMode>.Instance.wingDic[(uint)winginfo.lvl];
            if (vo != null && winginfo.talent < vo.aptitude_max[1])
            {
                var goodId = (uint)vo.aptitude_max[0];
                var num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodId);
                if (num > 0)
                {
                    return true;
                }
            }
            return false;
        }
        ///<summary>成长验证</summary>
        public bool CheckGrowupTips()
        {
            // Same rule as CheckAptitudeTips, applied to grow against grow_max.
            var vo = (SysWingGrowVo)Singleton<WingNewMode>.Instance.wingDic[(uint)winginfo.lvl];
            if (vo != null && winginfo.grow < vo.grow_max[1])
            {
                var goodId = (uint)vo.grow_max[0];
                var num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodId);
                if (num > 0)
                {
                    return true;
                }
            }
            return false;
        }
        ///<summary>装备加成验证</summary>
        public bool CheckEquipTips()
        {
            var listWing = Singleton<WingNewMode>.Instance.WingEquipList;
            
            // Scans slots 1 to 4 and returns true on the first hit. A slot counts when the bag
            // holds a wing piece for it whose required level is at most the wing level, and that
            // piece either fills an empty slot or scores higher by getAtt than the equipped one.
            for (int i = 0; i < 4; i++)
            {
                PGoods wingGoods = null;
                var equips = Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.WingEquip, (byte)(i + 1));
                for (int j = 0; j < listWing.Count; j++)
                {
                    if (i + 1 == listWing[j].pos)
                    {
                        wingGoods = listWing[j];
                        break;
                    }
                }
                if (equips.Count > 0)
                {
                    if (wingGoods != null) // 当前位置有装备
                    {
                        for (int j = 0; j < equips.Count; j++)
                        {
                            if (getAtt(equips[j]) > getAtt(wingGoods)
                                && BaseDataMgr.instance.GetDataById<SysEquipVo>(equips[j].goodsId).lvl <= Singleton<WingNewMode>.Instance.winginfo.lvl)
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < equips.Count; j++)
                        {
                            if (BaseDataMgr.instance.GetDataById<SysEquipVo>(equips[j].goodsId).lvl <= Singleton<WingNewMode>.Instance.winginfo.lvl)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        ///<summary>技能升级验证</summary>
        public bool CheckSkillTips()
        {
            // True as soon as any learned skill's goods_need pair [item id, count] is covered by
            // the bag. For example, [id, 3] with 3 in the bag counts.
            for (int i = 0; i < winginfo.skillList.Count; i++)
            {
                var skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(winginfo.skillList[i].val);
                if (skill != null && skill.goods_need.Length > 0)
                {
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)skill.goods_need[0]) >= skill.goods_need[1])
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Scores a piece by its first nonzero stat in the order hp, def_m, def_p, falling back to
        /// the third value of extra_attr[0]. It then adds 20% per star, so 100 hp at 2 stars gives
        /// 100 + 100*0.2*2 = 140. A piece without config still gets the star step, but from a base
        /// of 0.
        /// </summary>
        private double getAtt(PGoods goods)
        {
            double att = 0;
            SysEquipVo equipData = BaseDataMgr.instance.getEquipVo(goods.goodsId);
            if (equipData != null)
            {
                if (equipData.hp != 0)
                {
                    att = equipData.hp;
                }
                else if (equipData.def_m != 0)
                {
                    att = equipData.def_m;
                }
                else if (equipData.def_p != 0)
                {
                    att = equipData.def_p;
                }
                else
                {
                    att = equipData.extra_attr[0][2];
                }
            }
            if (goods.star >= 1)
            {
                att += att * 0.2 * goods.star;
            }
            return att;
        }
        public void UpdateWinginfoMsg(WingInfoMsg_51_1 msg)
        {
            // The advance-tips view is built from the previous info before it is replaced. It
            // opens only when a previous info exists, the level changed and the new level is above
            // 1.
            if (winginfo != null && winginfo.lvl != msg.lvl && msg.lvl > 1)
            {
                Singleton<AdvancetipsView>.Instance.OpenView(new WingAdvancetipsMode(winginfo));
            }
            winginfo = msg;
            // InitConfig reads winginfo.lvl, so it must run after the assignment.
            InitConfig();
            DataUpdate(UPDATE_CODE_1);
        }

        //计算坐骑成长可得属性值
        public List<PKeyValue[]> GetWingGrowAttrs(uint lv = 0)
        {
            // Each row of the level's att table is a list of [key, value] pairs and becomes one
            // PKeyValue array, giving one array per row.
            var data = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(lv);
            var attrs = new List<PKeyValue[]>();
            for (var i = 0; i < data.att.Length; i++)

            {
                var att = data.att[i];


                var attr = new PKeyValue[att.Length];


                for (var j = 0; j < attr.Length; j++)


                {
                    var a = new PKeyValue();


                    a.key = att[j][0];

                    a.val = att[j][1];


                    attr[j] = a;
                }
                attrs.Add(attr);
            }
                return attrs;
        }
        public void UpdateJinjieMsg(WingAdvanceMsg_51_2 msg)
        {
            // A changed level or star compared with the previous advance message triggers request1
            // on WingControl. The first message never does, since there is nothing to compare it
            // with.
            if (jinjiemsg != null)
            {
                if (jinjiemsg.lvl != msg.lvl || jinjiemsg.star != msg.star)
                {
                    Singleton<WingControl>.Instance.request1();
                }
            }
            jinjiemsg = msg;
            // winginfo must already be set, because these writes dereference it.
            winginfo.bless = msg.bless;
            winginfo.blessCount = msg.bless;
            winginfo.blessExpire = msg.blessExpire;
            DataUpdate(UPDATE_CODE_2);
        }
        public void UpdateZiZhiMsg(WingTalentUpMsg_51_3 zz)
        {
            zizhi = zz;
            DataUpdate(UPDATE_CODE_3);
        }
        public void UpdateGrowUpMsg(WingGrowUpMsg_51_4 g)
        {
            grow = g;
            DataUpdate(UPDATE_CODE_4);
        }
        public void UpdateSkillMsg()
        {
            DataUpdate(UPDATE_CODE_5);
        }
        public void UpdateSkillUpMsg(WingSkillUpdateMsg_51_6 msg)
        {
            skillupdata = msg;
            // Keeps winginfo's skill list in step so that CheckSkillTips sees the upgraded skills.
            winginfo.skillList = msg.skillList;
            DataUpdate(UPDATE_CODE_6);
        }
        public void UpdateZFvMsg()
        {
            DataUpdate(UPDATE_CODE_7);
        }
        public void UpdatelqjlMsg()
        {
            DataUpdate(UPDATE_CODE_8);
        }
        public void UpdateImage()
        {
            DataUpdate(UPDATE_CODE_9);
        }


   /// <summary>
   /// Returns the configs that carry a skill, meaning a nonempty skill array whose second value is
   /// nonzero.
   /// </summary>
   public List<SysWingGrowVo> Skillwing()
   {
       var skillarr = new List<SysWingGrowVo>();
       foreach (var i in wingDic.Values)

       {
           var wing=(SysWingGrowVo) i;
           if (wing.skill.Length > 0&&wing.skill[1]!=0)
           {
               skillarr.Add(wing);
           }
       }
       return skillarr;
   }

        #region 红点相关
        public override bool ShowTips
        {
            get
            {
                // Both cached flags are recomputed together here, so ShowQiPao stays stale until
                // ShowTips is read after a recheck request.
                if (NeedReCheckTips)
                {
                    _isShowQiPao = checkAdvancedQiPqoTips();
                    _isShowTips = checkAdvancedRedTips();
                    NeedReCheckTips = false;
                }
                return _isShowTips;
            }
        }
        public bool NeedReCheckTips
        {
            get
            {
                return _needReCheckTips;
            }
            set
            {
                _needReCheckTips = value;
                // Setting true notifies listeners with code 100 so they read ShowTips again.
                // Setting false, as the ShowTips getter does, raises nothing.
                if (_needReCheckTips)
                {
                    DataUpdate(UPDATA_RED_TIPS);
                }
            }
        }
        public bool ShowQiPao
        {
            get
            {
                return _isShowQiPao;
            }
        }
        /// <summary>
        /// Bubble hint for advancing. It is false with no info, at level 6 or above, or when the
        /// current or next level config is missing. Otherwise it is true when the bag holds at
        /// least goods[1] of item goods[0], so [id, 5] with 5 in the bag is true.
        /// </summary>
        public bool checkAdvancedQiPqoTips()
        {
            var selfinfo = Singleton<WingNewMode>.Instance.winginfo;
            if (selfinfo == null)
            {
                return false;
            }
            if (selfinfo.lvl >= 6)
            {
                return false;
            }
            var curLvData = BaseDataMgr.instance.GetDataById<SysWingGrowVo>((uint)selfinfo.lvl);
            if (curLvData == null)
            {
                return false;
            }
            var nextLvData = BaseDataMgr.instance.GetDataById<SysWingGrowVo>((uint)(selfinfo.lvl + 1));
            if (nextLvData == null)
            {
                return false;//已经满级
            }
            int[] costGoods = curLvData.goods;
            SysItemVo goodsCfg = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)costGoods[0]);

            var goodsHaveNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)goodsCfg.id);

            return costGoods[1] <= goodsHaveNum;
        }

        public bool checkAdvancedRedTips()
        {
            var selfinfo = Singleton<WingNewMode>.Instance.winginfo;
            if (selfinfo == null)
            {
                return false;
            }
            // At level 6 and above only talent, growth and equipment are checked; skills and the
            // advance cost are not.
            if (selfinfo.lvl >= 6)
            {
                return CheckAptitudeTips() || CheckGrowupTips() || CheckEquipTips();
            }
            var curLvData = BaseDataMgr.instance.GetDataById<SysWingGrowVo>((uint)selfinfo.lvl);
            if (curLvData == null)
            {
                return false;
            }
            // Below level 6, any feature hint wins before the advance cost is checked.
            if (CheckAptitudeTips() || CheckGrowupTips() || CheckEquipTips() || CheckSkillTips())
            {
                return true;
            }
            var nextLvData = BaseDataMgr.instance.GetDataById<SysWingGrowVo>((uint)(selfinfo.lvl + 1));
            if (nextLvData == null)
            {
                return false;//已经满级
            }
            int[] costGoods = curLvData.goods;
            SysItemVo goodsCfg = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)costGoods[0]);

            var goodsHaveNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)goodsCfg.id);

            return costGoods[1] <= goodsHaveNum;
        }
        #endregion

        /// <summary>
        /// 更新坐骑装备
        /// </summary>
        public void UpdataWingEquip(List<PGoods> goodsInfo)
        {
            // An empty list takes the incoming list object itself. After that, only the first
            // incoming item is merged: it replaces the entry with the same pos, or is appended
            // when no slot matches.
            if (WingEquipList.Count == 0)
            {
                WingEquipList = goodsInfo;
            }
            else
            {
                bool positionUpdata = true;
                for (int i = 0; i < WingEquipList.Count; i++)
                {
                    if (goodsInfo[0].pos == WingEquipList[i].pos)
                    {
                        WingEquipList[i] = goodsInfo[0];
                        positionUpdata = false;
                    }
                }
                if (positionUpdata)
                {
                    WingEquipList.Add(goodsInfo[0]);
                }
            }
            DataUpdate(UPDATE_CODE_12);
        }

        /// <summary>
        /// Removes the first equipped entry whose id equals goodsId[0]. Listeners are notified with
        /// code 12 even when nothing matched.
        /// </summary>
        public void RemoveEquipInfo(List<uint> goodsId)
        {
            PGoods goods = WingEquipList.Find((PGoods o) =>
            {
                return o.id == goodsId[0];
            });
            if (goods != null)
            {
                WingEquipList.Remove(goods);
            }
            DataUpdate(UPDATE_CODE_12);
        }
        public void UpdataWingEquip2()
        {
            DataUpdate(UPDATE_CODE_10);
        }

    }
}
