/*
 * Decodes the server replies for buying equipment sets and switching the active set. A nonzero
 * code shows an error and stops; otherwise the result goes to EquipSetMode.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;

namespace Com.Game.Module.Role
{
    class EquipSetControl : BaseControl<EquipSetControl>
    {
        protected override void NetListener()
        {
        }

        private void Fun_5_33(INetData data)
        {
            // Closed before decoding, so the waiting view goes away on failure too.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            Proto.GoodsBuyEquipSetMsg_5_33 msg = new Proto.GoodsBuyEquipSetMsg_5_33();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<EquipSetMode>.Instance.OnBuyEquipSet(msg.setList);
        }

        private void Fun_5_32(INetData data)
        {
            Proto.GoodsSwitchEquipMsg_5_32 msg = new Proto.GoodsSwitchEquipMsg_5_32();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<EquipSetMode>.Instance.OnSwitchEquip(msg.set);
        }

        public void BuyEquipSet()
        {
        }

        public void SwitchEquip(byte set)
        {
        }
    }
}
