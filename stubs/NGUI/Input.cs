// Stand-in for the NGUI toolkit written from the game's callers: the text input field.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;
    public UILabel label;
    public int characterLimit;
    public bool isSelected;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            if (value == mValue) return;
            mValue = value;
            Run(onChange);
        }
    }

    // What typing a line and pressing Enter does.
    internal void Submit(string text)
    {
        value = text;
        Run(onSubmit);
    }

    void Run(List<EventDelegate> list)
    {
        UIInput prev = current;
        current = this;
        EventDelegate.Execute(list);
        current = prev;
    }
}
