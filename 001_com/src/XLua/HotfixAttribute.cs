// Inside com.game.module.* the name Hotfix finds the namespace com.game.module.Hotfix before xLua's attribute
// (CS0616); this HotfixAttribute is found at that same step, so [Hotfix] there means xLua's attribute again.
namespace com.game.module
{
    public class HotfixAttribute : XLua.HotfixAttribute
    {
        public HotfixAttribute(object flag = null) : base(flag) { }
    }
}
