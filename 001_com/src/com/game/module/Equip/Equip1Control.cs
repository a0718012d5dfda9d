/*
 * Sends equipment requests to the server and handles their replies: bulk destroy (14_5), put on
 * (5_6) and take off (5_7), with each reply handler registered in NetListener. AutoEquipDestory is
 * a debounced trigger that works in half-auto mode with at least one auto-destroy setting on. It
 * waits until calls stop, then lets EquipDestory pick bag equipment matching the settings and send
 * it for destruction. The shared isAutoEquipDestory flag tells the destroy reply handler whether
 * the request came from that automatic path. Manual destroys update the view and show the gained
 * items, while automatic ones do neither.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using com.net;
using com.net.interfaces;
using com.game.module.test;
using com.game;
using com.game.manager;
using com.game.Public.Message;
using com.game.data;

namespace Com.Game.Module.Equip
{
    public class Equip1Control : BaseControl<Equip1Control>
    {

        protected override void NetListener()
        {
            AppNet.main.addCMD(3589u, Fun_14_5);
            AppNet.main.addCMD(1286u, Fun_5_6);
            AppNet.main.addCMD(1287u, Fun_5_7);
        }

        /// <summary>
        /// Deadline for the pending automatic destroy; after a run it is float.MaxValue, so earlier
        /// scheduled checks do nothing.
        /// </summary>
        float f_AutoEquipDestoryTime;

        /// <summary>
        /// Set just before an automatic destroy request is sent and cleared after any destroy
        /// reply.
        /// </summary>
        private bool isAutoEquipDestory = false;

        public void AutoEquipDestory()
        {
            if (!Singleton<com.game.module.battle.BattleMode>.Instance.IsHalfAutoSystem)
                return;
            // Nothing is scheduled unless at least one of the four destroy settings is on.
            if (!Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.sysAutoDestroy1 &&
                !Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.sysAutoDestroy2 &&
                !Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.sysAutoDestroy3 &&
                !Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.sysAutoDestroy4)
                return;

            // Every call moves the deadline to one second from now and schedules a check two
            // seconds later, and a check runs only after the latest deadline. Calls at t=0 and
            // t=1.5 set the deadline to 2.5, so the check at 2.0 skips and the one at 3.5
            // destroys.
            f_AutoEquipDestoryTime = Time.time + 1.0f;
            vp_Timer.In(2f, delegate
            {
                if (Time.time > f_AutoEquipDestoryTime)
                {
                    EquipDestory();
                    // Moves the deadline out of reach so any other scheduled check skips instead
                    // of sending a second request.
                    f_AutoEquipDestoryTime = float.MaxValue;
                }
            });
        }

        public void EquipDestory()
        {
            List<PCustomDataType.PGoods> equipList = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.GetEquipListInBag();

            List<PCustomDataType.PGoods> equipDestroyList = new List<PCustomDataType.PGoods>();

            // Walks the bag from the end, so the request lists items in reverse bag order.
            for (int i = equipList.Count - 1; i >= 0; i--)
            {
                SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(equipList[i].goodsId);

                // Equipment with pos 5 or 6 is never auto destroyed.
                if (equip.pos == 5 || equip.pos == 6)
                    continue;

                int selectGrade = Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.sysAutpPopup_Select;

                // Items whose destroy entry is empty are skipped.
                if (equip.destroy.Length <= 0)
                {
                    continue;
                }

                // An item is added under the first enabled rule it matches, and every rule also
                // needs grade at or below the chosen grade. For example, with setting 3 on and a
                // grade limit of 5, a color 4, star 2, grade 3 item is added.
                if (Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.sysAutoDestroy1 && equip.color == 3 && equip.grade <= selectGrade)
                {
                    equipDestroyList.Add(equipList[i]);
                }
                else if (Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.sysAutoDestroy2 && equip.color == 4 && equip.star == 1 && equip.grade <= selectGrade)
                {
                    equipDestroyList.Add(equipList[i]);
                }
                else if (Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.sysAutoDestroy3 && equip.color == 4 && equip.star == 2 && equip.grade <= selectGrade)
                {
                    equipDestroyList.Add(equipList[i]);
                }
                else if (Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.sysAutoDestroy4 && equip.color == 5 && equip.star == 1 && equip.grade <= selectGrade)
                {
                    equipDestroyList.Add(equipList[i]);
                }
            }

            List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
            foreach (PCustomDataType.PGoods goods in equipDestroyList)
            {
                // Uses the goods' own id, not its goodsId, together with its full count.
                list.Add(new PCustomDataType.PKeyValue() { key = goods.id, val = goods.count });
            }
            // When nothing matched, no request is sent and the flag stays unchanged.
            if (list.Count > 0)
            {
                isAutoEquipDestory = true;
                EquipDestroy(list);
            }
        }

        public void EquipDestroy(List<PCustomDataType.PKeyValue> list)
        {
            MemoryStream _m = Proto.Module_14.write_14_5(list);
            AppNet.gameNet.send(_m);
        }

        void Fun_14_5(INetData data)
        {
            Proto.SmeltDestroyMsg_14_5 _msg = new Proto.SmeltDestroyMsg_14_5();
            _msg.read(data.GetMemoryStream());
            if (_msg.code == 0)
            {
                // Manual destroy only; an automatic destroy shows no result here.
                if (!isAutoEquipDestory)
                {
                    // when click equipdestroy ok.
                    if (Singleton<EquipDestroyView>.Instance.updateCallback != null)
                    {
                        // A pending updateCallback from EquipDestroyView is run once, cleared and
                        // the view closed; otherwise the mode is updated and the returned goods
                        // are shown in the new items alert.
                        Singleton<EquipDestroyView>.Instance.updateCallback();
                        Singleton<EquipDestroyView>.Instance.updateCallback = null;
                        Singleton<EquipDestroyView>.Instance.CloseView();
                    }
                    else
                    {
                        Singleton<Equip1Mode>.Instance.UpdateEquipDestroy();
                        Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addPKeyValueList(_msg.goods);
                        Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(3);
                    }
                }
                // Sent on every successful reply, automatic or manual.
                com.net.debug.StatisLog.SendNewbieStep(10410);
            }
            else
            {
                ErrorCodeManager.ShowError(_msg.code);
            }
            // Cleared on success and on error, so the next reply counts as manual unless a new
            // automatic request sets it again.
            isAutoEquipDestory = false;
        }

        /// <summary>
        /// set defaults to 1 when the caller omits it.
        /// </summary>
        public void requestTakeOnEquip(uint id,byte repos, byte set = 1)
        {
            MemoryStream _m = Proto.Module_5.write_5_6(id, repos, set);
            AppNet.gameNet.send(_m);
        }

        void Fun_5_6(INetData data)
        {
            Proto.GoodsPutonMsg_5_6 _msg = new Proto.GoodsPutonMsg_5_6();
            _msg.read(data.GetMemoryStream());
            if (_msg.code != 0)
            {
                ErrorCodeManager.ShowError(_msg.code);
            }
            // Runs whether or not the put on failed, after any error is shown.
            Singleton<Equip1Mode>.Instance.UpdateEquipSucc();
        }

        public void requestTakeOffEquip(uint id,byte set)
        {
            MemoryStream _m = Proto.Module_5.write_5_7(id,set);
            AppNet.gameNet.send(_m);
        }

        void Fun_5_7(INetData data)
        {
            Proto.GoodsTakeoffMsg_5_7 _msg = new Proto.GoodsTakeoffMsg_5_7();
            _msg.read(data.GetMemoryStream());
            if (_msg.code != 0)
            {
                ErrorCodeManager.ShowError(_msg.code);
            }
            else
            {
                // A successful take off only shows a message; neither branch updates the mode.
                MessageManager.Show(LanguageManager.GetWord("ClosetControl_100"), MessageManager.ShowType.NORMAL);
            }
        }
    }
}
