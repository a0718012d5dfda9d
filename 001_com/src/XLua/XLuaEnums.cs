/*
 * XLua code-generation and hotfix option enums. HotfixFlag is a bit-flag set in which Stateless is
 * 0, so it is what remains when no other flag is set; LazyMemberTypes lists the member access
 * kinds.
 */
using System;

namespace XLua
{
	public enum GenFlag
	{
		No = 0,
		[Obsolete("use GCOptimizeAttribute instead")]
		GCOptimize = 1
	}

	[Flags]
	public enum HotfixFlag
	{
		Stateless = 0,
		Stateful = 1,
		ValueTypeBoxing = 2,
		IgnoreProperty = 4,
		IgnoreNotPublic = 8,
		Inline = 16,
		IntKey = 32
	}

	public enum LazyMemberTypes
	{
		Method,
		FieldGet,
		FieldSet,
		PropertyGet,
		PropertySet,
		Event
	}
}
