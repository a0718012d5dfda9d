/*
 * Handles the network side of the equipment swap. Reborn builds a request with
 * Module_14.write_14_19 and sends it. Fun_14_19 is registered for command 3603 and reads the
 * reply.
 */
using System.IO;
using Proto;
using com.game.module.test;
using com.game;
using Com.Game.Module.Waiting;
using com.net;
using com.game.Public.Message;
using XLua;
using com.net.interfaces;


namespace game.module.Alchemy.Reborn
{
    [Hotfix(HotfixFlag.Stateless)]
	class RebornControl : BaseControl<RebornControl>
	{	
        public RebornControl()
		{
		
		}

		override protected void NetListener()
		{
			AppNet.main.addCMD(3603, Fun_14_19);
		}

        public void Fun_14_19(INetData receiveData)
		{
			// The waiting view opened by RebornView.Reborn is closed on every reply, whether it
			// succeeds or fails.
			Singleton<WaitingView>.Instance.CloseView();
			SmeltTransMsg_14_19 vo = new SmeltTransMsg_14_19();
			vo.read(receiveData.GetMemoryStream());
		    
			// A non-zero code shows its error and returns, so RebornMode only hears about
			// successful swaps.
			if (vo.code != 0)
			{
				ErrorCodeManager.ShowError(vo.code);
				return;
			}
            Singleton<RebornMode>.Instance.OnReborn(vo.equipId);
		}

        public void Reborn(uint equipId1, uint equipId2, byte attr_equip)
        {
            MemoryStream re = Module_14.write_14_19(equipId1, equipId2, attr_equip);
            AppNet.gameNet.send(re);
        }
	}
}
