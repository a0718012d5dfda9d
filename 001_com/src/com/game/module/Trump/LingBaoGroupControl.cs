/*
 * Registers handlers for three server messages about grouped pets and sends the activation
 * request. Activation replies replace the mode's active list and rebuild the player's pet data,
 * skills and on-map pets. Group replies pass to the mode, and hp replies update the pets of a
 * player on the map.
 */
using System.IO;
using Proto;
using com.net.interfaces;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Module.Trump;
using com.game.manager;
using com.game.module.SystemData;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.data;
using com.u3d.bases.display.character;
using PCustomDataType;

namespace Com.Game.Module.Trump
{
	public class LingBaoGroupControl : BaseControl<LingBaoGroupControl>
	{
		/// <summary>
		/// Grade from the last RequestActive call; nothing here reads it.
		/// </summary>
		public byte gradeLvl = 0;
		
		bool isRequestActive;
		protected override void NetListener()
		{
			Singleton<LingBaoGroupMode>.Instance.initConfig();
			AppNet.main.addCMD(9746u, Func_38_18);
			AppNet.main.addCMD(9737u, Func_38_9);
			AppNet.main.addCMD(9742u, Func_38_14);
		}

		/// <summary>A group type's sets and its pets' kept hp.</summary>
		void Func_38_14(INetData data)
		{
			TrumpActiveMsg_38_14 info = new TrumpActiveMsg_38_14();
			info.read(data.GetMemoryStream());
			// A nonzero code shows the error and leaves the mode unchanged.
			if (info.code != 0)
			{
				ErrorCodeManager.ShowError(info.code);
				return;
			}
			Singleton<LingBaoGroupMode>.Instance.UpdateGroupSet((TRUMP_GROUP_TYPE)info.type, info.activeList, info.petHpInfo);
		}

		public void RequestActive(uint trumpId,byte grade)
		{
			gradeLvl = grade;
			Debug.Log("Send38_9:"+trumpId + "=" + grade);
			isRequestActive = true;
			MemoryStream ms = Module_38.write_38_9(trumpId, grade);
			AppNet.gameNet.send(ms);
		}

		void Func_38_9(INetData data)
		{
			TrumpActiveMsg_38_9 info = new TrumpActiveMsg_38_9();
			info.read(data.GetMemoryStream());
			if (info.code != 0)
			{
				ErrorCodeManager.ShowError(info.code);
			}
			else
			{
				// The notice needs both a pending local request and a non-empty list.
				if(isRequestActive && info.trumpList.Count>0)
				MessageManager.Show(LanguageManager.GetWord("LingBaoGroupControl_100"));
				Singleton<LingBaoGroupMode>.Instance.UpdateActiveTrump(info.trumpList);

				UpdateBattlePet();
			}
			
			// The flag is cleared on success and on error alike, so unrequested replies show no
			// notice.
			isRequestActive = false;
		}

		private void UpdateBattlePet()
		{
			// The lists are emptied first and rebuilt from activeTrumpList, so entries that are no
			// longer active disappear.
			MeVo.instance.ClearLingBaoList();

			List<List<TrumpVo>> petGroup = Singleton<LingBaoGroupMode>.Instance.PetGroup;
			petGroup.Clear();

			TrumpLogic.AddPlayerVOTrumpList(MeVo.instance,Singleton<LingBaoGroupMode>.Instance.activeTrumpList);


			if (AppMap.Instance.me != null && AppMap.Instance.me.Controller!=null)
			{
				AppMap.Instance.me.ResetAllPet();
			}


			Singleton<SkillMode>.Instance.DataUpdate(3);
		}

	

		void Func_38_18(INetData data)
		{
			TrumpPetHpChangeMsg_38_18 info = new TrumpPetHpChangeMsg_38_18();
			info.read(data.GetMemoryStream());
			PlayerDisplay player = AppMap.Instance.GetPlayer(info.rid.ToString());
			// Messages about players not on the map are dropped.
			if (player == null) { return; }

			PetDisplay pet;
			foreach (PPetHp item in info.petList) {
				pet = player.GetPetDisplay((uint)item.id);
				if (pet != null) {
					pet.GetMeVoByType<TrumpVo>().Hp = item.hpFull;
					// The old CurHp is read before it is overwritten. Another player's pet at 0
					// that receives hp 50 is revived and then set to 50; the local player's pets
					// are never revived here.
					if (pet.GetMeVoByType<TrumpVo>().CurHp == 0 && item.hp != 0 && info.rid != MeVo.instance.Id) {
						pet.talentSkillController.Relive();
					}
					pet.GetMeVoByType<TrumpVo>().CurHp = item.hp;
				}
			}
		}
	}
}
