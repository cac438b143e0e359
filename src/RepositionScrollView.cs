/*
 * Resets the linked scroll bar to its start when the object is enabled (if OnEnableReposition is
 * set) or when Reposition is called.
 */
using UnityEngine;
using System.Collections;

public class RepositionScrollView : MonoBehaviour
{
    public UIScrollBar scrollBar;
    public bool OnEnableReposition=true;
    void OnEnable()
    {
        if (OnEnableReposition)
        {
            Reposition();
        }
    }

    public void Reposition()
    {
        if (scrollBar == null)
        {
            return;
        }
        StartCoroutine(reposition());
    }

    IEnumerator reposition()
    {
        scrollBar.value = 0;
        // Zero is applied again after rendering finishes, so layout changes made later in this
        // frame don't leave the bar elsewhere.
        yield return new WaitForEndOfFrame();
        scrollBar.value = 0;
    }

}
