// Replacement for NGUI written for this project: EventDelegate, the callback lists of buttons, toggles and tweens.
using System.Collections.Generic;

/// <summary>
/// Unlike NGUI's EventDelegate, this one holds only a bare callback: it has no one-shot flag, no
/// parameters, and no target or method name saved by the Inspector.
/// </summary>
public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }

    public bool Execute()
    {
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
            if (del != null) del.Execute();
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        foreach (EventDelegate del in list)
            if (del != null && del.mCallback == callback) return del;
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null || ev == null) return;
        foreach (EventDelegate del in list)
            if (del == ev || (del != null && del.mCallback == ev.mCallback)) return;
        list.Add(ev);
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return;
        list.Clear();
        list.Add(new EventDelegate(callback));
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        int index = list.FindIndex(del => del != null && del.mCallback == callback);
        if (index < 0) return false;
        list.RemoveAt(index);
        return true;
    }
}
