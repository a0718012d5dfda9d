/*
 * Sends a one-id purchase request for the food shop and listens for the reply. A reply with a
 * nonzero code only shows the error, and a successful reply changes nothing here.
 */
using System.IO;
using Proto;
using com.net.interfaces;
using com.game.Public.Message;


namespace com.game.module.FoodShop
{
	public class FoodShopControl : com.game.module.test.BaseControl<FoodShopControl>
	{
		public FoodShopControl()
		{
		}

        protected override void NetListener()
        {
            AppNet.main.addCMD(29460u, Fun_115_20);
        }
        void Fun_115_20(INetData data)
        {
            CampShopBuyMsg_115_20 msg = new CampShopBuyMsg_115_20();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// The id is sent as a ushort, so callers holding wider ids must narrow them first.
        /// </summary>
        public void BuyFood( ushort id )
        {
            MemoryStream stream = Module_115.write_115_20(id);
            AppNet.gameNet.send(stream);

        }
    }

}
