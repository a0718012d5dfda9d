/*
 * Declares TweenSequence, an empty class with no fields or methods.
 */
namespace Com.Game.Module.TweenManager
{
    public class TweenSequence
    {
    }
}
