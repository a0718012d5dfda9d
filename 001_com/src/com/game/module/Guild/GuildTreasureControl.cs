/*
 * Connects guild vault network traffic for command group 126 to GuildTreasureMode. NetListener
 * registers one handler per sub-command. Each handler decodes the payload into its message type
 * and passes it to the mode singleton. Each Send method writes the matching request through
 * Module_126 and sends it on the game connection. Only the challenge reply checks an error code
 * before updating the model.
 */
using System.IO;
using com.game;
using com.net;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Guild
{
     public class GuildTreasureControl : com.game.module.test.BaseControl<GuildTreasureControl>
    {

        protected override void NetListener()
        {
            // 0x7E01 to 0x7E03 carry 126 (0x7E) in the high byte and the sub-command in the low
            // byte, matching the handler names.
            AppNet.main.addCMD(0x7E01u, Fun_126_1);
            AppNet.main.addCMD(0x7E02u, Fun_126_2);
            AppNet.main.addCMD(0x7E03u, Fun_126_3);
        }

        private void Fun_126_1(INetData data)
        {
            GuildVaultInfoMsg_126_1 module_126_1 = new GuildVaultInfoMsg_126_1();
            module_126_1.read(data.GetMemoryStream());
          
            com.game.module.test.Singleton<GuildTreasureMode>.Instance.OnInfo(module_126_1);
        }

        public void Send_126_1()
        {
           
            MemoryStream stream = Module_126.write_126_1();
            AppNet.gameNet.send(stream);
           
        }

        private void Fun_126_2(INetData data)
        {
            //挑战结果
            GuildVaultSignMsg_126_2 module_126_2 = new GuildVaultSignMsg_126_2();
            module_126_2.read(data.GetMemoryStream());
            // A positive code shows the error and returns early, so OnSign and its success message
            // run only when code is not positive.
            if (module_126_2.code > 0) {
                com.game.Public.Message.ErrorCodeManager.ShowError(module_126_2.code);
                return;
            }
            com.game.module.test.Singleton<GuildTreasureMode>.Instance.OnSign(module_126_2);
        }

        public void Send_126_2()
        {
            
            MemoryStream stream = Module_126.write_126_2();
            AppNet.gameNet.send(stream);
            
        }

        private void Fun_126_3(INetData data)
        {
            //排名信息
            GuildVaultRankMsg_126_3 module_126_3 = new GuildVaultRankMsg_126_3();
            module_126_3.read(data.GetMemoryStream());
         
            com.game.module.test.Singleton<GuildTreasureMode>.Instance.OnRank(module_126_3);

        }

        public void Send_126_3()
        {
           
            MemoryStream stream = Module_126.write_126_3();
            AppNet.gameNet.send(stream);
   
        }
    }
}
