using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.test
{
    /// <summary>
    /// The open views, in the order they opened. BaseView registers a view on OpenView and
    /// unregisters it on CloseView; Main calls Update on each open view every frame.
    /// </summary>
    public static class ViewManager
    {
        public static List<IView> openViewList = new List<IView>();

        /// <summary>Called whenever a view opens.</summary>
        public static OpenViewDelegate OpenviewD;

        /// <summary>True while a view that the player closes himself (a window over the scene) is open.</summary>
        public static bool hasOpen;

        public static void Register(IView view)
        {
            if (!openViewList.Contains(view))
            {
                openViewList.Add(view);
            }
            CheckOpenStateTaskImmediately();
            if (OpenviewD != null)
            {
                OpenviewD();
            }
        }

        public static void UnRegister(IView view)
        {
            openViewList.Remove(view);
            CheckOpenStateTaskImmediately();
        }

        /// <summary>Closes every open view that lets itself be closed (IsCloseCantrol), but the one given and the parts of another view (NoneLayer: their parent closes them).</summary>
        public static void CloseAllView(bool closeAll = false, IView except = null)
        {
            foreach (IView view in openViewList.ToArray())
            {
                if (view != except && (closeAll || view.IsCloseCantrol && view.layerType != ViewLayer.NoneLayer))
                {
                    view.CloseView();
                }
            }
        }

        public static void CheckOpenStateTaskImmediately()
        {
            hasOpen = openViewList.Exists(view => view.IsCloseCantrol && view.layerType >= ViewLayer.MiddleLayer && view.layerType <= ViewLayer.TopLayer);
        }

        /// <summary>Puts the open views' panels in opening order, each view's panels above those of the views opened before it.</summary>
        public static void resetAllDepth()
        {
            int depth = 0;
            foreach (IView view in openViewList)
            {
                if (view.gameObject == null)
                {
                    continue;
                }
                foreach (UIPanel panel in view.gameObject.GetComponentsInChildren<UIPanel>(true))
                {
                    panel.depth = depth + panel.depth % 100;
                }
                depth += 100;
            }
        }

        public static void EnableMainCamera(bool enable)
        {
            if (Camera.main != null)
            {
                Camera.main.enabled = enable;
            }
        }
    }
}
