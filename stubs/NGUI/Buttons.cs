// Stand-in for the NGUI toolkit written from the game's callers: buttons, toggles and their event delegates.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    Callback mCall;
    MonoBehaviour mTarget;
    string mMethodName;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        mCall = call;
        mTarget = call.Target as MonoBehaviour;
        mMethodName = call.Method.Name;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public MonoBehaviour target
    {
        get { return mTarget; }
        set
        {
            mTarget = value;
            mCall = null;
        }
    }

    public string methodName
    {
        get { return mMethodName; }
        set
        {
            mMethodName = value;
            mCall = null;
        }
    }

    // Runs a callback list; the list may change while it runs.
    internal static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
        {
            if (d != null) d.Execute();
        }
    }

    void Execute()
    {
        if (mCall != null)
        {
            if (mTarget == null && mCall.Target is MonoBehaviour) return;
            mCall();
            return;
        }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
        for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            // Only parameterless methods are found here, whereas NGUI's EventDelegate can also
            // call methods that take parameters, filled from its parameter list.
            MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
            if (m != null)
            {
                m.Invoke(mTarget, null);
                return;
            }
        }
    }
}

public class UIButton : MonoBehaviour
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    /// <summary>
    /// This is a plain flag here, whereas in NGUI isEnabled is a property that follows the button's
    /// collider and switches the button's state when it is set.
    /// </summary>
    public bool isEnabled = true;

    void OnClick()
    {
        if (!enabled || !isEnabled) return;
        UIButton prev = current;
        current = this;
        EventDelegate.Execute(onClick);
        current = prev;
    }
}

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target { get; set; }
    public string functionName;

    void OnClick()
    {
        if (!enabled || string.IsNullOrEmpty(functionName)) return;
        GameObject go = target != null ? target : gameObject;
        go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public class UIEventTrigger : MonoBehaviour
{
    public static UIEventTrigger current;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (!enabled) return;
        UIEventTrigger prev = current;
        current = this;
        EventDelegate.Execute(onClick);
        current = prev;
    }
}

public class UIToggle : MonoBehaviour
{
    static List<UIToggle> sActive = new List<UIToggle>();
    public static UIToggle current;
    // Toggles sharing a non-zero group are exclusive (radio buttons).
    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool mValue;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mValue : startsActive; }
        set
        {
            // Setting false always reaches Set here, even for a grouped toggle, whereas NGUI
            // ignores false on a grouped toggle unless optionCanBeNone is set.
            if (mStarted) Set(value);
            else startsActive = value;
        }
    }

    void Set(bool state)
    {
        if (state == mValue) return;
        if (state && group != 0)
        {
            foreach (UIToggle t in sActive.ToArray())
            {
                if (t != this && t.group == group) t.value = false;
            }
        }
        mValue = state;
        UIToggle prev = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = prev;
    }

    void OnEnable()
    {
        sActive.Add(this);
    }

    void OnDisable()
    {
        sActive.Remove(this);
    }

    void Start()
    {
        mStarted = true;
        Set(startsActive);
    }

    void OnClick()
    {
        if (!enabled) return;
        if (group != 0 && value) return;
        value = !value;
    }
}
