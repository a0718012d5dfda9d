// Stand-in for the vp_Timer utility: runs callbacks after a delay, as often as asked, on the engine stand-in's frame loop.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scheduled events live in one static list run by a single runner object marked DontDestroyOnLoad;
/// reusing a Handle cancels its earlier event, CancelAll matches by method name, and each due event
/// is moved on by its interval or removed before its callback runs, so a count below 2 runs once.
/// </summary>
public class vp_Timer : MonoBehaviour
{
    public delegate void Callback();
    public delegate void ArgCallback(object args);

    // Follows one scheduled callback; Cancel stops it.
    public class Handle
    {
        internal Event Scheduled;

        public void Cancel()
        {
            if (Scheduled != null) events.Remove(Scheduled);
            Scheduled = null;
        }
    }

    internal class Event
    {
        public System.Delegate Callback;
        public object Arguments;
        public float Due;
        public float Interval;
        public int IterationsLeft;
        public Handle Handle;
    }

    static readonly List<Event> events = new List<Event>();
    static vp_Timer runner;

    public static void In(float delay, Callback callback, Handle timerHandle = null) { Schedule(delay, callback, null, 1, delay, timerHandle); }

    public static void In(float delay, Callback callback, int iterations, Handle timerHandle = null) { Schedule(delay, callback, null, iterations, delay, timerHandle); }

    public static void In(float delay, Callback callback, int iterations, float interval, Handle timerHandle = null) { Schedule(delay, callback, null, iterations, interval, timerHandle); }

    public static void In(float delay, ArgCallback callback, object arguments, Handle timerHandle = null) { Schedule(delay, callback, arguments, 1, delay, timerHandle); }

    public static void In(float delay, ArgCallback callback, object arguments, int iterations, Handle timerHandle = null) { Schedule(delay, callback, arguments, iterations, delay, timerHandle); }

    public static void In(float delay, ArgCallback callback, object arguments, int iterations, float interval, Handle timerHandle = null) { Schedule(delay, callback, arguments, iterations, interval, timerHandle); }

    // Cancels every scheduled callback whose method has this name.
    public static void CancelAll(string methodName) { events.RemoveAll(e => e.Callback.Method.Name == methodName && Unbind(e)); }

    public static bool Contains(string methodName) { return events.Exists(e => e.Callback.Method.Name == methodName); }

    static bool Unbind(Event e)
    {
        if (e.Handle != null && e.Handle.Scheduled == e) e.Handle.Scheduled = null;
        return true;
    }

    static void Schedule(float delay, System.Delegate callback, object arguments, int iterations, float interval, Handle handle)
    {
        if (callback == null) return;
        if (runner == null)
        {
            GameObject go = new GameObject("vp_Timer");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<vp_Timer>();
        }
        Event e = new Event { Callback = callback, Arguments = arguments, Due = Time.time + delay, Interval = interval, IterationsLeft = iterations, Handle = handle };
        if (handle != null)
        {
            handle.Cancel();
            handle.Scheduled = e;
        }
        events.Add(e);
    }

    void Update()
    {
        foreach (Event e in events.ToArray())
        {
            if (e.Due > Time.time || !events.Contains(e)) continue;
            if (--e.IterationsLeft > 0) e.Due += e.Interval;
            else
            {
                events.Remove(e);
                Unbind(e);
            }
            if (e.Callback is Callback plain) plain();
            else ((ArgCallback)e.Callback)(e.Arguments);
        }
    }
}
