/*
 * Wires the exchange module to the network. During listener setup it registers three command
 * handlers and immediately requests the limited-time exchange list. Each handler decodes its
 * payload into a message type and hands the result to ExchangeMode, which stores it and notifies
 * views.
 */
using Com.Game.Module.Waiting;
using com.game.module.test;
using Com.Game.Module.Role;
using Proto;
using com.game;
using com.game.Public.Message;

namespace Com.Game.Module.Exchange
{
    public class ExchangeControl : BaseControl<ExchangeControl>
    {
       
        protected override void NetListener()
        {

            AppNet.main.addCMD((0x1001), Fun_16_1);
            AppNet.main.addCMD((0x1002), Fun_16_2);
            AppNet.main.addCMD(0x333, RecevivePointInfo);
            ExchangeMode.Instance.RequestActExchange();
        }

        void Fun_16_1(com.net.interfaces.INetData data)
        {
            ExchangeInfoMsg_16_1 msg = new ExchangeInfoMsg_16_1();
            msg.read(data.GetMemoryStream());
            ExchangeMode.Instance.SetActExchanges(msg.list);
        }
        void Fun_16_2(com.net.interfaces.INetData data)
        {
            ExchangeDoMsg_16_2 msg = new ExchangeDoMsg_16_2();
            msg.read(data.GetMemoryStream());
           // The waiting overlay is closed before the result code is checked, so it goes away on
           // both error and success.
           Singleton<WaitingView>.Instance.CloseView(); 
           if(msg.code != 0)
           {
               ErrorCodeManager.ShowError(msg.code);
           }else
           {
               MessageManager.Show(LanguageManager.GetWord("ExchangeControl_100"), MessageManager.ShowType.NORMAL);
               // Only a zero code applies the exchange locally, subtracting msg.num from the
               // remaining count of the entry with msg.id.
               ExchangeMode.Instance.UpdateDoActExchange(msg.id, msg.num);
           }
        }

        void RecevivePointInfo(com.net.interfaces.INetData data)
        {
            RolePointMsg_3_51 point = new RolePointMsg_3_51();
            point.read(data.GetMemoryStream());
            ExchangeMode.Instance.SetPoint(point);
        }
    }
}
