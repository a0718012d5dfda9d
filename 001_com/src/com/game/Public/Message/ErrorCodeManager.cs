/*
 * Turns error codes from replies into player-facing messages. int and uint codes are narrowed to
 * ushort and handled by one method. Code 5 shows a confirm alert whose action closes all views and
 * opens UI guide 41, and code 4 opens the goods guide for item 900003. Every other code is looked
 * up in the error-code table and shown through MessageManager.
 */
using System.Globalization;
using com.game.Public.Confirm;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;


namespace com.game.Public.Message
{
    public class ErrorCodeManager
    {
        public const ushort ErrorCodeNoDaim = 5;
        public const ushort ErrorCodeGold = 4;
        static ClickCallback bbq;
        // Some replies carry the code as uint or int.
        public static void ShowError(uint errorCode)
        {
            // The cast keeps only the low 16 bits: 65541 becomes 5 and takes the code-5 path.
            ShowError((ushort)errorCode);
        }

        public static void ShowError(int errorCode)
        {
            // A negative int wraps in the unchecked cast: -1 becomes 65535.
            ShowError((ushort)errorCode);
        }

        public static void ShowError(ushort errorCode)
        {
            if (errorCode == ErrorCodeNoDaim)
            {
                // The confirm action closes every view before opening the guide, so the guide is
                // not stacked on other views.
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("ErrorCodeManager_100"),
                    "BUY_VIGOUR",
                    delegate
                    {
                        ViewManager.CloseAllView(false, null);
                        UIGuideConst.openByUIGuideID(41, null);
                    },
                    LanguageManager.GetWord("ErrorCodeManager_200"),
                    null,
                    LanguageManager.GetWord("ErrorCodeManager_300"));
                return;
            }
            else if (errorCode == ErrorCodeGold)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(900003u);
                return;
            }
            // The ushort is turned into the table's uint key by formatting it as invariant text
            // and parsing it back.
            SysErrorCodeVo svo = BaseDataMgr.instance.GetErrorCodeVo(uint.Parse(errorCode.ToString(CultureInfo.InvariantCulture)));
            string result = string.Empty;
            if (svo == null)
            {
                result = string.Format("Errorcode {0} is not defined", errorCode);  
            }
            else
                result = svo.desc;
                // This line is outside the else, so it runs for both the undefined-code text and a
                // table description.
                MessageManager.ShowError(result);
        }

        public static void ShowError(string result)
        {
            MessageManager.ShowError(result);
        }

        /// <summary>
        /// Returns the table description without the special cases for 4 and 5, and an empty string
        /// when the code is not defined.
        /// </summary>
        public static string GetErrorDesc(ushort errorCode)
        {
            SysErrorCodeVo svo = BaseDataMgr.instance.GetErrorCodeVo(uint.Parse(errorCode.ToString(CultureInfo.InvariantCulture)));
            if (svo== null)
            {
                return string.Empty;
            }
            return  svo.desc;
            
        }
    }
}
