/*
 * Handles the adventure mode's server messages and the end of its duels. NetListener binds seven
 * command ids to handlers. Each handler parses its message and shows an error through
 * ErrorCodeManager when the code is non-zero; otherwise it passes the data to the AdventureMode
 * singleton or closes views. Death events from the fight report a result through
 * AdventureMode.SendAdventureResult, packing the seconds left, the local player's HP share and
 * each pet's HP share in ten-thousandths. When the server's result message arrives, a UI effect
 * plays, and its callback either quits the copy or sends a dead player back to the city.
 */
using Com.Game.Module.Trump;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Adventure
{
    using Com.Game.Module.Copy;
    using com.game.module.map;
    using com.game.module.SystemData;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.vo;
    using com.net;
    using com.net.interfaces;
    using PCustomDataType;
    using Proto;
    using System;
    using System.Runtime.CompilerServices;
    using Com.Game.Module.Waiting;
    using com.game.module.effect;
    using com.u3d.bases.display.character;
    using Com.Game.Module.Role;
    using com.game;
    using Com.Game.Module.Trump;

    public class AdventureControl : BaseControl<AdventureControl>
    {
        /// <summary>
        /// Registers one callback per command id; the handlers keep no state of their own and act
        /// only through singletons.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(10241, new NetMsgCallback(this.Fun_40_1));
            AppNet.main.addCMD(10242, new NetMsgCallback(this.Fun_40_2));
            AppNet.main.addCMD(10243, new NetMsgCallback(this.Fun_40_3));
            AppNet.main.addCMD(10244, new NetMsgCallback(this.Fun_40_4));
            AppNet.main.addCMD(10245, new NetMsgCallback(this.Fun_40_5));
            AppNet.main.addCMD(10246, new NetMsgCallback(this.Fun_40_6));
            AppNet.main.addCMD(10247, new NetMsgCallback(this.Fun_40_7));
        }

        private void Fun_40_1(INetData data)
        {
            AdventureInfoMsg_40_1 _1 = new AdventureInfoMsg_40_1();
            _1.read(data.GetMemoryStream());
            // The waiting view is closed before the code is checked, so it goes away on both
            // success and failure.
            Singleton<WaitingView>.Instance.CloseView();
            if (_1.code == 0)
            {
                Singleton<AdventureMode>.Instance.SetMyAdventureInfo(_1);
            }
            else
            {
                // On failure all four adventure views are closed first, then the error is shown.
                this.CloseAdventureView();
                ErrorCodeManager.ShowError(_1.code);
            }
        }

        private void Fun_40_2(INetData data)
        {
            AdventureDoMsg_40_2 _2 = new AdventureDoMsg_40_2();
            _2.read(data.GetMemoryStream());
            if (_2.code == 0)
            {
                Singleton<AdventureMode>.Instance.UpdateVserAttr(_2.vsInfo);
            }
            else
            {
                ErrorCodeManager.ShowError(_2.code);
            }
            // Here the waiting view is closed after the code is handled, on both paths.
            Singleton<WaitingView>.Instance.CloseView();
        }

        private void Fun_40_3(INetData data)
        {
            AdventureResultMsg_40_3 _3 = new AdventureResultMsg_40_3();
            _3.read(data.GetMemoryStream());
            if (_3.code == 0)
            {
                // A result of 1 refreshes the stored adventure data, and any other value shows the
                // reset state instead; either way the result effect below still plays.
                if (_3.result == 1)
                {
                    Singleton<AdventureMode>.Instance.UpdateMyAdventureInfo(_3.updateAdventures);
                }
                else
                {
                    AdventureMainView.ShowReset();
                }
                this.ReciveChallengeResult(_3.result);
            }
            else
            {
                ErrorCodeManager.ShowError(_3.code);
            }
        }

        private void Fun_40_4(INetData data)
        {
            AdventureResetMsg_40_4 _4 = new AdventureResetMsg_40_4();
            _4.read(data.GetMemoryStream());
            if (_4.code == 0)
            {
                // Only the price is kept from a successful reset reply.
                Singleton<AdventureMode>.Instance.Price = _4.price;
            }
            else
            {
                ErrorCodeManager.ShowError(_4.code);
            }
        }

        private void Fun_40_5(INetData data)
        {
            AdventureGetRewardMsg_40_5 _5 = new AdventureGetRewardMsg_40_5();
            _5.read(data.GetMemoryStream());
            if (_5.code == 0)
            {
                Singleton<AdventureMode>.Instance.GetReward(_5);
            }
            else
            {
                ErrorCodeManager.ShowError(_5.code);
            }
        }

        private void Fun_40_6(INetData data)
        {
            AdventureMopUpMsg_40_6 _6 = new AdventureMopUpMsg_40_6();
            _6.read(data.GetMemoryStream());
            if (_6.code == 0)
            {
                // A successful mop-up only closes the info view; no model data is updated here.
                Singleton<AdventureInfoView>.Instance.CloseView();
            }
            else
            {
                ErrorCodeManager.ShowError(_6.code);
            }
        }

        private void Fun_40_7(INetData data)
        {
            AdventureRecoverHpMsg_40_7 _7 = new AdventureRecoverHpMsg_40_7();
            _7.read(data.GetMemoryStream());
            // Success needs no action here; only a failure code is reported.
            if (_7.code != 0)
            {
                ErrorCodeManager.ShowError(_7.code);
            }
        }

        /// <summary>
        /// Closes the main, info, chest and adventure views; the fight view is closed separately by
        /// ChallengeEnd and the result callbacks.
        /// </summary>
        public void CloseAdventureView()
        {
            Singleton<AdventureMainView>.Instance.CloseView();
            Singleton<AdventureInfoView>.Instance.CloseView();
            Singleton<AdventureShowChestView>.Instance.CloseView();
            Singleton<AdventureView>.Instance.CloseView();
        }

        /// <summary>
        /// Reports a loss, with result 0 and a player HP rate of 0. The default time of 0 is what
        /// the countdown view passes when time has run out.
        /// </summary>
        public void ChallengeFail(ushort time = 0)
        {
            Singleton<AdventureMode>.Instance.SendAdventureResult(0, time, 0, GetPetHpRate());
        }

        public void OneHeroDeath(PlayerDisplay playerDisplay)
        {
            // Seconds left in the map, floored at 0; for example, EndTimestamp 1000 and Timestamp
            // 940 give 60. Convert.ToUInt16 throws OverflowException for values above 65535.
            ushort time = Convert.ToUInt16(Math.Max(MapMode.EndTimestamp - ServerTime.Instance.Timestamp, 0));

            // If the dead hero is the local player, the duel is lost; otherwise the opponent died
            // and a win with result 1 is sent.
            if (MeVo.instance.Id == playerDisplay.GetVo().Id)
            {
                ChallengeFail(time);
            }
            else
            {
                // The local player's HP share is sent in ten-thousandths: CurHp 3000 of Hp 4000
                // gives 7500.
                Singleton<AdventureMode>.Instance.SendAdventureResult(1, time, (uint)((float)MeVo.instance.CurHp / MeVo.instance.Hp * 10000),GetPetHpRate());
            }
        }

        /// <summary>
        /// True when the pet's master has no HP left, read through the pet's TrumpVo.
        /// </summary>
        private bool CheckOwnerDeath(PetDisplay petDisplay)
        {
            PlayerVo ownerMeVo = petDisplay.GetMeVoByType<TrumpVo>().MasterVo;
            if (ownerMeVo.CurHp <= 0)
            {
                return true;
            }
            return false;
        }

        public void OnePetDeath(PetDisplay petDisplay)
        {
            // A pet death ends the duel only once its master is also dead; otherwise nothing is
            // sent.
            if (CheckOwnerDeath(petDisplay))
            {
                ushort time = Convert.ToUInt16(Math.Max(MapMode.EndTimestamp - ServerTime.Instance.Timestamp, 0));
                if (MeVo.instance.Id == petDisplay.GetMeVoByType<TrumpVo>().MasterVo.Id)
                {
                    ChallengeFail(time);
                }
                else
                {
                    Singleton<AdventureMode>.Instance.SendAdventureResult(1, time, (uint)((float)MeVo.instance.CurHp / MeVo.instance.Hp * 10000), GetPetHpRate());
                }
            }
        }

        /// <summary>
        /// Builds one entry per pet in every group of LingBaoGroupMode.PetGroup. CurHp above Hp is
        /// clamped on the pet object itself, so the rate never exceeds 10000; for example, CurHp
        /// 750 of Hp 1000 gives 7500.
        /// </summary>
        private List<PAdventurePet> GetPetHpRate()
        {
            List<PAdventurePet> petRateInfos = new List<PAdventurePet>();
            foreach (var group in Singleton<LingBaoGroupMode>.Instance.PetGroup)
            {
                foreach (var item in group)
                {
                    if (item.CurHp > item.Hp)
                    {
                        item.CurHp = item.Hp;
                    }
                    float rate = 10000 * (float)item.CurHp / (float)item.Hp;
                    PAdventurePet petInfo = new PAdventurePet();
                    petInfo.id = (uint)item.Id;
                    petInfo.hpRate = (uint)rate;
                    petRateInfos.Add(petInfo);
                }
            }
            return petRateInfos;
        }

        /// <summary>
        /// Plays a different UI effect for a win and for a loss; the matching callback runs when
        /// the effect calls back.
        /// </summary>
        private void ReciveChallengeResult(byte result)
        {
            if (result == 1)
            {
                EffectMgr.Instance.CreateUIEffect("30002", Vector3.zero, ChallengeSuccessResultAnimCallBack);
            }
            else
            {
                EffectMgr.Instance.CreateUIEffect("30009", Vector3.zero, ChallengeFailResultAnimCallBack);
            }
        }

        /// <summary>
        /// A living player leaves the copy through ChallengeEnd. A dead one goes through
        /// CopyFailView's revive-and-return path instead, and the fight view is closed.
        /// </summary>
        private void ChallengeSuccessResultAnimCallBack()
        {
            if (MeVo.instance.CurHp > 0)
            {
                ChallengeEnd();
            }
            else
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
                Singleton<AdventureFightView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Branches the same way as the success callback; only the effect that triggers it differs.
        /// </summary>
        private void ChallengeFailResultAnimCallBack()
        {
            if (MeVo.instance.CurHp > 0)
            {
                ChallengeEnd();
            }
            else
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
                Singleton<AdventureFightView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Asks CopyMode to quit the copy and closes the fight view; both result callbacks use this
        /// when the player is still alive.
        /// </summary>
        public void ChallengeEnd()
        {
            Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
            Singleton<AdventureFightView>.Instance.CloseView();
        }
    }
}
