/*
 * Shows or hides its own GameObject through Set.
 */
using UnityEngine;

public class WindowObject : MonoBehaviour
{
    public WindowObject()
    {
    }

    public void Set(bool mValue)
    {
        gameObject.SetActive(mValue);
    }
}
