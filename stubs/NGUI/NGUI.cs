// Stand-in for the NGUI user-interface library: the widgets and tweens the game's scripts call. Nothing is drawn;
// widgets hold their values, and tweens run over the engine's simulated time.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public int fontSize = 20;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UISlider : MonoBehaviour
{
	float sliderValue = 1f;
	public float value { get { return sliderValue; } set { sliderValue = Mathf.Clamp01(value); } }
}

public class UIScrollBar : UISlider { }

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public abstract class UITweener : MonoBehaviour
{
	public float duration;
	protected float elapsed;

	protected void Restart(float seconds)
	{
		duration = seconds; elapsed = 0; enabled = true;
		Apply(seconds <= 0f ? 1f : 0f);
		if (seconds <= 0f) enabled = false;
	}
	void Update()
	{
		elapsed += Time.deltaTime;
		Apply(Mathf.Clamp01(elapsed / duration));
		if (elapsed >= duration) enabled = false;
	}
	protected abstract void Apply(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f, value = 1f;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha t = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
		UILabel label = go.GetComponent<UILabel>();
		t.from = label != null ? label.alpha : t.value;
		t.to = alpha;
		t.Restart(duration);
		return t;
	}
	protected override void Apply(float factor)
	{
		value = Mathf.Lerp(from, to, factor);
		foreach (UILabel label in GetComponents<UILabel>()) label.alpha = value;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition t = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
		t.from = go.transform.localPosition;
		t.to = pos;
		t.Restart(duration);
		return t;
	}
	protected override void Apply(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
}
