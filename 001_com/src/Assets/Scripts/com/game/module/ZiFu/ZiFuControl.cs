/*
 * Bridges the client and the server for the module-60 feature set: info refresh, refining, reward
 * collection, slot unlocking, attack lists, attacks, logs and buying extra attacks. Public
 * Send/Request methods each build a module-60 packet through Module_60 and send it on
 * AppNet.gameNet. The matching Fun_60_n handler, registered in NetListener, decodes the reply and
 * hands it to the shared ZiFuMode singleton or to ZiFuFightHelpClass. Most handlers stop at
 * ErrorCodeManager when the reply code is nonzero. Map-entry methods show any stored attack
 * awards, then clear them, and start or end fight state.
 */
using Com.Game.Module.CommonNewItemsAlert;
using com.game;
using com.game.module.effect;
using com.game.module.map;
using com.game.Public.Message;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.com.game.module.ZiFu
{
    /// <summary>
    /// Inherits its singleton access and NetListener hook from BaseControl; state lives mostly in
    /// ZiFuMode, not here.
    /// </summary>
    class ZiFuControl : BaseControl<ZiFuControl>
    {
        public ZiFuControl() 
        {

        }

        /// <summary>
        /// Starts false and is set true once by requestPetGroupData; nothing else shown reads it.
        /// </summary>
        private bool hasData = false;

        /// <summary>
        /// Command ids put the module number in the high byte and the command in the low byte, so
        /// 60*256+1 = 15361 reaches Fun_60_1 and 60*256+14 = 15374 reaches Fun_60_14.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(60*256+1, Fun_60_1);
            AppNet.main.addCMD(60 * 256 + 2, Fun_60_2);
            AppNet.main.addCMD(60 * 256 + 3, Fun_60_3);
            AppNet.main.addCMD(60 * 256 + 4, Fun_60_4);
            AppNet.main.addCMD(60 * 256 + 5, Fun_60_5);
            AppNet.main.addCMD(60 * 256+6, Fun_60_6);
            AppNet.main.addCMD(60 * 256 + 7, Fun_60_7);
            AppNet.main.addCMD(60 * 256 + 8, Fun_60_8);
            AppNet.main.addCMD(60 * 256 + 9, Fun_60_9);
            AppNet.main.addCMD(60 * 256 + 10, Fun_60_10);
            AppNet.main.addCMD(60 * 256 + 11, Fun_60_11);
            AppNet.main.addCMD(60 * 256 + 12, Fun_60_12);
            AppNet.main.addCMD(60 * 256 + 13, Fun_60_13);
            AppNet.main.addCMD(60 * 256 + 14, Fun_60_14);
        }

        /// <summary>
        /// Only sends the request; the info arrives asynchronously in Fun_60_1.
        /// </summary>
        public void getZifuInfo()
        {
            MemoryStream stream = Module_60.write_60_1();
            AppNet.gameNet.send(stream);
        }

        private void Fun_60_1(INetData data)
        {
            ZifuInfoMsg_60_1 msg = new ZifuInfoMsg_60_1();
            msg.read(data.GetMemoryStream());

            // A nonzero code shows the server error and skips the model update, so ZiFuMode keeps
            // its previous info.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<ZiFuMode>.Instance.updateZiFuInfo(msg);
        }

        /// <summary>
        /// Unlike Fun_60_1, there is no code check here; every decoded state message goes straight
        /// into the same updateZiFuInfo overload path.
        /// </summary>
        private void Fun_60_2(INetData data)
        {
            ZifuStateMsg_60_2 msg = new ZifuStateMsg_60_2();
            msg.read(data.GetMemoryStream());

            Singleton<ZiFuMode>.Instance.updateZiFuInfo(msg);
        }

        public void SendStartRefine(List<PTrumpSet> trumpList)
        {
            MemoryStream stream = Module_60.write_60_3(trumpList);
            AppNet.gameNet.send(stream);
        }

        private void Fun_60_3(INetData data)
        {
            ZifuRefineMsg_60_3 msg = new ZifuRefineMsg_60_3();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<ZiFuMode>.Instance.startRefineBack(msg);

            // The notice text comes from the language table key and is shown only after ZiFuMode
            // has accepted the refine result.
            MessageManager.Show(LanguageManager.GetWord("ZiFuControl_100"), MessageManager.ShowType.NORMAL);
        }

        public void SendFinishRefine()
        {
            MemoryStream stream = Module_60.write_60_4();
            AppNet.gameNet.send(stream);
        }

        private void Fun_60_4(INetData data)
        {
            ZifuFinishRefineMsg_60_4 msg = new ZifuFinishRefineMsg_60_4();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<ZiFuMode>.Instance.finishRefineBack(msg);
        }

        public void SendGetReward()
        {
            MemoryStream stream = Module_60.write_60_5();
            AppNet.gameNet.send(stream);
        }

        private void Fun_60_5(INetData data)
        {
            ZifuGetRewardMsg_60_5 msg = new ZifuGetRewardMsg_60_5();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // Experience and gold are queued as separate alert entries only when positive, so a
            // zero reward adds no empty entry.
            if (msg.expReward > 0)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(900023, msg.expReward, 0, 0);
            }

            if (msg.goldReward > 0)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(900003, msg.goldReward, 0, 0);

            }

            // The callback is assigned before addComplete so it is already in place when the alert
            // uses it; it queues the item list as a second batch, completes it, then nulls itself
            // so the closure over this msg does not stay attached.
            Singleton<CommonNewItemsAlertView>.Instance.CallBack = () =>
            {
                foreach (PGoodsSimple ui1 in msg.goods)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(ui1.id, ui1.count, ui1.bind, 0);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
                Singleton<CommonNewItemsAlertView>.Instance.CallBack = null;
            };

            Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
        }

        public void SendRefreshAward()
        {
            MemoryStream stream = Module_60.write_60_6();
            AppNet.gameNet.send(stream);
        }


        private void Fun_60_6(INetData data)
        {
            ZifuRefreshPosMsg_60_6 msg = new ZifuRefreshPosMsg_60_6();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<ZiFuMode>.Instance.refreshFinish(msg);
        }

        public void SendUnLockHole(byte num)
        {
            MemoryStream stream = Module_60.write_60_7(num);
            AppNet.gameNet.send(stream);
        }

        private void Fun_60_7(INetData data)
        {
            ZifuUnlockPosMsg_60_7 msg = new ZifuUnlockPosMsg_60_7();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // Passes only the reported position list; ZiFuMode decides how the new slots merge
            // with existing ones.
            Singleton<ZiFuMode>.Instance.addZifuHole(msg.posList);
        }

        public void RequestAttackList()
        {
            MemoryStream stream = Module_60.write_60_8();
            AppNet.gameNet.send(stream);
        }

        private void Fun_60_8(INetData data)
        {
            ZifuAttackListMsg_60_8 msg = new ZifuAttackListMsg_60_8();
            msg.read(data.GetMemoryStream());

            // No code check: the attack list is always applied, even if the server reports a
            // problem.
            Singleton<ZiFuMode>.Instance.updateAttackListInfo(msg);
        }

        public void RequestRefreshAttackList()
        {
            MemoryStream stream = Module_60.write_60_9();
            AppNet.gameNet.send(stream);
        }

        private void Fun_60_9(INetData data)
        {
            ZifuRefreshAttackListMsg_60_9 msg = new ZifuRefreshAttackListMsg_60_9();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<ZiFuMode>.Instance.updateAttackList(msg);
        }

        public void RequestAttack(ulong roleId, List<PTrumpSet> trumpList)
        {
            MemoryStream stream = Module_60.write_60_10(roleId, trumpList);
            AppNet.gameNet.send(stream);
        }

        private void Fun_60_10(INetData data)
        {
            ZifuAttackMsg_60_10 msg = new ZifuAttackMsg_60_10();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // On success the target data becomes an enemy value object in ZiFuMode for the coming
            // fight.
            Singleton<ZiFuMode>.Instance.createEnemyVo(msg);
        }

        public void sendAttackResult(byte result)
        {
            MemoryStream stream = Module_60.write_60_11(result);
            AppNet.gameNet.send(stream);
        }

        private void Fun_60_11(INetData data)
        {
            ZifuAttackResultMsg_60_11 msg = new ZifuAttackResultMsg_60_11();
            msg.read(data.GetMemoryStream());

            // The byte result is reduced to a bool, any nonzero value counting as true, before the
            // fight helper is told.
            ZiFuFightHelpClass.Instance.fightResult(msg.result != 0);

            // Awards are only stored here; OnEnterZiFuMap or EnterCity shows them later when the
            // player leaves the fight map.
            Singleton<ZiFuMode>.Instance.updateAttackAwards(msg.reward);
        }

        /// <summary>
        /// //60*256+12
        /// </summary>
        public void requestLog(ZiFuLogType type, byte page = 1)
        {
            // The log type enum is narrowed to a byte for the packet, and page defaults to 1 when
            // the caller omits it.
            MemoryStream stream = Module_60.write_60_12((byte)type, page);
            AppNet.gameNet.send(stream);
        }
        
        private void Fun_60_12(INetData data)
        {
            ZifuLogInfoMsg_60_12 msg = new ZifuLogInfoMsg_60_12();
            msg.read(data.GetMemoryStream());

            Singleton<ZiFuMode>.Instance.updateZifuLog(msg);
        }

        public void sendDefenseTips()
        {
            // The tip flag is cleared locally before sending, and Fun_60_13 turns it back on when
            // the server replies.
            Singleton<ZiFuMode>.Instance.showDefenseTips = false;
            MemoryStream stream = Module_60.write_60_13();
            AppNet.gameNet.send(stream);
        }

        private void Fun_60_13(INetData data)
        {
            ZifuLogStateMsg_60_13 msg = new ZifuLogStateMsg_60_13();
            msg.read(data.GetMemoryStream());

            // Any decoded reply turns the tip flag on; the message contents are not inspected.
            Singleton<ZiFuMode>.Instance.showDefenseTips = true;
        }

        public void RequestEnterZifuScene()
        {
            // Scene change only; the module's data load happens later in OnEnterZiFuMap once the
            // map is entered.
            Singleton<MapMode>.Instance.changeScene(96101);
        }


        public void requestPetGroupData()
        {
            if (!hasData)
            {
                hasData = true;
            }
        }

        public void OnEnterZiFuMap()
        {
            // Awards stored by Fun_60_11 are shown once, skipping entries with a zero count, then
            // replaced with an empty list so a second entry shows nothing.
            if (Singleton<ZiFuMode>.Instance.ziFuAttackAwards.Count > 0)
            {
                foreach (PGoodsSimple ui1 in Singleton<ZiFuMode>.Instance.ziFuAttackAwards)
                {
                    if (ui1.count > 0)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(ui1.id, ui1.count, ui1.bind, 0);
                    }
                }
                // Called whenever the list was nonempty, even if every entry had count zero and
                // nothing was queued.
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
                Singleton<ZiFuMode>.Instance.updateAttackAwards(new List<PGoodsSimple>());
            }

            // Order matters for a fresh visit: the model shows pending rewards first, then asks
            // the server for current info, and finally leaves fight state.
            loadDanlu();
            getZifuInfo();
            requestPetGroupData();

            ZiFuFightHelpClass.Instance.onExitFightMap();
        }

        public void EnterCity()
        {
            // Same award flush as OnEnterZiFuMap, for returning to the city; it skips the module
            // info request and only closes fight state.
            if (Singleton<ZiFuMode>.Instance.ziFuAttackAwards.Count > 0)
            {
                foreach (PGoodsSimple ui1 in Singleton<ZiFuMode>.Instance.ziFuAttackAwards)
                {
                    if (ui1.count > 0)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(ui1.id, ui1.count, ui1.bind, 0);
                    }
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
                Singleton<ZiFuMode>.Instance.updateAttackAwards(new List<PGoodsSimple>());
            }

            ZiFuFightHelpClass.Instance.onExitFightMap();
        }

        /// <summary>
        /// Unlike the normal map entry, this does not flush awards; Fun_60_11 stores them for the
        /// exit path instead.
        /// </summary>
        public void OnEnterZiFuFightMap()
        {
            loadDanlu();
            ZiFuFightHelpClass.Instance.StartFight();
        }

        public GameObject danluGo;
        private string mapFileName = "Model/Goods/DanLu.assetbundle";

        private void loadDanlu()
        {
        }
        private bool isloadingDanlu;
        private void loadDanLuTextureCallBack(GameObject go)
        {
            // A load that finishes after the player has left both maps is dropped without being
            // placed.
            if (MeVo.instance.mapId != 96102 && MeVo.instance.mapId != 96101) return;
            // The loaded object is parented under Map/Stages, and its pose is then fixed by hand
            // in local space.
            danluGo = NGUITools.AddChild(GameObject.Find("Map/Stages"), go);

            // The asset path is passed along with the object so the effect controller can process
            // it by that name.
            CommonEffectControler.DoGameObject(danluGo, mapFileName);
            isloadingDanlu = false;
            danluGo.transform.localRotation = Quaternion.Euler(30, 315, 0);
            danluGo.transform.localPosition = new Vector3(13.75f, 0, 17.6f);
            // The tips view is told to follow its top info UI after the object is positioned.
            Singleton<ZiFuCopyTipsView>.Instance.followTopInfoUi();
        }

        //购买当日挑战次数上限
        public void BuyAttackNum()
        {
            MemoryStream stream = Module_60.write_60_14();
            AppNet.gameNet.send(stream);
        }

        private void Fun_60_14(INetData data)
        {
            ZifuBuyAttackNumMsg_60_14 msg = new ZifuBuyAttackNumMsg_60_14();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // Only the maximum is patched into the cached info object, which is then pushed back
            // through updateZiFuInfo so listeners see the new cap without a full server refresh.
            Singleton<ZiFuMode>.Instance.zifuInfo.attackMax = msg.attackMax;

            Singleton<ZiFuMode>.Instance.updateZiFuInfo(Singleton<ZiFuMode>.Instance.zifuInfo);
        }
    }
}
