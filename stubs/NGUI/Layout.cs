// Stand-in for the NGUI toolkit written from the game's callers: grids, tables, scroll views and panels (nothing is laid out on screen).
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    bool mReposition;

    public bool repositionNow
    {
        set { mReposition = value; }
    }

    public void Reposition()
    {
        mReposition = false;
    }

    void Update()
    {
        if (mReposition) Reposition();
    }
}

public class UITable : MonoBehaviour
{
    public void Reposition()
    {
    }
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition()
    {
    }
}

public class UIScrollBar : MonoBehaviour
{
    public float value;
}

public class UIPanel : MonoBehaviour
{
    public int depth;
}
