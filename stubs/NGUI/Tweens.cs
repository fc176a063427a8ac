// Stand-in for NGUI's tweens (TweenPosition, TweenScale, TweenRotation, TweenAlpha and their base
// UITweener). An enabled tween moves its value from `from` to `to` over `duration` seconds of
// Time.deltaTime; when it gets there it disables itself and sends `callWhenFinished` to
// `eventReceiver`.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	// 0 at `from`, 1 at `to`.
	float mFactor;
	bool mForward = true;

	// Starts over from the beginning of the chosen direction.
	public void Play(bool forward)
	{
		mForward = forward;
		mFactor = forward ? 0f : 1f;
		enabled = true;
	}

	// Back to the start: the value returns to `from`.
	public void Reset()
	{
		mFactor = 0f;
		mForward = true;
		Sample(0f);
	}

	void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor = Mathf.Clamp01(mFactor + (mForward ? step : -step));
		Sample(mFactor);
		if (mForward ? mFactor < 1f : mFactor > 0f) return;

		// Disabled before the receiver is told, so that the receiver may play it again.
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public class TweenRotation : UITweener
{
	// Euler angles.
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
	}
}

// Fades the widget on its object.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget == null) return;
		Color c = widget.color;
		c.a = Mathf.Lerp(from, to, factor);
		widget.color = c;
	}
}
