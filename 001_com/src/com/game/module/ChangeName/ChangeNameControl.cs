/*
 * Handles renaming for the player's role and for pets, linking ChangeNameView to server messages.
 * A role rename takes two round trips. First the entered name is kept in curName and sent for a
 * check. The check reply asks for confirmation, and confirming sends the actual rename. The rename
 * reply updates the matching player display, which may be another player's, and refreshes the
 * local player's top-left name. Each reply handler first closes the waiting overlay and shows the
 * server error code on failure.
 */
using Com.Game.Module.Trump;
using com.game.consts;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.module.map;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.net;
using com.net.interfaces;
using com.u3d.bases.debug;
using com.u3d.bases.display.character;
using Proto;
using System;
using UnityEngine;
using System.IO;
using Com.Game.Module.Chat;
using Com.Game.Module.Waiting;

namespace com.game.module.ChangeName
{
    class ChangeNameControl : BaseControl<ChangeNameControl>
    {
        /// <summary>
        /// Registers each server command id with its reply handler.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(775, Fun_3_7);
            AppNet.main.addCMD(776, Fun_3_8);
            AppNet.main.addCMD(9753, Fun_38_25);
        }

        /// <summary>
        /// The name typed into the view, kept between the check request and the confirm dialog,
        /// which sends it in the rename request.
        /// </summary>
        string curName = null;
        UInt64 money = 0;
        UInt32 id = 0;
        /// <summary>
        /// Reply to a pet rename. On success it closes the rename view if it is open and sets the
        /// new name on the pet found by the message id, if that pet is on the map.
        /// </summary>
        void Fun_38_25(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            TrumpChangeNameMsg_38_25 msg = new TrumpChangeNameMsg_38_25();
            msg.read(data.GetMemoryStream());
            if (msg.code == (int)OpResult.OR_Success)
            {
                if (Singleton<ChangeNameView>.Instance.IsOpened)
                {
                    Singleton<ChangeNameView>.Instance.CloseView();
                }

                var pet = AppMap.Instance.GetPet(msg.id.ToString());
                if(pet != null)
                {
                    pet.GetVo().Name = msg.name;
                }
                ResetPetName(pet);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void ResetPetName(PetDisplay pet)
        {
            if (pet != null && pet.Controller != null && pet.Controller.GoName != null)
            {
            }
        }

        /// <summary>
        /// Rename reply for any player. The local player is found through AppMap.Instance.me and
        /// gets a notice, while other players are looked up by id. The stored name is updated
        /// whenever a display is found. The name label, the top-left name and the MeVo update all
        /// wait for a controller with a name object.
        /// </summary>
        void Fun_3_7(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();

            RoleChangeNameMsg_3_7 msg = new RoleChangeNameMsg_3_7();
            msg.read(data.GetMemoryStream());
            if (msg.code == (int)OpResult.OR_Success)
            {
                PlayerDisplay display = null;
                //me
                if (msg.id == MeVo.instance.Id)
                {
                    display = AppMap.Instance.me;
                    MessageManager.Show(LanguageManager.GetWord("ChangeNameControl_200"), MessageManager.ShowType.NORMAL);

                }
                //player
                else
                {
                    display = AppMap.Instance.GetPlayer(msg.id.ToString());
                }
                if(display != null)
                {
                    display.GetVo().Name = msg.newName;
                    if (display.Controller != null && display.Controller.GoName != null)
                    {
                        display.ResetName(msg.newName);
                        if (msg.id == MeVo.instance.Id)
                        {
                            Singleton<MainTopLeftView>.Instance.SetName();
                            MeVo.instance.DataUpdate(12);
                        }
                        
                    }
                    if(display.PetList != null && display.PetList.Count > 0)
                    {
                        foreach (var pet in display.PetList)
                        {
                            ResetPetName(pet);
                        }
                    }
                }
               
                if(Singleton<ChangeNameView>.Instance.IsOpened)
                {
                    Singleton<ChangeNameView>.Instance.CloseView();
                }
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Check reply. On success it shows an OK/Cancel prompt with curName wrapped in an NGUI
        /// color tag. Only OK shows the waiting overlay and sends the rename built from curName.
        /// </summary>
        void Fun_3_8(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            RoleCheckChnameMsg_3_8 msg = new RoleCheckChnameMsg_3_8();
            msg.read(data.GetMemoryStream());
            if (msg.code == (int)OpResult.OR_Success)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("ChangeNameControl_300"), string.Format("[009CED]{0}[-]", curName)), "OK_CANCEL", 
                    delegate()
                    {
                        Singleton<WaitingView>.Instance.OpenView(true, null);
                        MemoryStream stream =  Proto.Module_3.write_3_7(curName);
                        AppNet.gameNet.send(stream);
                    }, NGUIText.Alignment.Automatic);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Opens the view in role mode. Its confirm callback stores the name, shows the waiting
        /// overlay and sends the check request, whose reply Fun_3_8 handles.
        /// </summary>
        public void OpenChangeMeNameView()
        {
            Singleton<ChangeNameView>.Instance.OpenView(
                delegate(string st)
                {
                    curName = st;
                    Singleton<WaitingView>.Instance.OpenView(true, null);
                    MemoryStream stream = Proto.Module_3.write_3_8(st);
                    AppNet.gameNet.send(stream);
                }, ChangeNameType.role);
        }

        /// <summary>
        /// Opens the view in pet mode with the price shown. On confirm, the name is kept in curName
        /// only if GoodsConst.isDiamEnough passes, and that check is given a callback that closes
        /// the rename, trump list and trump views.
        /// </summary>
        public void OpenChangePetNameView(uint id, UInt64 money)
        {
            this.id = id;
            this.money = money;
            Singleton<ChangeNameView>.Instance.OpenView(
                delegate(string st)
                {
                    if(GoodsConst.isDiamEnough(money, () => { 
                        Singleton<ChangeNameView>.Instance.CloseView();
                        Singleton<TrumpListView>.Instance.CloseView();
                        Singleton<TrumpView>.Instance.CloseView();
                    }, StoreShopConst.MoneyType.Diam_Bind_First))
                    {
                        curName = st;
                    }
                    
                }, ChangeNameType.pet, money);
        }
    }
}
