/*
 * Connects the dancer feature to the game server for message module 124. NetListener binds each
 * incoming command to a handler on AppNet.main; a handler decodes its message from the memory
 * stream, and most show a nonzero code through ErrorCodeManager and stop, otherwise passing the
 * result to the DancerMode singleton that holds the dancer state. The Send methods build the
 * matching request with Module_124 and send it on AppNet.gameNet; the reply comes back later
 * through the handlers.
 */
using System.IO;
using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;
using com.game.module.effect;
using UnityEngine;
using com.game.utils;
using com.game.Public.Message;
using com.game.vo;
using com.game.module.map;
using Com.Game.Module.Waiting;

namespace  Com.Game.Module.Dancer
{
	/// <summary>
	/// DancerAdvancetipsMode.GetReward calls Send_124_7 through this singleton with the reward
	/// row's level.
	/// </summary>
	class DancerControl : BaseControl<DancerControl>
	{

        /// <summary>
        /// Set by Send_124_2 when an activation request goes out; nothing in this class resets it.
        /// </summary>
        private bool isRequestActive = false;




        #region 功能函数
        /// <summary>
        /// Overrides the BaseControl hook that binds commands; a module 124 command without an
        /// entry here is not handled by this class.
        /// </summary>
        protected override void NetListener()
        {
			AppNet.main.addCMD(Module_124.SIGN_124_1, Fun_124_1); // 培养界面
			AppNet.main.addCMD(Module_124.SIGN_124_2, Fun_124_2); // 激活灵兽
			AppNet.main.addCMD(Module_124.SIGN_124_3, Fun_124_3); // 灵兽进阶
			AppNet.main.addCMD(Module_124.SIGN_124_4, Fun_124_4); // 灵兽加点天赋
			AppNet.main.addCMD(Module_124.SIGN_124_5, Fun_124_5); // 灵兽加点体能
			AppNet.main.addCMD(Module_124.SIGN_124_7, Fun_124_7); // 领取进阶奖励
			AppNet.main.addCMD(Module_124.SIGN_124_8, Fun_124_8); // 穿上装备
			AppNet.main.addCMD(Module_124.SIGN_124_9, Fun_124_9); // 脱下装备
			AppNet.main.addCMD(Module_124.SIGN_124_10, Fun_124_10); // 解锁技能格子
			AppNet.main.addCMD(Module_124.SIGN_124_11, Fun_124_11);// 技能升级
			AppNet.main.addCMD(Module_124.SIGN_124_12, Fun_124_12);// 灵兽激活时效
			AppNet.main.addCMD(Module_124.SIGN_124_13, Fun_124_13);// 灵兽改名

		}


		private void Fun_124_13(INetData data)
		{
			Proto.DancerChangeNameMsg_124_13 dataMsg = new Proto.DancerChangeNameMsg_124_13();
			dataMsg.read(data.GetMemoryStream());

			// On failure no player and no dancer state is touched.
			if ( dataMsg.code != 0){
				ErrorCodeManager.ShowError(dataMsg.code);
                return;
			}
            // The message can concern another player, so the target is looked up; a player that is
            // not loaded is skipped.
            PlayerVo vo = dataMsg.id == MeVo.instance.Id ? MeVo.instance : PlayerMgr.instance.getPlayer(dataMsg.id);
            if (vo == null)
            {
                return;
            }

            // Level 0 means the player has no dancer, so the reference is cleared; otherwise a new
            // DancerVo replaces the old one, taking its model id from the level and linking back
            // to its owner.
            if (dataMsg.lvl == 0)
            {
                vo.dancerVo = null;
            }
            else
            {
                vo.dancerVo = new DancerVo();
                vo.dancerVo.dancerId = (uint)dataMsg.lvl;
                vo.dancerVo.Name = dataMsg.name;
                vo.dancerVo.MasterVo = vo;
            }
			// Raised after the dancer reference is replaced, so listeners see the new value.
			vo.DataUpdate(500004);

            // Only the local player's rename reaches DancerMode; other players change only through
            // their PlayerVo.
            if (dataMsg.id == MeVo.instance.Id)
            {
                Singleton<DancerMode>.Instance.UpdateName(dataMsg);
            }
		}

		private void Fun_124_12(INetData data)
		{
            Proto.DancerActiveTimeMsg_124_12 dataMsg = new Proto.DancerActiveTimeMsg_124_12();
			dataMsg.read(data.GetMemoryStream());

			// This reply has no code check; the received time is applied as it is.
			Singleton<DancerMode>.Instance.UpdateActiveTime(dataMsg.time);
		}


		private void Fun_124_11(INetData data)
		{
            Proto.DancerSkillUpMsg_124_11 dataMsg = new Proto.DancerSkillUpMsg_124_11();
			dataMsg.read(data.GetMemoryStream());

			if ( dataMsg.code != 0){
				ErrorCodeManager.ShowError(dataMsg.code);
                return;
			}

			Singleton<DancerMode>.Instance.UpdateNormalSkill(dataMsg);
		}


		private void Fun_124_10(INetData data)
		{
            Proto.DancerGetDancerMsg_124_10 dataMsg = new Proto.DancerGetDancerMsg_124_10();
			dataMsg.read(data.GetMemoryStream());


			if ( dataMsg.code != 0){
                ErrorCodeManager.ShowError(dataMsg.code);
                return;
			}

			// A successful unlock only sets the flag that makes DancerMode check its tips again.
			Singleton<DancerMode>.Instance.NeedReCheckTips = true;
		}




		private void Fun_124_9(INetData data)
		{
            // The waiting overlay closes before decoding, so it is dismissed when an error is
            // shown too.
            Singleton<WaitingView>.Instance.CloseView();
            Proto.DancerPutoffEquipMsg_124_9 dataMsg = new Proto.DancerPutoffEquipMsg_124_9();
			dataMsg.read(data.GetMemoryStream());

			if ( dataMsg.code != 0){
                ErrorCodeManager.ShowError(dataMsg.code);
                return;
			}
			// The equip and unequip replies pass no message data and call the same refresh.
			Singleton<DancerMode>.Instance.UpdateDancerEquip();
		}



		private void Fun_124_8(INetData data)
		{
            Singleton<WaitingView>.Instance.CloseView();
            Proto.DancerPutonEquipMsg_124_8 dataMsg = new Proto.DancerPutonEquipMsg_124_8();
			dataMsg.read(data.GetMemoryStream());

			if ( dataMsg.code != 0){
                ErrorCodeManager.ShowError(dataMsg.code);
                return;
			}
			Singleton<DancerMode>.Instance.UpdateDancerEquip();
		}



		private void Fun_124_7(INetData data)
		{
            Singleton<WaitingView>.Instance.CloseView();
            Proto.DancerGetAdvanceRewardMsg_124_7 dataMsg = new Proto.DancerGetAdvanceRewardMsg_124_7();
			dataMsg.read(data.GetMemoryStream());

			if ( dataMsg.code != 0){
                ErrorCodeManager.ShowError(dataMsg.code);
                return;
			}

			// Only the reply's code is read; DancerMode is told that the reward was claimed.
			Singleton<DancerMode>.Instance.UpdateGetAdvanceReward();
		}

		private void Fun_124_5(INetData data)
		{
            Proto.DancerGrowUpMsg_124_5 dataMsg = new Proto.DancerGrowUpMsg_124_5();
			dataMsg.read(data.GetMemoryStream());

			if ( dataMsg.code != 0){
                ErrorCodeManager.ShowError(dataMsg.code);
                return;
			}
			Singleton<DancerMode>.Instance.UpdateDancerAdvanceGrowUp(dataMsg);
		}

		private void Fun_124_4(INetData data)
		{
            Proto.DancerTalentUpMsg_124_4 dataMsg = new Proto.DancerTalentUpMsg_124_4();
			dataMsg.read(data.GetMemoryStream());

			if ( dataMsg.code != 0){
                ErrorCodeManager.ShowError(dataMsg.code);
			}
			Singleton<DancerMode>.Instance.UpdateDancerAdvanceTalent(dataMsg);
		}

	
	

		private void Fun_124_3(INetData data)
		{
            Proto.DancerAdvanceMsg_124_3 dataMsg = new Proto.DancerAdvanceMsg_124_3();
			dataMsg.read(data.GetMemoryStream());

			if ( dataMsg.code != 0){
                ErrorCodeManager.ShowError(dataMsg.code);
			}else{
				Singleton<DancerMode>.Instance.UpdateDancerAdvance(dataMsg.code != 0);
            }

			// The effect is played whenever isDouble is 1, apart from the error branch above; once
			// loaded it is placed at z 60 and moved to the TopUI layer.
			if ( dataMsg.isDouble == 1){
				//播放飘字特效
				EffectMgr.Instance.CreateUIEffect(UrlUtils.GetUIEffectUrl("30003"), Vector3.zero, null, true,
                   delegate (GameObject obj) {
                       //显示位置
                       obj.transform.localPosition = new Vector3(0, 0, 60);
                       NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                     }, false, true, false);
            }

        }

		private void Fun_124_2(INetData data)
		{
            Singleton<WaitingView>.Instance.CloseView();
            Proto.DancerActiveMsg_124_2 dataMsg = new Proto.DancerActiveMsg_124_2();
			dataMsg.read(data.GetMemoryStream());

			if ( dataMsg.code != 0){
                ErrorCodeManager.ShowError(dataMsg.code);
			}else{
                // Success refreshes the dancer's out state without passing any message data.
                Singleton<DancerMode>.Instance.UpdateDancerOut();
            }
		}

        private void Fun_124_1(INetData data)
        {
            Proto.DancerAdvanceInfoMsg_124_1 dataMsg = new Proto.DancerAdvanceInfoMsg_124_1();
			dataMsg.read(data.GetMemoryStream());
            // This reply has no code check; the overlay closes and the decoded info is handed to
            // DancerMode whole.
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<DancerMode>.Instance.UpdateDancerAdvanceInfo(dataMsg);
		}
        #endregion

        #region 发送函数
        /// <summary>
        /// Each sender writes one request into a MemoryStream and sends it at once; none waits for
        /// its reply.
        /// </summary>
        public void Send_124_1(){
			MemoryStream bytes = Module_124.write_124_1();
			AppNet.gameNet.send(bytes);
		}

        public void Send_124_2(uint lvl){
			isRequestActive = true;
			MemoryStream bytes = Module_124.write_124_2(lvl);
			AppNet.gameNet.send(bytes);
		}

		public void Send_124_3(bool isAutoBuy)
		{
			MemoryStream bytes = Module_124.write_124_3(isAutoBuy);
			AppNet.gameNet.send(bytes);
		}

		public void Send_124_4()
		{

			MemoryStream bytes = Module_124.write_124_4();
			AppNet.gameNet.send(bytes);
		}

		public void Send_124_5()
		{
			MemoryStream bytes = Module_124.write_124_5();
			AppNet.gameNet.send(bytes);
		}

        /// <summary>
        /// The level travels as a byte.
        /// </summary>
        public void Send_124_7(byte lvl)
		{
			MemoryStream bytes = Module_124.write_124_7(lvl);
			AppNet.gameNet.send(bytes);
		}

		public void Send_124_8(uint id)
		{
			MemoryStream bytes = Module_124.write_124_8(id);
			AppNet.gameNet.send(bytes);
		}

		public void Send_124_9(uint id)
		{
			MemoryStream bytes = Module_124.write_124_9(id);
			AppNet.gameNet.send(bytes);
		}

        public void Send_124_10()
		{
			MemoryStream bytes = Module_124.write_124_10();
			AppNet.gameNet.send(bytes);
		}

        /// <summary>
        /// The slot position travels as a byte.
        /// </summary>
        public void Send_124_11(byte pos)
		{
			MemoryStream bytes = Module_124.write_124_11(pos);
			AppNet.gameNet.send(bytes);
		}

		public void Send_124_12()
		{
			MemoryStream bytes = Module_124.write_124_12();
			AppNet.gameNet.send(bytes);
		}

		/// <summary>
		/// The reply to this request is applied to whichever player id it names, which may update
		/// another client's view of this dancer.
		/// </summary>
		public void Send_124_13(byte lvl,string name)
		{
			MemoryStream bytes = Module_124.write_124_13(lvl,name);
			AppNet.gameNet.send(bytes);
		}
		#endregion
	}
}
