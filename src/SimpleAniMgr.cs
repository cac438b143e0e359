/*
 * Plays a keyframe animation on a UI object. The frames array holds frame numbers, and the
 * position, rotation, scale and alpha arrays give the value at each keyframe. Play waits until the
 * first keyframe's frame, applies it, then steps through each later keyframe one frame at a time
 * at framesPerSecond. It can send a named message after each keyframe and restarts when loop is
 * set.
 */
using UnityEngine;
using System.Collections;

public class SimpleAniMgr : MonoBehaviour
{
    public int framesPerSecond;
    public bool autoPlay = true;

    /// <summary>
    /// A property array shorter than frames simply leaves that property untouched from that
    /// keyframe on.
    /// </summary>
    public int[] frames;
    public Vector3[] localPosition;
    public Vector3[] localEulerAngles;
    public Vector3[] localScale;
    public bool bySize;
    public float[] alpha;

    public GameObject eventReceiver;
    public string[] eventName;

    public bool loop;

    /// <summary>
    /// Base scale captured on the first Play; with bySize the scale keyframes multiply it instead
    /// of replacing it.
    /// </summary>
    private Vector3 size;

    public void Start()
    {
        if (autoPlay) Play();
    }

    public void Play()
    {
        StopAllCoroutines();

        if (framesPerSecond > 0 && frames.Length > 0)
        {
            // It is only captured once, so replaying after the animation has changed the scale
            // does not compound it.
            if (size == Vector3.zero)
            {
                size = this.transform.localScale;
            }
            StartCoroutine(PlayAnimation());
        }
    }

    private IEnumerator PlayAnimation()
    {
        yield return new WaitForSeconds(1f / framesPerSecond * frames[0]);

        UIWidget mWidget = GetComponent<UIWidget>();

        for (int i = 0; i < frames.Length; i++)
        {
            // A keyframe whose number is not above the previous one is applied at once, without
            // waiting.
            if (i == 0 || frames[i - 1] >= frames[i])
            {
                if (i < localPosition.Length) transform.localPosition = localPosition[i];
                if (i < localEulerAngles.Length) transform.localEulerAngles = localEulerAngles[i];
                if (i < localScale.Length)
                {
                    if (bySize) transform.localScale = new Vector3(size.x * localScale[i].x, size.y * localScale[i].y, size.z * localScale[i].z);
                    else transform.localScale = localScale[i];
                }
                if (i < alpha.Length)
                {
                    if (mWidget != null) mWidget.alpha = alpha[i];
                    foreach (var item in GetComponentsInChildren<UIWidget>())
                    {
                        item.alpha = alpha[i];
                    }
                }
            }
            else
            {
                for (int curFrame = frames[i - 1] + 1; curFrame <= frames[i]; curFrame++)
                {
                    // With frames {0, 15} at 30 per second, frames 1 to 15 get factors from 1/15
                    // to 1. Each is shown for 1/30 s, so the step takes half a second.
                    float factor = (float)(curFrame - frames[i - 1]) / (float)(frames[i] - frames[i - 1]);
                    if (i < localPosition.Length) transform.localPosition = Vector3.Lerp(localPosition[i - 1], localPosition[i], factor);
                    if (i < localEulerAngles.Length) transform.localEulerAngles = Vector3.Lerp(localEulerAngles[i - 1], localEulerAngles[i], factor);
                    if (i < localScale.Length)
                    {
                        if (bySize) transform.localScale = Vector3.Lerp(new Vector3(size.x * localScale[i - 1].x, size.y * localScale[i - 1].y, size.z * localScale[i - 1].z),
                            new Vector3(size.x * localScale[i].x, size.y * localScale[i].y, size.z * localScale[i].z), factor);
                        else transform.localScale = Vector3.Lerp(localScale[i - 1], localScale[i], factor);
                    }
                    if (i < alpha.Length)
                    {
                        if (mWidget != null) mWidget.alpha = Mathf.Lerp(alpha[i - 1], alpha[i], factor);
                        foreach (var item in GetComponentsInChildren<UIWidget>())
                        {
                            item.alpha = Mathf.Lerp(alpha[i - 1], alpha[i], factor);
                        }
                    }
                    yield return new WaitForSeconds(1f / framesPerSecond);
                }
            }
            if (i < eventName.Length && !string.IsNullOrEmpty(eventName[i]))
            {
                eventReceiver.SendMessage(eventName[i], this.gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }

        if (loop)
        {
            // Looping starts a fresh coroutine, which again waits frames[0] frames before the
            // first keyframe.
            StartCoroutine(PlayAnimation());
        }
    }
}
