/*
 * Shows the contract panel: one tab per contract type in tabDic, each with a summed attribute
 * label, plus a list of configured contract levels for the selected type. Opening the view
 * requests contract info, and the reply's UPDATE_CONTRACT_INFO event refreshes every tab label and
 * the current list. Switching tabs rebuilds the list for the new type only. Update polls
 * ContractMode.redPointDic once per second to show or hide each tab's red-point child.
 */
using com.game.manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game.vo;

namespace com.game.module.Contract
{
    using System.Collections.Generic;
    using PCustomDataType;
    using com.game.data;
    using Assets.Scripts.com.game.consts;
    using com.game.utils;
    using com.game.Public.Message;
    using com.game.module.test;
    using UnityEngine;


    public class ContractView : BaseView<ContractView>
    {
        private UIToggle ckb_atk;//攻击
        private UIToggle ckb_hp;//生命
        private UIToggle ckb_defM;//物抗
        private UIToggle ckb_defP;//术抗
        /// <summary>
        /// The type whose list is shown; it starts as the attack type, so that type must be a key
        /// of tabDic.
        /// </summary>
        private ContractType selectType = ContractType.TYPE_ATK;
        private ItemAsynCreater contLineList;

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return (int)FunctionOpenDef.FUNCTION_ID.FUNCTION_contract;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            ckb_atk = FindInChild<UIToggle>("AttrGrid/ckb_atk");
            ckb_hp = FindInChild<UIToggle>("AttrGrid/ckb_hp");
            ckb_defM = FindInChild<UIToggle>("AttrGrid/ckb_defM");
            ckb_defP = FindInChild<UIToggle>("AttrGrid/ckb_defP");

            // Only the types added here get tab handlers, attribute labels and red points.
            tabDic[ContractType.TYPE_ATK] = ckb_atk;
            tabDic[ContractType.TYPE_DEF_M] = ckb_defM;
            tabDic[ContractType.TYPE_DEF_P] = ckb_defP;
            contLineList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("panel/list"));
            contLineList.itemTemplete = NGUITools.FindChild(contLineList.gameObject, "item");
            // Runs after tabDic is filled, since it iterates the map and selects a tab.
            InitListView();
        }

        protected override void HandleAfterOpenView()
        {
            ContractControl.Instance.ReqContractInfo();
        }

        private Dictionary<ContractType, UIToggle> tabDic = new Dictionary<ContractType, UIToggle>();
        private void InitListView()
        {
            foreach (var type in tabDic.Keys)
            {
                var tab = tabDic[type];
                // The type is stored on the toggle so OnStateChange can read which tab fired.
                tab.parameter = type;
                tab.onStateChange = OnStateChange;
            }
            UpdateContractListByType(selectType);
            // The list is already built for selectType, so any change event this raises finds the
            // type unchanged and does not rebuild.
            tabDic[selectType].value = true;
        }


        public override void RegisterUpdateHandler()
        {
            ContractMode.Instance.dataUpdatedWithParam += Instance_dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            ContractMode.Instance.dataUpdatedWithParam -= Instance_dataUpdatedWithParam;
        }

        void Instance_dataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case ContractMode.UPDATE_CONTRACT_INFO:
                    UpdateInfo();
                    break;

                default:
                    break;
            }
        }

        private void OnStateChange(bool state)
        {
            // Ignores a toggle turning off; switching to the type already shown does nothing.
            if (state)
            {
                var item = UIToggle.current;
                var type = (ContractType)item.parameter;
                if (selectType != type)
                {
                    UpdateContractListByType(type);
                    selectType = type;
                }
            }
        }


        private void UpdateInfo()
        {
            foreach (var type in tabDic.Keys)
            {
                UpdateAttrByType(type);
            }
            UpdateContractListByType(selectType);
		}

        /// <summary>
        /// Rows follow the configured levels for the type, reusing pooled row i, and pc stays null
        /// for a level the server has no record of. The type must be a key of GetContractDic, since
        /// the indexer throws otherwise.
        /// </summary>
        private void UpdateContractListByType(ContractType type)
        {
            Dictionary<int, PContract> lvlDic = null;
            if (ContractMode.Instance.dic.ContainsKey(type))
            {
                lvlDic = ContractMode.Instance.dic[type];
            }
            var infoList = BaseDataMgr.instance.GetContractDic()[type];
            for (int i = 0; i < infoList.Count; i++)
            {
                var info = infoList[i];
                var view = contLineList.GetPoolItem<ContractLineView>(i);
                view.Init();
                PContract pc = null;
                if(lvlDic != null)
                {
                    lvlDic.TryGetValue((int)info.lvl, out pc);
				}
                view.SetInfo(info, pc);
			}
            contLineList.Reposition();
        }

        //目前只有一条属性
        private void UpdateAttrByType(ContractType type)
        {            
            var label = tabDic[type].FindInChild<UILabel>("label");
            string name = string.Empty;
            int val = 0;
            CalcAttrByType(type, out name, out val);
            // Name and value are wrapped in NGUI color tags.
            label.text = string.Format("[9d7354]{0}[-][5b3818]{1}[-]", name + "：", val);
		}

        /// <summary>
        /// The name comes from the first attribute id of the type's level-1 config: three ids have
        /// their own localized words, and any other id goes through PlayerConst. The value sums
        /// att[1] times n over every stored level, so att[1] 10 with n 2 plus att[1] 15 with n 1
        /// gives 35.
        /// </summary>
        private void CalcAttrByType(ContractType type, out string name, out int val)
        {
            var vo = BaseDataMgr.instance.GetContractVO((int)type, 1);
            if(vo.att[0] == 33)
            {
                name = LanguageManager.GetWord("ContractView_100");
            }else if (vo.att[0] == 8)
            {
                name = LanguageManager.GetWord("ContractView_200");
            }
            else if (vo.att[0] == 9)
            {
                name = LanguageManager.GetWord("ContractView_300");
            }
            else
            {
                name = PlayerConst.getPropertyNameById((PropertyConst)(int)vo.att[0], true);
			}
            
            val = 0;
            Dictionary<int, PContract> lvlDic;
            ContractMode.Instance.dic.TryGetValue(type, out lvlDic);
            if(lvlDic != null && lvlDic.Count > 0)
            {
                foreach (var info in lvlDic.Values)
                {
                    var tmp = BaseDataMgr.instance.GetContractVO(info.type, info.lvl); 
                    val += (int)tmp.att[1] * info.n;
                }
            }
		}

        private float lastUpTime = 0;
        public override void Update()
        {
            // Throttles the red-point refresh to about once per second.
            if (Time.time - lastUpTime > 1.0f)
            {
                UpdateRedPoint();
                lastUpTime = Time.time;
            }

        }

        /// <summary>
        /// A type missing from redPointDic reads as 0 and hides its hhhd child; the map only
        /// changes when ContractMode recomputes ShowTips.
        /// </summary>
        private void UpdateRedPoint()
        {
            foreach (var type in tabDic.Keys)
            {
                var tab = tabDic[type];
                uint tmp = 0;
                ContractMode.Instance.redPointDic.TryGetValue(type, out tmp);
                tab.FindChild("hhhd").SetActive(tmp>0);
            }
        }
    }
}
