/*
 * Sends contract and one-key gem merge requests to the server and handles their replies.
 * NetListener binds the three reply commands to Func_86_1, Func_86_2 and Func_14_31. Contract
 * replies write into ContractMode.Instance.dic, which maps contract type to level to server
 * record. After writing, they set IsNeedUpdateTips, read ShowTips so the red-point state is
 * recomputed at once, and raise UPDATE_CONTRACT_INFO for listeners such as the view. The merge
 * request keeps the waiting view open until its reply arrives.
 */
using com.game.utils;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Waiting;

namespace com.game.module.Contract
{
    using Proto;
    using System.Collections.Generic;
    using PCustomDataType;
    using com.net.interfaces;
    using com.net;

    public class ContractControl : BaseControl<ContractControl>
    {
        //net
        protected override void NetListener()
        {
            AppNet.main.addCMD((uint)CMD86.CMD_ContractInfo, Func_86_1);
			AppNet.main.addCMD((uint)CMD86.CMD_ContractDo, Func_86_2);
            AppNet.main.addCMD((uint)CMD14.CMD_SmeltOneKeyMerge, Func_14_31);
		}

        // 契约信息初始化
        public void ReqContractInfo()
        {
            var writer = Module_86.write_86_1();
			AppNet.gameNet.send(writer);
        }

        /// <summary>
        /// Replaces all contract data with the server list. The dictionary is cleared first so
        /// types or levels absent from the reply do not survive, and a type and level repeated in
        /// the list keeps its last record.
        /// </summary>
        private void Func_86_1(INetData data)
        {
            var msg = new ContractInfoMsg_86_1();
            msg.read(data.GetMemoryStream());
			ContractMode.Instance.dic.Clear();
            foreach(var info in msg.list)
            {
                var type = (ContractType)info.type;
                if (!ContractMode.Instance.dic.ContainsKey(type))
                {
                    ContractMode.Instance.dic[type] = new Dictionary<int, PContract>();
                }
                ContractMode.Instance.dic[type][(int)info.lvl] = info;
            }
            ContractMode.Instance.IsNeedUpdateTips = true;
            // Reading the property runs CheckRedPoint now, because the flag was just set, so
            // redPointDic is refreshed before the view is notified.
            var tips = ContractMode.Instance.ShowTips;
            tips.ToString();
            ContractMode.Instance.DataUpdateWithParam(ContractMode.UPDATE_CONTRACT_INFO);
		}

        //执行
        public void ReqContractDo(bool useGoods, uint type, uint lvl)
        {
            var writer = Module_86.write_86_2(useGoods, (byte)type, (byte)lvl);
            AppNet.gameNet.send(writer);
		}

        /// <summary>
        /// Applies the result of one contract action to the single type and level it names; a
        /// non-zero code shows the error and leaves the stored data untouched.
        /// </summary>
        private void Func_86_2(INetData data)
        {
            var msg = new ContractDoMsg_86_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            var contractType = (ContractType)msg.type;
            Dictionary<int, PContract> lvlDic;
            ContractMode.Instance.dic.TryGetValue(contractType, out lvlDic);
            // A missing or empty level map is replaced by a new one, which is stored back under
            // the type further down.
            if (lvlDic == null || lvlDic.Count == 0)
            {
                lvlDic = new Dictionary<int, PContract>();
			}
            PContract pc;
            lvlDic.TryGetValue((int)msg.lvl, out pc);
            if(pc == null)
            {
                pc = new PCustomDataType.PContract();
                pc.lvl = msg.lvl;
                pc.type = msg.type;
                pc.n = msg.n;
                lvlDic.Add((int)pc.lvl, pc);
            }
            pc.n = msg.n;
			ContractMode.Instance.dic[contractType] = lvlDic;
            ContractMode.Instance.IsNeedUpdateTips = true;
            var tips = ContractMode.Instance.ShowTips;
            tips.ToString();
            ContractMode.Instance.DataUpdateWithParam(ContractMode.UPDATE_CONTRACT_INFO);
		}

        //宝石合成
        public void ReqComposite(List<PCustomDataType.POneKeyGemUpgrade> list)
        {
            WaitingView.Instance.OpenView();
            var writer = Module_14.write_14_31(list);
            AppNet.gameNet.send(writer);
		}

        private void Func_14_31(INetData data)
        {
            // Closed before the code check so the waiting view also goes away when the merge
            // fails.
            WaitingView.Instance.CloseView();
            var msg = new SmeltOneKeyMergeMsg_14_31();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            
        }
	}
}
