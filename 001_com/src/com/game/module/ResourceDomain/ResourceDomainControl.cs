/*
 * Connects the resource domain feature to the server. NetListener binds command ids 23041 to 23049
 * to the Fun_90_1 to Fun_90_9 handlers, in that order. Each handler reads its message, shows an
 * error for a nonzero code, or passes data to ResourceDomainMode or a view. The Request methods
 * write and send the matching requests. StartWorking and BuyWorker chain a hire and a dispatch:
 * the confirm callback stores resId and type, sends the hire request, and Fun_90_3 sends the
 * dispatch on success.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;
namespace com.game.module.ResourceDomain
{
    class ResourceDomainControl : BaseControl<ResourceDomainControl>
    {
        protected override void NetListener()
        {
            // Command 23041 + n - 1 is routed to Fun_90_n.
            AppNet.main.addCMD(23041, Fun_90_1);
            AppNet.main.addCMD(23042, Fun_90_2);
            AppNet.main.addCMD(23043, Fun_90_3);
            AppNet.main.addCMD(23044, Fun_90_4);
            AppNet.main.addCMD(23045, Fun_90_5);
            AppNet.main.addCMD(23046, Fun_90_6);
            AppNet.main.addCMD(23047, Fun_90_7);
            AppNet.main.addCMD(23048, Fun_90_8);
            AppNet.main.addCMD(23049, Fun_90_9);
        }

        private void Fun_90_1(INetData receiveData)
        {
            var msg = new ResourceDomainInfoMsg_90_1();
            msg.read(receiveData.GetMemoryStream());

            // Info and worker updates have no result code and are passed straight to the mode.
            Singleton<ResourceDomainMode>.Instance.UpdateInfo(msg.list, msg.isUpdate);
        }

        private void Fun_90_2(INetData receiveData)
        {
            var msg = new ResourceDomainWorkerInfoMsg_90_2();
            msg.read(receiveData.GetMemoryStream());

            Singleton<ResourceDomainMode>.Instance.UpdateWorkerInfo(msg);
        }

        /// <summary>
        /// 招募工人
        /// </summary>
        public void Request3()
        {
            MemoryStream stream = Proto.Module_90.write_90_3();
            AppNet.gameNet.send(stream);
        }

        private void Fun_90_3(INetData receiveData)
        {
            var msg = new ResourceDomainHireWorkerMsg_90_3();
            msg.read(receiveData.GetMemoryStream());
            // A failed hire also clears the pending dispatch, so a later hire will not send stale
            // ids.
            if (msg.code != 0)
            {
                resId = type = 0;
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // A resId of 0 means the hire came from BuyWorker with its defaults, so no dispatch
            // follows.
            if (resId != 0)
            {
                Request5(resId, type);

                resId = type = 0;
            }
        }

        /// <summary>
        /// 探索资源
        /// </summary>
        public void Request4(byte resId)
        {
            MemoryStream stream = Proto.Module_90.write_90_4(resId);
            AppNet.gameNet.send(stream);
        }

        private void Fun_90_4(INetData receiveData)
        {
            var msg = new ResourceDomainRefreshStarMsg_90_4();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // On success only a fixed notice is shown.
            MessageManager.Show(global::LanguageManager.GetWord("ResourceDomainControl_100"), MessageManager.ShowType.NORMAL);
        }

        /// <summary>
        /// The pending dispatch is set in BuyWorker's confirm callback and used once by Fun_90_3;
        /// only one pair is kept, so a second confirm before the reply overwrites it.
        /// </summary>
        private byte resId, type;
        public void Request5(byte resId, byte type)
        {
            MemoryStream stream = Proto.Module_90.write_90_5(resId, type);
            AppNet.gameNet.send(stream);
        }

        private void Fun_90_5(INetData receiveData)
        {
            var msg = new ResourceDomainExploitMsg_90_5();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // A successful dispatch closes the tower details view.
            Singleton<ResourceTowerDetailsView>.Instance.CloseView();
        }

        public void Request6(byte resId)
        {
            MemoryStream stream = Proto.Module_90.write_90_6(resId);
            AppNet.gameNet.send(stream);
        }

        private void Fun_90_6(INetData receiveData)
        {
            var msg = new ResourceDomainQuickFinishMsg_90_6();
            msg.read(receiveData.GetMemoryStream());
            // Only failures are acted on here.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        public void Request7(byte resId)
        {
            MemoryStream stream = Proto.Module_90.write_90_7(resId);
            AppNet.gameNet.send(stream);
        }

        private void Fun_90_7(INetData receiveData)
        {
            var msg = new ResourceDomainGetRewardMsg_90_7();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The notice is formatted with the domain's name from the mode and the build
            // experience gained.
            MessageManager.Show(string.Format(global::LanguageManager.GetWord("ResourceDomainControl_200"), 
                Singleton<ResourceDomainMode>.Instance.GetDomainInfo(msg.resId).name, msg.buildExp), MessageManager.ShowType.NORMAL);

            // Goods rewards are queued first, then addComplete(3) shows the alert.
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addPKeyValueList(msg.goodsReward);
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(3);
        }

        private void Fun_90_8(INetData receiveData)
        {
            var msg = new ResourceDomainLvlRewardInfoMsg_90_8();
            msg.read(receiveData.GetMemoryStream());

            // Replaces the mode's record of claimed level rewards with the server list.
            Singleton<ResourceDomainMode>.Instance.UpdateGetedLvReward(msg.list);
        }

        /// <summary>
        /// 领取经验 等级奖励
        /// </summary>
        public void Request9(ushort lvl)
        {
            MemoryStream stream = Proto.Module_90.write_90_9(lvl);
            AppNet.gameNet.send(stream);
        }

        private void Fun_90_9(INetData receiveData)
        {
            var msg = new ResourceDomainGetLvlRewardMsg_90_9();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // Marks the level in msg.lvl as claimed in the mode.
            Singleton<ResourceDomainMode>.Instance.UpdateGetedReward2(msg.lvl);
        }



        public void StartWorking(byte resId, byte type)
        {
            // For example, with 3 of 3 workers busy a hire is needed first; with 2 of 3 the
            // dispatch is sent directly.
            if (Singleton<ResourceDomainMode>.Instance.workerNum >= Singleton<ResourceDomainMode>.Instance.totalWorkerNum)
            {
                BuyWorker(resId, type);
            }
            else
            {
                Request5(resId, type);
            }
        }

        public void BuyWorker(byte resId = 0, byte type = 0)
        {
            // The hire price is the first diamond value of price record 4761 and is inserted into
            // the confirm text.
            uint diamond = BaseDataMgr.instance.GetDataById<SysPriceVo>(4761).diam[0];
            string message = string.Format(global::LanguageManager.GetWord("ResourceDomainControl_300"), diamond);
            ConfirmMgr.Instance.ShowOkCancelAlert(message, "OK_CANCEL", () =>
            {
                // The ids are stored only when called from StartWorking; a plain hire leaves any
                // earlier pending pair unchanged.
                if (resId != 0)
                {
                    this.resId = resId;
                    this.type = type;
                }
                Request3();
            });
        }
    }

    /// <summary>
    /// Plain data record for one resource domain: its index, opening level and name.
    /// </summary>
    class DomainInfo
    {
        public uint index;
        public uint openLv;
        public string name;
    }
}
