using System.Collections.Generic;

namespace com.game.module.test
{
    /// <summary>Something that plays and says when it ends (a coroutine task, a group of tweens).</summary>
    public interface IPlay
    {
        List<EventDelegate> OnEnd { get; }
    }
}
