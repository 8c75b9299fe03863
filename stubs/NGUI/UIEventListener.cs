// Replacement for NGUI written for this project: UIEventListener and UIEventTrigger, which turn event messages into calls.
using System.Collections.Generic;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    protected virtual void OnClick() { if (onClick != null) onClick(gameObject); }
    protected virtual void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
}

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public List<EventDelegate> onPress = new List<EventDelegate>();

    protected virtual void OnClick() { EventDelegate.Execute(onClick); }
    /// <summary>
    /// A release runs nothing here; NGUI's UIEventTrigger runs its onRelease list.
    /// </summary>
    protected virtual void OnPress(bool pressed) { if (pressed) EventDelegate.Execute(onPress); }
}
