/*
 * Drives the mount training panel. It reads the mount currently selected in MountSingleListView
 * and shows its portrait, its training-item count and four attribute bars. It sends single or
 * automatic train requests and save requests through MountControl. After open, a change of
 * selection or a MountMode data event, UpdateInfo, UpdateGoods and UpdateAttr refill the widgets.
 * Auto training is a flag polled in Update, which calls autoTrain at most every 0.2 seconds until
 * the talents reach their maximum or the bag runs out of items.
 */
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.vo;
using PCustomDataType;
using com.game.module.test;
using com.game.module.Mount;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.Public.UICommon;


namespace Com.Game.Module.Mount
{

    class MountTrainNewView : BaseView<MountTrainNewView>
    {
        #region 定义
        /// <summary>
        /// Cleared in Init and not read anywhere in this class.
        /// </summary>
        public TrumpVo currentTrumpVo;
        /// <summary>
        /// Refreshed from MountSingleListView on every UpdateInfo, so click handlers always act on
        /// the mount shown at the last refresh.
        /// </summary>
        private MountData m_CurSelectTrump = null; //当前选中的仙宠
        private SysMount m_CurSelectTrumpVo = null;
        /// <summary>
        /// Server-side training state of the selected mount, or null when the player does not own
        /// it; re-fetched by UpdateAttr.
        /// </summary>
        private PMount m_Curpm = null;

        //仙宠显示
        private GameObject m_TrumpHead;
        private UISprite spr_HeadIcon;
        private UISprite spr_effectBg;            //拥有效果描边图标
        private UISprite spr_pzk;                  //品阶框
        private UILabel lab_name;                 //名称

        //训练属性
        List<TrainAttrItem> m_attrs;

        private ItemContainer ic_Item;//训练丹
        private UILabel lab_num;//训练丹数量

        //按钮
        private Button btn_train;//训练
        private Button btn_save;//保存
        private Button btn_Auto;//自动
        private Button btn_Rebirth; //转生
        private bool isAuto = false;
        /// <summary>
        /// Indicator under the rebirth button, shown only when MountMode.IsReborn reports the mount
        /// can be reborn.
        /// </summary>
        private GameObject HHHd_btn_Rebirth;
        /// <summary>
        /// Cached by UpdateGoods; OnTrainClick checks this cached count, while autoTrain and
        /// autoOnClick query the bag directly.
        /// </summary>
        int m_GoodsNum;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Returning false keeps the panel alive after closing, so Init's widget lookups and
        /// handlers are reused on the next open.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
        public override int panelID
        {
            get
            {
                return (int)PanelIdEnum.Mount;
            }
        }


        #endregion
        protected override void Init()
        {
            currentTrumpVo = null;

            m_TrumpHead = FindChild("pet/head");
            spr_HeadIcon = this.FindInChild<UISprite>("pet/head/icon");
            lab_name = this.FindInChild<UILabel>("pet/lab_name");
            spr_effectBg = this.FindInChild<UISprite>("pet/head/effectbg");
            spr_pzk = this.FindInChild<UISprite>("pet/head/pzk");


            // AddMissingComponent reuses an existing ItemContainer on the icon node or adds one,
            // so repeated Init calls do not stack components.
            ic_Item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item/icon")).initContainer();
            lab_num = this.FindInChild<UILabel>("item/lab_num");

            m_attrs = new List<TrainAttrItem>();
            // Exactly four rows are built here; UpdateAttr indexes rows, talents and attrs 0..3
            // without bounds checks, so they must have at least four entries.
            for (int i = 0; i < 4; i++)
            {
                var item = new TrainAttrItem();
                // Assigning gameobj also looks up the row's labels and slider in its setter, so
                // this assignment is what wires the row.
                item.gameobj = FindChild("attrs/attr" + i);
                m_attrs.Add(item);
            }

            this.FindInChild<Button>("btn_property").onClick = (go) =>
            {
                // Owned mounts pass the grade derived from their star level; unowned ones pass 0.
                Singleton<MountPreviewView>.Instance.OpenView(m_CurSelectTrump.sysMount, m_CurSelectTrump.hav ? MountMode.GetGradeFromStar(m_CurSelectTrump.mountId, m_CurSelectTrump.star) : ((byte)0), m_CurSelectTrump.grade);
            };

            btn_train = this.FindInChild<Button>("btn_train");
            btn_save = this.FindInChild<Button>("btn_save");
            btn_Auto = this.FindInChild<Button>("btn_auto");
            btn_Rebirth = this.FindInChild<Button>("btn_Rebirth");
            HHHd_btn_Rebirth = btn_Rebirth.FindChild("hhhd");
            HHHd_btn_Rebirth.SetActive(false);
            btn_train.onClick = OnTrainClick;
            btn_save.onClick = OnSaveClick;
            btn_Auto.onClick = autoOnClick;
            this.FindInChild<Button>("rule").onClick = (go) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };

            btn_Rebirth.onClick = (go) =>
            {
                Singleton<MountRebornView>.Instance.OpenView(m_CurSelectTrump.mountId);
            };
        }

        void UpdateInfo()
        {
            // Must run before UpdateGoods and UpdateAttr, which read m_CurSelectTrump and
            // m_CurSelectTrumpVo without refetching them.
            m_CurSelectTrump = Singleton<MountSingleListView>.Instance.m_CurSelectTrump;
            m_CurSelectTrumpVo = m_CurSelectTrump.sysMount;

            // imageIndex picks both the grade prefix of the name and the entry in head_pic, so the
            // two stay in step.
            lab_name.text = MountMode.GetMountGradeName(m_CurSelectTrump.imageIndex) + m_CurSelectTrump.sysMount.name;
            lab_name.color = GoodsConst.ConvertColor(m_CurSelectTrump.sysMount.qlty);
            spr_HeadIcon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(m_CurSelectTrump.sysMount.head_pic[m_CurSelectTrump.imageIndex]);
            spr_HeadIcon.spriteName = m_CurSelectTrump.sysMount.head_pic[m_CurSelectTrump.imageIndex].ToString();
            spr_pzk.atlas = spr_effectBg.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            spr_pzk.spriteName = UIUtils.getItemFrameNameByColor(m_CurSelectTrump.sysMount.qlty);
            spr_effectBg.spriteName = UIUtils.getItemFrameNameByColor2(m_CurSelectTrump.sysMount.qlty);

            UpdateGoods();
            UpdateAttr();
        }

        void UpdateGoods()
        {
            m_GoodsNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(m_CurSelectTrump.sysMount.soul_id);
            // Shown as owned count over the one item each train consumes, e.g. 3 items gives
            // "3/1".
            lab_num.text = string.Format("{0}/{1}", m_GoodsNum, 1);
            ic_Item.setGoods(m_CurSelectTrump.sysMount.soul_id);
            ic_Item.updateGoodsSprite();

           
        }

        void UpdateAttr()
        {
            m_Curpm = Singleton<MountMode>.Instance.getPMount(m_CurSelectTrump.mountId);

            // The rebirth button shows only for an owned mount whose training MountMode does not
            // report as maxed.
            btn_Rebirth.SetActive(m_Curpm != null && m_Curpm.mountId == m_CurSelectTrump.mountId && m_CurSelectTrumpVo != null && !Singleton<MountMode>.Instance.chaeckTrainIsMax(m_CurSelectTrump.mountId));
            HHHd_btn_Rebirth.SetActive(m_Curpm != null && m_Curpm.mountId == m_CurSelectTrump.mountId && m_CurSelectTrumpVo != null && Singleton<MountMode>.Instance.IsReborn(m_CurSelectTrump.mountId));
            // Owned branch: bars come from the server talents and their limits; otherwise the
            // static attrs table is shown greyed with all training buttons disabled.
            if (m_Curpm != null && m_Curpm.mountId == m_CurSelectTrump.mountId && m_CurSelectTrumpVo != null)
            {
                for (int i = 0; i < 4; i++)
                {
                    uint _maxTalent = getMaxTalent(m_Curpm, i);
                    m_attrs[i].m_attrName.text = VoUtils.GetRoleAttr((int)m_Curpm.talent[i].key);
                    m_attrs[i].m_attrtxt.text = string.Format("{0}/{1}", m_Curpm.talent[i].val, _maxTalent);
                    // Fill ratio is current over limit, e.g. 370/1000 gives 0.37; a limit of 0
                    // would divide by zero.
                    m_attrs[i].m_attr.value = ((float)m_Curpm.talent[i].val / (float)_maxTalent);
                    // talentTmp holds the pending, unsaved train result; 100 means no change, so
                    // 103 shows green "+3" and 95 shows red "-5".
                    if (m_Curpm != null && m_Curpm.talentTmp.Count > i)
                    {
                        if (m_Curpm.talentTmp[i].val >= 100)
                        {
                            m_attrs[i].m_addattr.text = ColorConst.GreenText("+" + ((int)m_Curpm.talentTmp[i].val - 100));
                        }
                        else
                        {
                            m_attrs[i].m_addattr.text = ColorConst.RedText("-" + (100 - ((int)m_Curpm.talentTmp[i].val)));
                        }
                    }
                    else
                    {
                        m_attrs[i].m_addattr.text = string.Empty;
                    }
                }
                spr_HeadIcon.IsGray = false;
                btn_train.isEnabled = true;
                btn_save.isEnabled = true;
                btn_Auto.isEnabled = true;
                spr_pzk.IsGray = false;
                spr_effectBg.spriteName = UIUtils.getItemFrameNameByColor2(m_CurSelectTrump.sysMount.qlty);
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    // Each attrs entry is read as [key, current value, max value].
                    m_attrs[i].m_attrName.text = VoUtils.GetRoleAttr((int)m_CurSelectTrump.attrs[i][0]);
                    m_attrs[i].m_attrtxt.text = string.Format("{0}/{1}", m_CurSelectTrump.attrs[i][1], m_CurSelectTrump.attrs[i][2]);
                    m_attrs[i].m_attr.value = ((float)m_CurSelectTrump.attrs[i][1] / (float)m_CurSelectTrump.attrs[i][2]);
                    m_attrs[i].m_addattr.text = string.Empty;
                }

                spr_HeadIcon.IsGray = true;
                spr_pzk.IsGray = true;
                // Replaces the quality-coloured glow frame with a fixed neutral one for an unowned
                // mount.
                spr_effectBg.spriteName = "frame_item_W1";
                btn_train.isEnabled = false;
                btn_save.isEnabled = false;
                btn_Auto.isEnabled = false;
            }
        }

        /// <summary>
        /// Limit for one talent slot. After rebirth, the row for the rebirth level is used, e.g.
        /// transLvl 2 reads rebirth_limit[1][index]. Otherwise the max column of the attrs entry
        /// with the same key is used; the last match wins, and 1000 is returned when none matches.
        /// </summary>
        uint getMaxTalent(PMount attr, int index)
        {
            if (attr.transLvl > 0)
            {
                return m_CurSelectTrump.sysMount.rebirth_limit[attr.transLvl - 1][index];
            }
            uint val = 1000;
            if (m_CurSelectTrump != null)
            {
                foreach (uint[] items in m_CurSelectTrump.attrs)
                {
                    if (items[0] == attr.talent[index].key)
                    {
                        val = items[2];
                    }
                }
            }
            return val;
        }

        #region 面板显示
        /// <summary>
        /// Fills the panel once the base class has opened it.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            UpdateInfo();
        }
        public override void OpenView()
        {
            // Subscribed before base.OpenView so a selection change during opening is caught;
            // CloseView removes it, so a closed panel stops reacting.
            Singleton<MountSingleListView>.Instance.OnSelectChange += this.OnSelectChange;
            base.OpenView();
        }
        public override void CloseView()
        {
            Singleton<MountSingleListView>.Instance.OnSelectChange -= this.OnSelectChange;
            base.CloseView();
        }
        public void OnSelectChange()
        {
            UpdateInfo();
        }

        /// <summary>
        /// Paired with CancelUpdateHandler; both add and remove the same two MountMode delegates.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<MountMode>.Instance.dataUpdatedWithParam += this.UpdatedDataWithParam;
            Singleton<MountMode>.Instance.dataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MountMode>.Instance.dataUpdatedWithParam -= this.UpdatedDataWithParam;
            Singleton<MountMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<MountMode>.Instance)
            {
                // A train result or a save changes only item count and talents, so the portrait is
                // left alone; UPDATE_MOUNT may change the mount itself and redraws everything.
                if (code == MountMode.UPDATE_TRAIN)
                {
                    UpdateGoods();
                    UpdateAttr();
                }
                else if (code == MountMode.UPDATE_TRAINSAVE)
                {
                    UpdateGoods();
                    UpdateAttr();
                }
                else if (code == MountMode.UPDATE_MOUNT)
                {
                    UpdateInfo();
                }
            }
        }

        /// <summary>
        /// Subscribed so MountMode can call it, but no parameter codes are acted on yet.
        /// </summary>
        public void UpdatedDataWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<MountMode>.Instance)
            {
            }
        }
        #endregion

        #region button
        public void OnTrainClick(GameObject o)
        {
            // Checked before items so a maxed mount shows the max message instead of the item
            // guide.
            if (chaeckTrainIsMax())
            {
                MessageManager.Show(LanguageManager.GetWord("MonutTrainView_200"));
                return;
            }
            if (m_GoodsNum >= 1)
            {
                // When a pending result exists, a new train discards it, so the player must
                // confirm first; the confirm callback sends the same request.
                if (!addNumIsNullorEmpty())
                {
                    Singleton<MountControl>.Instance.request66_5(m_CurSelectTrump.mountId, false); //不是自动训练
                }
                else
                {
                    ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("MonutTrainView_300"), LanguageManager.GetWord("MonutTrainView_400"), () =>
                    {
                        Singleton<MountControl>.Instance.request66_5(m_CurSelectTrump.mountId, false); //不是自动训练
                    }, LanguageManager.GetWord("MonutTrainView_400"), null, LanguageManager.GetWord("MonutTrainView_600"));
                }
            }
            else
            {
                // Without a training item, opens the guide that shows where to obtain it instead
                // of sending a request.
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(m_CurSelectTrump.sysMount.soul_id);
            }
        }

        /// <summary>
        /// Called from Update while isAuto is set. When the talents are maxed or the bag is empty,
        /// it calls autoOnClick(null), which, as isAuto is true here, flips auto training off.
        /// </summary>
        private void autoTrain()
        {
            if (chaeckTrainIsMax())
            {
                MessageManager.Show(LanguageManager.GetWord("MonutTrainView_200"));
                autoOnClick(null);
                return;
            }
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(m_CurSelectTrumpVo.soul_id) <= 0)
            {
                autoOnClick(null);
                return;
            }
            Singleton<MountControl>.Instance.request66_5(m_CurSelectTrump.mountId, true); //是自动训练
        }


        /// <summary>
        /// Asks the server to keep the pending talentTmp result; the UPDATE_TRAINSAVE event then
        /// redraws the bars.
        /// </summary>
        public void OnSaveClick(GameObject o)
        {
            Singleton<MountControl>.Instance.request66_6(m_CurSelectTrump.mountId);
        }

        private void autoOnClick(GameObject go)
        {
            // A null go marks an internal stop, which skips the item check; a real click with an
            // empty bag opens the item guide and leaves auto off.
            if (go != null && Singleton<GoodsMode>.Instance.getGoodsCountInBag(m_CurSelectTrumpVo.soul_id) <= 0)
            {
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(m_CurSelectTrump.sysMount.soul_id);
                return;
            }

            isAuto = !isAuto;
            if (isAuto)
            {
                btn_Auto.label.text = LanguageManager.GetWord("MountTrainNewView_100");
            }
            else
            {
                // Switching off also clears the pending-change labels, though the server's
                // talentTmp is not touched.
                btn_Auto.label.text = LanguageManager.GetWord("MountTrainNewView_200");
                for (int i = 0; i < m_attrs.Count; i++)
                {
                    m_attrs[i].m_addattr.text = string.Empty;
                }
            }
        }
        #endregion

        class TrainAttrItem
        {
            public UILabel m_attrName;
            public UILabel m_addattr;
            public UILabel m_attrtxt;
            public UISlider m_attr;
            private GameObject m_gameobj;
            /// <summary>
            /// The getter returns the row root; the setter is the only place the row's child
            /// widgets are looked up.
            /// </summary>
            public GameObject gameobj
            {
                get
                {
                    return m_gameobj;
                }

                set
                {
                    m_gameobj = value;
                    m_attrName = NGUITools.FindInChild<UILabel>(m_gameobj, "lab_name");
                    m_addattr = NGUITools.FindInChild<UILabel>(m_gameobj, "lab_addattr");
                    m_attrtxt = NGUITools.FindInChild<UILabel>(m_gameobj, "sli_attr/txt");
                    m_attr = NGUITools.FindInChild<UISlider>(m_gameobj, "sli_attr");
                }
            }
        }

        /// <summary>
        /// True only when every talent equals its getMaxTalent limit; the loop stops at the first
        /// one below it. An unowned mount or an empty talent list gives false.
        /// </summary>
        bool chaeckTrainIsMax()
        {
            bool _isMax = false;
            var mpm = Singleton<MountMode>.Instance.getPMount(m_CurSelectTrump.mountId);
            if (mpm != null)
            {
                var _plist = mpm.talent;
                for (int i = 0; i < _plist.Count; i++)
                {
                    _isMax = _plist[i].val == getMaxTalent(mpm, i);
                    if(!_isMax)
                    {
                        break;
                    }
                }
            }
            return _isMax;
        }

        /// <summary>
        /// Returns true when the owned mount has a pending train result in talentTmp.
        /// </summary>
        bool addNumIsNullorEmpty()
        {
            var mpm = Singleton<MountMode>.Instance.getPMount(m_CurSelectTrump.mountId);
            return  mpm != null && mpm.talentTmp.Count > 0;
        }

        /// <summary>
        /// True when every listTrain entry is at least 100, meaning no value dropped; an empty list
        /// also gives true.
        /// </summary>
        bool isTrainOrSave()
        {
            var _list = Singleton<MountMode>.Instance.listTrain;
            for (int i = 0; i < _list.Count; i++)
            {
                if (_list[i].val < 100)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs each frame; since nextAutoTime starts at 0, the first automatic train fires on the
        /// first frame after auto is switched on.
        /// </summary>
        public override void Update()
        {
            if (isAuto)
            {
                if (Time.time > nextAutoTime)
                {
                    autoTrain();
                    // Spaces automatic requests at least 0.2 seconds apart, measured from the
                    // frame that sent the last one.
                    nextAutoTime = Time.time + 0.2f;
                }
            }

        }

        float nextAutoTime = 0;
    }
}
