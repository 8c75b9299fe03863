// Replacement for NGUI written for this project: UIToggle, a checked state flipped by clicks, with a validator and change callbacks.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public delegate bool Validate(bool choice);

    public static UIToggle current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    public Validate validator;

    [SerializeField] bool mIsActive;

    public bool isChecked { get { return mIsActive; } set { Set(value); } }

    public void Set(bool state)
    {
        if (validator != null && !validator(state)) return;
        if (state == mIsActive) return;
        mIsActive = state;
        UIToggle previous = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = previous;
    }

    protected virtual void OnClick()
    {
        if (enabled) Set(!mIsActive);
    }
}
