// Stand-in for the Unity engine's screen and touch input: the console, written from the game's callers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal static bool quitting;
        private static volatile bool inputEnded;
        private static double waitUntil;
        private static readonly Dictionary<Type, Func<Component, string>> states = new Dictionary<Type, Func<Component, string>>();
        private static readonly Dictionary<string, Type> scripts = new Dictionary<string, Type>();

        // Console commands added by others (e.g. "input"): the first word, then the rest of the line.
        public static readonly Dictionary<string, Action<string>> Commands = new Dictionary<string, Action<string>>();

        // Called with the clicked object before a click is dispatched, and with null after it.
        public static Action<GameObject> Clicking;

        // What `show` prints for a component of the type (or a subclass).
        public static void RegisterState(Type type, Func<Component, string> state)
        {
            states[type] = state;
        }

        // Prints a label's new text when its object is active in the hierarchy (called by the NGUI stand-in).
        public static void Label(Component label, string text)
        {
            if (label is null || label.destroyed || label.go is null || !label.go.activeInHierarchy)
                return;
            Print("label " + PathOf(label.go) + " = " + (text ?? "").Replace("\n", "\\n"));
        }

        // Splits "<path> <rest>": a quoted path, else the longest prefix naming an existing object.
        public static GameObject SplitPath(string args, out string rest)
        {
            args = args.Trim();
            rest = "";
            if (args.StartsWith("\""))
            {
                int end = args.IndexOf('"', 1);
                if (end < 0)
                    end = args.Length;
                rest = end + 1 < args.Length ? args.Substring(end + 1).Trim() : "";
                return Lookup(args.Substring(1, end - 1), false);
            }
            for (int i = args.Length; i > 0; i = args.LastIndexOf(' ', i - 1))
            {
                var go = Lookup(args.Substring(0, i), false);
                if (go is not null)
                {
                    rest = i < args.Length ? args.Substring(i + 1) : "";
                    return go;
                }
                if (i == 0)
                    break;
            }
            rest = args;
            return null;
        }

        // One console line: click, show, wait, quit, or a registered command.
        public static void Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                return;
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp);
            string args = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            Action<string> command;
            try
            {
                if (cmd == "click")
                    Click(args);
                else if (cmd == "show")
                    Show(args);
                else if (cmd == "wait")
                    waitUntil = Time.now + double.Parse(args, CultureInfo.InvariantCulture);
                else if (cmd == "quit")
                    Quit();
                else if (Commands.TryGetValue(cmd, out command))
                    command(args);
                else
                    Print("unknown command " + cmd);
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        // Real time: reads console lines (from input, default stdin) between frames until quit or the end of input.
        public static void Run(TextReader input = null)
        {
            input = input ?? Console.In;
            var lines = new ConcurrentQueue<string>();
            var reader = new Thread(() =>
            {
                string l;
                while ((l = input.ReadLine()) != null)
                    lines.Enqueue(l);
                inputEnded = true;
            });
            reader.IsBackground = true;
            reader.Start();
            var clock = Stopwatch.StartNew();
            double last = 0;
            while (!quitting)
            {
                string line;
                while (!quitting && Time.now >= waitUntil && lines.TryDequeue(out line))
                    Execute(line);
                if (quitting)
                    break;
                if (inputEnded && lines.IsEmpty && Time.now >= waitUntil)
                {
                    Quit();
                    break;
                }
                double now = clock.Elapsed.TotalSeconds;
                Step((float)(now - last));
                last = now;
                // A target of zero or below falls back to 30 frames a second here, whereas Unity
                // reads -1 as the platform's default rate.
                int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
                double sleep = 1000.0 / fps - (clock.Elapsed.TotalSeconds - now) * 1000;
                if (sleep > 0)
                    Thread.Sleep((int)sleep);
            }
        }

        // click <path> [Script.Method]: OnClick to the object, or Script.Method on the nearest Script above it
        // (else the first active one), as a prefab's button wiring would.
        private static void Click(string args)
        {
            string method = null;
            int sp = args.LastIndexOf(' ');
            if (sp > 0 && Regex.IsMatch(args.Substring(sp + 1), @"^\w+\.\w+$"))
            {
                method = args.Substring(sp + 1);
                args = args.Substring(0, sp).Trim();
            }
            var go = Lookup(args.Trim('"'), true);
            if (!go.activeInHierarchy)
            {
                Print("inactive " + PathOf(go));
                return;
            }
            Clicking?.Invoke(go);
            try
            {
                if (method is null)
                    go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
                else
                    CallScript(go, method.Substring(0, method.IndexOf('.')), method.Substring(method.IndexOf('.') + 1));
            }
            finally
            {
                Clicking?.Invoke(null);
            }
        }

        private static void CallScript(GameObject go, string script, string method)
        {
            var type = ScriptType(script);
            if (type is null)
            {
                Print("no script " + script);
                return;
            }
            MonoBehaviour target = null;
            for (var t = go.transform; t is not null && target is null; t = t.mParent)
                target = t.go.Find(type) as MonoBehaviour;
            target = target ?? Object.FindObjectOfType(type) as MonoBehaviour;
            if (target is null)
                Print("no active " + script);
            else if (!Send(target, method, go))
                Print("no method " + script + "." + method);
        }

        private static Type ScriptType(string name)
        {
            Type found;
            if (scripts.TryGetValue(name, out found))
                return found;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (System.Reflection.ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (var t in types)
                    if (t is not null && t.Name == name && typeof(MonoBehaviour).IsAssignableFrom(t))
                        found = t;
            }
            if (found is not null)
                scripts[name] = found;
            return found;
        }

        // show [path]: the active hierarchy with each component's state, marking what is scaled to nothing.
        private static void Show(string args)
        {
            if (args.Length == 0)
            {
                foreach (var root in roots.ToArray())
                    if (root.mActive)
                        ShowTree(root, 0);
                return;
            }
            var go = Lookup(args.Trim('"'), false);
            if (go is null)
                Print("no object " + args);
            else if (!go.activeInHierarchy)
                Print(PathOf(go) + " (inactive)");
            else
                ShowTree(go, 0);
        }

        private static void ShowTree(GameObject go, int depth)
        {
            var line = depth == 0 ? PathOf(go) : new string(' ', depth * 2) + go.mName;
            // Scaled to nothing (how the game hides a badge): active, but not seen.
            if (go.transform.localScale.x == 0 || go.transform.localScale.y == 0)
                line += " (scale 0)";
            foreach (var c in go.comps)
            {
                if (c is Transform)
                    continue;
                line += " [" + c.GetType().Name;
                for (var t = c.GetType(); t is not null; t = t.BaseType)
                {
                    Func<Component, string> state;
                    if (states.TryGetValue(t, out state))
                    {
                        line += " " + state(c);
                        break;
                    }
                }
                if (c is Behaviour b && !b.mEnabled)
                    line += " off";
                line += "]";
            }
            Print(line);
            foreach (var child in go.transform.children.ToArray())
                if (child.go.mActive)
                    ShowTree(child.go, depth + 1);
        }
    }
}
