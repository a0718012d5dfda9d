/*
 * Sends the medicine (药剂) query, single upgrade and one-key upgrade requests, and routes their
 * replies into MedicineMode. NetListener registers the handlers on AppNet.main by command code.
 * Each request is written by Module_39 and sent on AppNet.gameNet. Both upgrade replies close the
 * waiting view and call UpgradeMedicine with a fight point and a list of medicines.
 */
namespace com.game.module.Alchemy.Medicine
{
    using com.game;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.net;
    using com.net.interfaces;
    using Proto;
    using System.Collections.Generic;

    /// <summary>
    /// 药剂控制器
    /// </summary>
    internal class MedicineControl : BaseControl<MedicineControl>
    {
        /// <summary>
        /// 网络消息监听
        /// </summary>
        protected override void NetListener()
        {
            //药剂相关
            AppNet.main.addCMD(0x2701, Fun_39_1);//药剂查询
            AppNet.main.addCMD(0x2702, Fun_39_2);//药剂升级
            AppNet.main.addCMD(0x2703, Fun_39_3);//药剂一键升级
        }
        private int requestNum = 0;

        public void medicineList()
        {
            var ms = Module_39.write_39_1();

            AppNet.gameNet.send(ms);
        }

        public void medicineUpgrade(byte type)
        {
            // type goes unchanged to write_39_2 as the only request field.
            var ms = Module_39.write_39_2(type);

            AppNet.gameNet.send(ms);
        }

        public void medicineOnekeyUpgrade()
        {
            var ms = Module_39.write_39_3();

            AppNet.gameNet.send(ms);
        }

        #region/**药剂查询 */

        //药剂查询 0x2701
        private void Fun_39_1(INetData data)
        {
            MedicineInfoMsg_39_1 sData = new MedicineInfoMsg_39_1();
            sData.read(data.GetMemoryStream());

            // The query reply has no code check and goes straight to MedicineMode.
            Singleton<MedicineMode>.Instance.UpdateMedicineList(sData);
        }

        //药剂升级 0x2702
        private void Fun_39_2(INetData data)
        {
            MedicineUpgradeMsg_39_2 sData = new MedicineUpgradeMsg_39_2();
            sData.read(data.GetMemoryStream());

            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            if (sData.code != 0)    //返回码 0:成功 1:失败
            {
                ErrorCodeManager.ShowError(sData.code);
                return;
            }

            // The single upgraded medicine is wrapped in a one-item list, so both upgrade replies
            // reach MedicineMode through the same UpgradeMedicine call.
            List<PCustomDataType.PMedicine> list = new List<PCustomDataType.PMedicine>();
            list.Add(sData.medicine);

            Singleton<MedicineMode>.Instance.UpgradeMedicine(sData.fightPoint, list);
        }

        //药剂一键升级 0x2703
        private void Fun_39_3(INetData data)
        {
            MedicineOneKeyUpgradeMsg_39_3 sData = new MedicineOneKeyUpgradeMsg_39_3();
            sData.read(data.GetMemoryStream());

            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();        //关闭等待loading界面

            // This reply has no code check and is always applied, even when its list is empty.
            Singleton<MedicineMode>.Instance.UpgradeMedicine(sData.fightPoint, sData.list);
        }

        #endregion
    }
}
