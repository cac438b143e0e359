// Stand-in for the NGUI toolkit written from the game's callers: the NGUITools helpers.
using UnityEngine;

public static class NGUITools
{
    // Nothing is hit-tested, so a widget needs no collider.
    public static void AddWidgetCollider(GameObject go)
    {
    }

    // The T on go or its nearest ancestor, never adding one.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T c = Existing<T>(t.gameObject);
            if (c != null) return c;
        }
        return null;
    }

    // The T on go if it has one (GetComponent would add one).
    internal static T Existing<T>(GameObject go) where T : Component
    {
        foreach (T c in go.transform.GetComponentsInChildren<T>())
        {
            if (c.gameObject == go) return c;
        }
        return null;
    }
}
