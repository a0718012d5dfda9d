using System;
using System.Runtime;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace com.game.preloader
{

    public interface IPreloader
    {
        /// <summary>
        /// Returned as an enumerator so it can run as a Unity coroutine, spreading loading over
        /// several frames.
        /// </summary>
        System.Collections.IEnumerator PreloadResource(com.game.manager.AssetBundleLoader loader);
        bool HasResource(string url);
    }
}
