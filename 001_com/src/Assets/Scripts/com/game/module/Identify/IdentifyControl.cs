/*
 * Sends identify and appraise requests to the game server and handles the three matching replies
 * registered in NetListener. Each handler closes the waiting view, decodes its message from the
 * packet stream and, when the reply code is 0, hands the result to IdentifyMode; any other code is
 * shown through ErrorCodeManager. An identify reply takes one of two paths, chosen by the view
 * type IdentifyView currently has. The request methods come in pairs, where the PGoods overloads
 * derive the repository byte and id from the goods object.
 */
using com.game;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.net;
using com.net.debug;
using com.net.interfaces;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;
using Com.Game.Module.Waiting;
using Com.Game.Utils;
using com.game.module.effect;

namespace Assets.Scripts.com.game.module.Identify
{
    class IdentifyControl : BaseControl<IdentifyControl>
    {

        protected override void NetListener()
        {
            // Each command id is bound to the handler that decodes its reply, so these three
            // handlers are where all server results for this class arrive.
            AppNet.main.addCMD((ushort)EmSmeltAppraiseCmd.id_Appraie, OnIdentify);
            AppNet.main.addCMD((ushort)EmSmeltAppraiseCmd.APPRAISE_INFO, OnAppraiseInfo);
            AppNet.main.addCMD((ushort)EmSmeltAppraiseCmd.APPRAISE_SAVE, OnAppraiseSave);
        }

        void OnIdentify(INetData data)
        {
            // The waiting view is closed before decoding, so it closes on success and on error
            // codes alike.
            Singleton<WaitingView>.Instance.CloseView();
            SmeltAppraiseMsg_14_20 msg = new SmeltAppraiseMsg_14_20();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                //update
                if (Singleton<IdentifyView>.Instance.identifyViewType == IDENTIFY_VIEW_TYPE.IDENTIFY)
                {
                    // onIdentify runs only from the effect's completion callback, so the model is
                    // updated after the effect and not when the reply arrives.
                    EffectMgr.Instance.CreateUIEffect("30002", UnityEngine.Vector3.zero, () =>
                    {
                        Singleton<IdentifyMode>.Instance.onIdentify(msg.equipId);
                    });
                }
                else
                {
                    // The single result is wrapped in a one-element list so that it goes through
                    // the same UpdateAppraiseInfo path as the full info reply.
                    List<PCustomDataType.PEquipAppraiseList> list = new List<PCustomDataType.PEquipAppraiseList>();
                    PCustomDataType.PEquipAppraiseList equipApprise = new PCustomDataType.PEquipAppraiseList();
                    equipApprise.id = msg.equipId;
                    equipApprise.attr = msg.appraiseAttr;
                    list.Add(equipApprise);
                    Singleton<IdentifyMode>.Instance.UpdateAppraiseInfo(list);
                }

                //StatisLog
                StatisLog.SendNewbieStep(10400);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        void OnAppraiseInfo(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            SmeltAppraiseInfoMsg_14_33 msg = new SmeltAppraiseInfoMsg_14_33();
            // Unlike the other replies, this one carries no code to check, so the decoded list is
            // passed on as it is.
            msg.read(data.GetMemoryStream());
            //update
            Singleton<IdentifyMode>.Instance.UpdateAppraiseInfo(msg.list);
        }

        void OnAppraiseSave(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            SmeltAppraiseSaveMsg_14_34 msg = new SmeltAppraiseSaveMsg_14_34();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                //update
                Singleton<IdentifyMode>.Instance.UpdateAppraiseSave(msg.id);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void Identify(byte repos, uint equipId, bool isAutoBuy, byte time = 1)
        {
            // The time argument defaults to 1 and is passed through unchanged.
            MemoryStream steam = Module_14.write_14_20(repos, equipId, isAutoBuy, time);
            AppNet.gameNet.send(steam);
        }

        public void Identify(PGoods goods, bool isAutoBuy, byte time = 1)
        {
            // The repository byte comes from GoodsConst.GetGoodsRepos, so callers need only the
            // goods object.
            MemoryStream steam = Module_14.write_14_20(GoodsConst.GetGoodsRepos(goods), goods.id, isAutoBuy, time);
            AppNet.gameNet.send(steam);
        }

        public void AppraiseInfo()
        {
            MemoryStream steam = Module_14.write_14_33();
            AppNet.gameNet.send(steam);
        }

        public void AppraiseSave(byte repos, uint equipId, byte index)
        {
            MemoryStream steam = Module_14.write_14_34(repos, equipId, index);
            AppNet.gameNet.send(steam);
        }
        
        public void AppraiseSave(PGoods equip, byte index = 1)
        {
            // The index defaults to 1 when only the equipment is given.
            MemoryStream steam = Module_14.write_14_34(GoodsConst.GetGoodsRepos(equip), equip.id, index);
            AppNet.gameNet.send(steam);
        }
    }
}
