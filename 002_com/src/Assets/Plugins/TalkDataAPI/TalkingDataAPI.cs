/*
 * Static wrappers that map game events to named statistics calls. Each method picks an API name,
 * converts int arguments to strings and forwards everything to _callStatisticAPI in a fixed order.
 */
using UnityEngine;

namespace Assets.Plugins.TalkDataAPI
{
    public class TalkingDataAPI : MonoBehaviour
    {
        public static void tkInitTalkDataSDK(string gamekey, string channelID, string platform, string serverUrl, string singeplayer)
        {
            // None of the parameters are forwarded; only the API name is passed.
            _callStatisticAPI("init");
        }

        public static void tkLogin(string user, int usertype, string serverno)
        {
            _callStatisticAPI("doUserLogin", user, usertype.ToString(), serverno);
        }

        public static void tkUserEvent(string name)
        {
            _callStatisticAPI("doGameClick", name);
        }

        public static void tkLevelUp(int level, string user, string serverno, string rolemark)
        {
            // level is converted to text and placed last, after user, server and role.
            _callStatisticAPI("doUserUpgrade", user, serverno, rolemark, level.ToString());
        }

        public static void tkSubmitOrder(string payname, string amount, string user, string serverno, string ordernumber, string level, string productdesc, string rolemark)
        {
            // The forwarded order differs from the parameter list: serverno comes before user, and
            // rolemark comes before ordernumber.
            _callStatisticAPI("doPostOrder", payname, amount, serverno, user, rolemark, ordernumber, level, productdesc);
        }

        public static void tkCreateRole(string user, string serverno, string rolemark)
        {
            _callStatisticAPI("doCreateRole", user, serverno, rolemark);
        }

        private static void _callStatisticAPI(string apiName, params object[] args)
        {
        }
    }
}
