/*
 * Restarts a two-arrow tween animation each time ArrowAnimationFinish is called, and Awake sets
 * the label's scale tween to last as long as the second arrow's delay plus its duration.
 */
using UnityEngine;

public class LoginAnimation : MonoBehaviour
{
	public Transform label;
	public Transform Arrow1;
	public Transform Arrow2;

	void Awake()
	{
        TweenScale tween = Arrow2.GetComponent<TweenScale>();
		label.GetComponent<TweenScale>().duration = tween.duration + tween.delay;
	}

	public void ArrowAnimationFinish()
	{
		ReStartArrowAnimation();
	}

	void ReStartArrowAnimation()
	{
		// Arrow1 is reset to the from values of its tweens and then tweened over one second to
		// their to values.
		Arrow1.GetComponent<UISprite>().alpha = Arrow1.GetComponent<TweenAlpha>().from;
		Arrow1.localScale = Arrow1.GetComponent<TweenScale>().from;
		Arrow1.localPosition = Arrow1.GetComponent<TweenPosition>().from;
		TweenAlpha.Begin(Arrow1.gameObject, 1, Arrow1.GetComponent<TweenAlpha>().to);
		TweenScale.Begin(Arrow1.gameObject, 1, Arrow1.GetComponent<TweenScale>().to);
		TweenPosition.Begin(Arrow1.gameObject, 1, Arrow1.GetComponent<TweenPosition>().to);

		// Arrow2 starts fully transparent, and the generic Begin calls restart its existing tweens
		// with a one-second duration.
		Arrow2.GetComponent<UISprite>().alpha = 0;
		Arrow2.localScale = Arrow2.GetComponent<TweenScale>().from;
		Arrow2.localPosition = Arrow2.GetComponent<TweenPosition>().from;
		TweenAlpha.Begin<TweenAlpha>(Arrow2.gameObject, 1);
		TweenScale.Begin<TweenScale>(Arrow2.gameObject, 1);
		TweenPosition.Begin<TweenPosition>(Arrow2.gameObject, 1);
	}
}
