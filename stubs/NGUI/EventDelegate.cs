// Stand-in for NGUI's EventDelegate: a callback kept in a list that NGUI components run (onChange, onFinished...).
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    public Callback callback;
    public bool oneShot;

    public EventDelegate(Callback call) { callback = call; }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        foreach (EventDelegate d in list)
            if (d.callback == callback) return d;
        EventDelegate added = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(added);
        return added;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev.callback, ev.oneShot); }

    public static bool Remove(List<EventDelegate> list, Callback callback) { return list.RemoveAll(d => d.callback == callback) > 0; }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray())
        {
            if (d.oneShot) list.Remove(d);
            // An exception here stops the loop, whereas NGUI catches and logs it, then runs the
            // remaining callbacks.
            if (d.callback != null) d.callback();
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list != null) foreach (EventDelegate d in list) if (d.callback != null) return true;
        return false;
    }
}
