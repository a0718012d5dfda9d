/*
 * Sends power-item requests to the game server and applies the replies to the PowerMode singleton.
 * NetListener registers one handler per reply command and then asks for both repositories at once.
 * Each public requestN method serializes its arguments through Proto.Module_56 and sends them on
 * AppNet.gameNet. The matching Fun_56_N handler reads the reply, shows an error for a nonzero
 * code, and otherwise updates PowerMode or shows a message. Two flags remember which repository
 * data has already arrived, so an unforced repeat request is answered from PowerMode without
 * network traffic until OnReConnect clears them.
 */
using System.Collections.Generic;
using Proto;
using com.game;
using com.net.interfaces;
using com.game.module.test;
using System.IO;
using com.game.Public.Message;
namespace Assets.Scripts.com.game.module.Power
{
	class PowerControl : BaseControl<PowerControl>
    {
		/// <summary>
		/// When true, an unforced type 2 request only raises UPDATE_CODE_1_2 instead of asking the
		/// server; OnReConnect resets it.
		/// </summary>
		private bool hadGetBloodBagData = false;
		/// <summary>
		/// Set by Fun_56_1 after a type 1 reply; when true, an unforced type 1 request only raises
		/// UPDATE_CODE_1 from the data PowerMode already holds.
		/// </summary>
		private bool hadGetBagData = false;

		protected override void NetListener()
        {
			AppNet.main.addCMD(14337u, Fun_56_1);
			AppNet.main.addCMD(14338u, Fun_56_2);
			AppNet.main.addCMD(14339u, Fun_56_3);
			AppNet.main.addCMD(14340u, Fun_56_4);
			AppNet.main.addCMD(14341u, Fun_56_5);
			AppNet.main.addCMD(14342u, Fun_56_6);
			AppNet.main.addCMD(14343u, Fun_56_7);
            // Requests type 2 and then type 1 right after the handlers are registered, so both
            // replies find a handler; both flags start false, so both calls reach the server.
            request1(2, false);
            request1(1, false);
        }
		//request repository 
		public void request1(byte type = 1, bool forceReuqest = false)
        {
			// Cached path: a second type 1 call after a type 1 reply just re-raises the update
			// event. forceReuqest true skips both shortcuts, and a type other than 1 or 2 always
			// goes to the server.
			if(!forceReuqest && hadGetBagData && type == 1)
			{
				Singleton<PowerMode>.Instance.DataUpdate(Singleton<PowerMode>.Instance.UPDATE_CODE_1);
				return;
			}

			if(!forceReuqest && hadGetBloodBagData && type == 2)
			{
				Singleton<PowerMode>.Instance.DataUpdate(Singleton<PowerMode>.Instance.UPDATE_CODE_1_2);
				return;
			}

			MemoryStream buff = Proto.Module_56.write_56_1(type);
			AppNet.gameNet.send(buff);
		}

		/// <summary>
		/// Clears both cache flags so that the next request1 of either type queries the server
		/// again.
		/// </summary>
		public void OnReConnect()
		{
			hadGetBloodBagData = false;
			hadGetBagData = false;
		}

		private void Fun_56_1(INetData data)
        {
	        PowerInfoMsg_56_1 msg = new PowerInfoMsg_56_1();
			msg.read(data.GetMemoryStream());
			// A type 1 reply replaces the whole bag list and marks it cached; any other type goes
			// to the equipped set and sets no flag.
			if(msg.type == 1)
			{
				Singleton<PowerMode>.Instance.UpdateAllBagData(msg.list);
				hadGetBagData = true;
			}
			else
			{				 
                Singleton<PowerMode>.Instance.UpdateEquipedPower(msg.list); 
			}
			// Item data changed, so PowerMode is flagged to recompute its tips.
			Singleton<PowerMode>.Instance.NeedReCheckTips = true;
         }

		//update powerInfo
		private void Fun_56_2(INetData data)
        {
	        PowerUpdateMsg_56_2 msg = new PowerUpdateMsg_56_2();
			msg.read(data.GetMemoryStream());
			
			//Bag update 
			Singleton<PowerMode>.Instance.UpdatePartData(msg.list);
			// isSpec adds a localized notice on top of the normal bag update.
			if(msg.isSpec)
			{				
				 MessageManager.Show(LanguageManager.GetWord("PowerControl_100"), MessageManager.ShowType.NORMAL);
			}
			Singleton<PowerMode>.Instance.NeedReCheckTips = true;

		}

		//remove Item request
		public void request3(byte repos, List<uint> list)
        {
            MemoryStream buff = Proto.Module_56.write_56_3(repos, list);
			AppNet.gameNet.send(buff);
        }

		//remove Item respone
		private void Fun_56_3(INetData data)
        {
	        PowerRemoveMsg_56_3 msg = new PowerRemoveMsg_56_3();
			msg.read(data.GetMemoryStream());
			Singleton<PowerMode>.Instance.DeletePowerData(msg);
			Singleton<PowerMode>.Instance.NeedReCheckTips = true;
		}

		//inlay Item Request From Bag
		public void request4(byte repos,uint id)
        {
            MemoryStream buff = Proto.Module_56.write_56_4(repos,id);
            AppNet.gameNet.send(buff);
        }

		//inlay Item Respone 
		private void Fun_56_4(INetData data)
        {
	        PowerInlayMsg_56_4 msg = new PowerInlayMsg_56_4();
			msg.read(data.GetMemoryStream());
			// A nonzero code is a failure: the error is shown and the method returns before
			// PowerMode is told of success.
			if (msg.code != 0)
			{
				 ErrorCodeManager.ShowError(msg. code);
				return;
            }
			Singleton<PowerMode>.Instance.embedSucced();
		}

		//oneKey inlay Request From Bag
		public void request5(byte repos)
        {
            MemoryStream buff = Proto.Module_56.write_56_5(repos);
            AppNet.gameNet.send(buff);
        }

		//oneKey inlay Response From Bag
		private void Fun_56_5(INetData data)
        {
	        PowerOneKeyInlayMsg_56_5 msg = new PowerOneKeyInlayMsg_56_5();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				 ErrorCodeManager.ShowError(msg.code);
				return;
            }
            Singleton<PowerMode>.Instance.embedAllSucced();
		}


		//eat Request From Bag
		public void request6(byte repos, uint id, List<PCustomDataType.PKeyValue> list)
        {
            MemoryStream buff = Proto.Module_56.write_56_6(repos, id, list);
            AppNet.gameNet.send(buff);
        }

		//eat Respone from bag
		private void Fun_56_6(INetData data)
        {
	        PowerEatMsg_56_6 msg = new PowerEatMsg_56_6();
			msg.read(data.GetMemoryStream());
			// Only a failure gives feedback here; a successful reply changes nothing in this
			// handler.
			if (msg.code != 0)
			{
				 ErrorCodeManager.ShowError(msg.code);
				return;
            }
		}

        /// <summary>
        /// Holds the tip choice from the most recent request7 and is read by Fun_56_7 when the
        /// reply arrives, so a later request7 replaces it before an earlier reply is handled.
        /// </summary>
        byte showTips;
		//combine Item Request From Bag
		public void request7(uint powerId, ushort num,byte _showTips = 0)
        {
	        showTips = _showTips;
			MemoryStream buff = Proto.Module_56.write_56_7(powerId, num);
            AppNet.gameNet.send(buff);
        }

		//combine Item Response From Bag
		private void Fun_56_7(INetData data)
		{
	        PowerCombineMsg_56_7 msg = new PowerCombineMsg_56_7();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				 ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// 1 and 2 select different localized messages; 0, the default, or any other value
			// shows none.
			if (showTips == 1)
			{
				 MessageManager.Show(LanguageManager.GetWord("PowerControl_200"), MessageManager.ShowType.NORMAL);
			}
			else if (showTips == 2)
			{
				 MessageManager.Show(LanguageManager.GetWord("PowerControl_300"), MessageManager.ShowType.NORMAL);
				
			}
		}
    }
}
