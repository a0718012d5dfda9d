/*
 * Registers handlers for three server messages and applies each decoded message to the FameModel
 * singleton or to a player's title. The point message stores the new total, then raises update
 * code 1 and refreshes the tips. The upgrade message shows the error for a nonzero code; otherwise
 * it refreshes the tips and raises code 2. The title message sets the title id on the local player
 * when the id matches, or else on a known other player, and then has that object refresh its title
 * display.
 */
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;


namespace Assets.Scripts.com.game.module.Role.Fame
{
    public class FameControl : BaseControl<FameControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(ProtoFactory.FamePointMsg_84_1, Fun_84_1);
            AppNet.main.addCMD(ProtoFactory.FameUpgradeMsg_84_2, Fun_84_2);
            AppNet.main.addCMD(ProtoFactory.FameUpdateLvlMsg_84_3, Fun_84_3);
        }
		
		//积分变动[84-1]
		public void Fun_84_1(INetData data)
		{
			FamePointMsg_84_1 proto = new FamePointMsg_84_1();
			proto.read(data.GetMemoryStream());
		    // The point is stored before DataUpdate(1) so that listeners read the new total.
		    Singleton<FameModel>.Instance.MyPoint = proto.point;
            Singleton<FameModel>.Instance.DataUpdate(1);
		    Singleton<FameModel>.Instance.updateShowTips();
		}
		
		//显示勾选[84-2]
		public void Fun_84_2(INetData data)
		{
			FameUpgradeMsg_84_2 proto = new FameUpgradeMsg_84_2();
			proto.read(data.GetMemoryStream());
				
            if (proto.code != 0)
            {
                ErrorCodeManager.ShowError(proto.code);
                return;
            }else
            {
                Singleton<FameModel>.Instance.updateShowTips();
                Singleton<FameModel>.Instance.DataUpdate(2);
            }
		}
		
		//修改称号[84-3]
		public void Fun_84_3(INetData data)
		{
			FameUpdateLvlMsg_84_3 proto = new FameUpdateLvlMsg_84_3();
			proto.read(data.GetMemoryStream());
  
		    if (proto.id==MeVo.instance.Id)
		    {
                MeVo.instance.FameTitleId = proto.lvl;
                MeVo.instance.UpdateTitleInfo();
            }
		    else
		    {
		        // A player not known locally gives null and the update is skipped.
		        PlayerVo playerVo = PlayerMgr.instance.getPlayer(proto.id);
		        if (playerVo == null)
		        {
		            return;
		        }
		        playerVo.FameTitleId = proto.lvl;
                playerVo.UpdateTitleInfo();
		    }
		}

    }
}
