/*
 * Downloads announcement text from the URL held by UpdateAnnounceMode in a coroutine, stores it in
 * that mode, then shows it through UpdateAnnounceView if the mode allows.
 */
using com.game.module.test;
using System.Collections;
using UnityEngine;

namespace Com.Game.Module.UpdateAnnounce
{
    public class UpdateAnnounceControl : BaseControl<UpdateAnnounceControl>
    {
        public void GetAnnounce()
        {
			CoroutineManager.StartCoroutine(RequestServerInfo(Singleton<UpdateAnnounceMode>.Instance.URL), true);
        }

        public void ShowAnnounce(bool bClick)
        {
            // A click shows the window regardless of CanShowAnnounce; the automatic call after
            // download passes false and respects it.
            if (bClick || Singleton<UpdateAnnounceMode>.Instance.CanShowAnnounce)
            {
                Singleton<UpdateAnnounceView>.Instance.ShowWindow(Singleton<UpdateAnnounceMode>.Instance.Title, Singleton<UpdateAnnounceMode>.Instance.Content);
            }
        }

        private IEnumerator RequestServerInfo(string url)
		{
			var request = new WWW(url);
			yield return request;
			// On a request error nothing is stored or shown.
			if (request.error == null)
			{
				string result = request.text;
				Singleton<UpdateAnnounceMode>.Instance.SaveAnnounce(result);
                request.Dispose();

                ShowAnnounce(false);
            }
		}
	}
}
