/*
 * Reads and writes one member of any target object through untyped object values.
 */
namespace FastDynamicMemberAccessor
{
	public interface IMemberAccessor
	{
		object Get(object target);

		void Set(object target, object value);
	}
}
