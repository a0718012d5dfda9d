/*
 * XLua-hotfixable holder of the iOS bundle version as a string constant.
 */
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public static class IOSVersion
{
	public const string IOS_BUNDLE_VERSION = "v1.0.4";
}
