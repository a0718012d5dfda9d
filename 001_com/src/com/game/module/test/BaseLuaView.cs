/*
 * Lets Lua scripts drive views by name. A static map holds one BaseLuaView per name; OpenByLua
 * creates the view on first use and opens it, while CloseByLua and CheckIsOpened only look it up.
 * Every life-cycle override passes the view's name to the matching MyXLua call. Destroy removes
 * the name from the map, so the next OpenByLua builds a fresh instance.
 */
using System.Collections.Generic;
using com.game.module.Hotfix;

namespace com.game.module.test
{
    /// <summary>
    /// A view whose behaviour a Lua script gives: the scripts open and close it by name, each name
    /// its own view (its prefab UI/name/name.assetbundle), and each step of its life goes to the
    /// Lua function that MyXLua bridges for it.
    /// </summary>
    public class BaseLuaView : BaseView<BaseLuaView>
    {
        /// <summary>
        /// Shared by all names; an entry lives from its first open until its Destroy.
        /// </summary>
        private static readonly Dictionary<string, BaseLuaView> views = new Dictionary<string, BaseLuaView>();
        private readonly string viewName;

        public BaseLuaView()
        {
        }

        private BaseLuaView(string viewName)
        {
            this.viewName = viewName;
        }

        public override string url
        {
            // A view named Bag loads UI/Bag/Bag.assetbundle.
            get { return "UI/" + this.viewName + "/" + this.viewName + ".assetbundle"; }
        }

        public static void OpenByLua(string viewName)
        {
            BaseLuaView view;
            if (!views.TryGetValue(viewName, out view))
            {
                view = new BaseLuaView(viewName);
                views[viewName] = view;
            }
            view.OpenView();
        }

        public static void CloseByLua(string viewName)
        {
            BaseLuaView view;
            // An unknown name does nothing here, and CheckIsOpened gives false for it.
            if (views.TryGetValue(viewName, out view))
            {
                view.CloseView();
            }
        }

        public static bool CheckIsOpened(string viewName)
        {
            BaseLuaView view;
            return views.TryGetValue(viewName, out view) && view.IsOpened;
        }

        protected override void Init()
        {
            MyXLua.BaseLuaViewInit(this.viewName, this.gameObject);
        }

        protected override void HandleAfterOpenView()
        {
            MyXLua.BaseLuaViewHandleAfterOpenView(this.viewName);
        }

        protected override void HandleBeforeCloseView()
        {
            MyXLua.BaseLuaViewHandleBeforeCloseView(this.viewName);
        }

        public override void RegisterUpdateHandler()
        {
            MyXLua.BaseLuaViewRegisterUpdateHandler(this.viewName);
        }

        public override void CancelUpdateHandler()
        {
            MyXLua.BaseLuaViewCancelUpdateHandler(this.viewName);
        }

        public override void Destroy()
        {
            // Lua is told first; the entry is dropped before the base teardown runs.
            MyXLua.BaseLuaViewDestroy(this.viewName);
            views.Remove(this.viewName);
            base.Destroy();
        }
    }
}
