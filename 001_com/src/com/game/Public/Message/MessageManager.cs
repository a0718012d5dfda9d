using UnityEngine;

namespace com.game.Public.Message
{
    /// <summary>The short messages that float over the screen; here they go to the log.</summary>
    public class MessageManager
    {
        public enum ShowType
        {
            NORMAL,
            FAST
        }

        public static void Show(string text, ShowType type = ShowType.NORMAL)
        {
            Debug.Log("[message] " + text);
        }

        public static void ShowError(string text)
        {
            Debug.LogWarning("[message] " + text);
        }
    }
}
