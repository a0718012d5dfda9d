using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.UpdateAnnounce
{
    /// <summary>
    /// The update announcement the login screen fetches from the update server (ClientUpdate.domain):
    /// plain text, its first line the title and the rest the content. A text that differs from the one
    /// saved last time (kept in PlayerPrefs) is new, and only a new one opens by itself.
    /// </summary>
    public class UpdateAnnounceMode : BaseMode<UpdateAnnounceMode>
    {
        private const string SavedKey = "UpdateAnnounce";

        public string URL
        {
            get { return ClientUpdate.domain + "/announce.txt"; }
        }

        public string Title { get; private set; }

        public string Content { get; private set; }

        public bool CanShowAnnounce { get; private set; }

        public void SaveAnnounce(string text)
        {
            CanShowAnnounce = text != PlayerPrefs.GetString(SavedKey);
            PlayerPrefs.SetString(SavedKey, text);
            int end = text.IndexOf('\n');
            Title = (end < 0 ? text : text.Substring(0, end)).Trim();
            Content = end < 0 ? string.Empty : text.Substring(end + 1).Trim();
        }
    }
}
