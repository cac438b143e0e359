// Stand-in for the NGUI toolkit written from the game's callers: a scrolling text list that keeps its last lines.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
    const int MaxLines = 50;
    internal readonly List<string> lines = new List<string>();

    public void Add(string text)
    {
        lines.Add(text);
        if (lines.Count > MaxLines) lines.RemoveAt(0);
        // The list's label shows the new line.
        Engine.Label(this, text);
    }
}
