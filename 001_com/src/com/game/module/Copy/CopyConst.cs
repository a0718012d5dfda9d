/*
 * Declares an empty internal class with no members.
 */
namespace Com.Game.Module.Copy
{
    internal class CopyConst
    {
    }
}
