// Stand-in for the NGUI toolkit written from the game's callers: NGUI's side of the engine stand-in's console
// (the current button while a line clicks, the `input` line, and what `show` prints for each widget).
using System.Runtime.CompilerServices;
using UnityEngine;

static class NGUIConsole
{
#pragma warning disable CA2255 // registering with the engine when the game's assembly loads is the point
    [ModuleInitializer]
#pragma warning restore CA2255
    internal static void Init()
    {
        Engine.Clicking += Clicking;
        Engine.Commands["input"] = Input;
        Engine.RegisterState(typeof(UILabel), c => Quote(((UILabel)c).text));
        Engine.RegisterState(typeof(UISprite), c => ((UISprite)c).spriteName);
        Engine.RegisterState(typeof(UIInput), c => Quote(((UIInput)c).value));
        Engine.RegisterState(typeof(UIToggle), c => ((UIToggle)c).value ? "on" : "off");
        Engine.RegisterState(typeof(UIButton), c => ((UIButton)c).isEnabled ? "enabled" : "disabled");
        Engine.RegisterState(typeof(UITextList), c => LastLines(((UITextList)c).lines));
        // Instantiate copies a widget's callbacks, aimed at the copy's scripts.
        Engine.RegisterCopy(typeof(EventDelegate), (d, remap) => new EventDelegate((MonoBehaviour)remap(((EventDelegate)d).target), ((EventDelegate)d).methodName));
    }

    // A console click makes the object the current button, as a touch would.
    static void Clicking(GameObject go)
    {
        UIButton.current = go != null ? go.GetComponent<UIButton>() : null;
        UIEventTrigger.current = go != null ? go.GetComponent<UIEventTrigger>() : null;
        UIToggle.current = go != null ? NGUITools.Existing<UIToggle>(go) : null;
        UIInput.current = go != null ? NGUITools.Existing<UIInput>(go) : null;
    }

    // input <path> <text>: types the text into the object's UIInput and submits it.
    static void Input(string args)
    {
        string text;
        GameObject go = Engine.SplitPath(args, out text);
        if (go == null) Engine.Output("no object " + args);
        else go.GetComponent<UIInput>().Submit(text);
    }

    static string LastLines(System.Collections.Generic.List<string> lines)
    {
        int n = System.Math.Min(5, lines.Count);
        return string.Join(" | ", lines.GetRange(lines.Count - n, n));
    }

    static string Quote(string s)
    {
        return "\"" + s.Replace("\n", "\\n") + "\"";
    }
}
