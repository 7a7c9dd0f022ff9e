// Stand-in for the tween library (DG.Tweening), which no package serves: fades of UI graphics,
// scales and shakes of transforms, run over the frames with their delay, ease, From, yoyo loops
// and OnComplete. Only the calls the game's scripts make are here.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {

/// <summary>
/// Each tween registers itself when it is built, and a runner object made once steps the tweens
/// every frame. A tween eases from the value read at its first step toward its end value, or
/// shakes, until it completes.
/// </summary>
public delegate void TweenCallback();
public enum Ease { OutQuad, OutBack, InBack }
public enum LoopType { Restart, Yoyo }

public class Tweener {
	internal Object target;
	internal System.Func<Vector3> getter;
	internal System.Action<Vector3> setter;
	internal Vector3 start, end;
	internal float shake;
	float m_duration, m_delay, m_elapsed;
	bool m_started;
	int m_loops = 1;
	LoopType m_loopType;
	Ease m_ease = Ease.OutQuad;
	TweenCallback m_onComplete;

	internal Tweener(Object target, float duration, System.Func<Vector3> getter, System.Action<Vector3> setter, Vector3 end) {
		this.target = target;
		this.getter = getter;
		this.setter = setter;
		this.end = end;
		m_duration = duration;
		DOTween.Add(this);
	}

	/// <summary>Sets the end value now and tweens back to the value it had.</summary>
	public Tweener From() {
		start = end;
		end = getter();
		m_started = true;
		setter(start);
		return this;
	}
	public Tweener SetEase(Ease ease) { m_ease = ease; return this; }
	public Tweener SetDelay(float delay) { m_delay = delay; return this; }
	/// <summary>
	/// Unlike DOTween, where -1 loops forever, a negative count here ends the tween at its first
	/// step after the delay.
	/// </summary>
	public Tweener SetLoops(int loops, LoopType loopType) { m_loops = loops; m_loopType = loopType; return this; }
	public Tweener OnComplete(TweenCallback action) { m_onComplete = action; return this; }

	/// <summary>False once it has ended.</summary>
	internal bool Update(float dt) {
		if (target == null) return false;
		m_elapsed += dt;
		if (m_elapsed < m_delay) return true;
		if (!m_started) {
			start = getter();
			m_started = true;
		}
		float t = m_duration <= 0 ? m_loops : (m_elapsed - m_delay) / m_duration;
		if (t >= m_loops) {
			Complete();
			return false;
		}
		int loop = (int)t;
		float p = t - loop;
		if (m_loopType == LoopType.Yoyo && loop % 2 == 1) p = 1 - p;
		Apply(p);
		return true;
	}

	internal void Complete() {
		if (!m_started) start = getter();
		Apply(m_loopType == LoopType.Yoyo && m_loops % 2 == 0 ? 0 : 1);
		DOTween.tweens.Remove(this);
		if (m_onComplete != null) m_onComplete();
	}

	void Apply(float p) {
		if (shake > 0) {
			float s = p >= 1 ? 0 : shake * (1 - p);
			setter(start + new Vector3(UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s), 0));
			return;
		}
		float e = Eased(p);
		setter(start + (end - start) * e);
	}

	float Eased(float p) {
		const float s = 1.70158f;
		switch (m_ease) {
			case Ease.OutBack: p -= 1; return p * p * ((s + 1) * p + s) + 1;
			case Ease.InBack: return p * p * ((s + 1) * p - s);
			default: return p * (2 - p);
		}
	}
}

public static class DOTween {
	internal static List<Tweener> tweens = new List<Tweener>();
	static GameObject runner;

	internal static void Add(Tweener t) {
		if (runner == null) {
			runner = new GameObject("[DOTween]");
			Object.DontDestroyOnLoad(runner);
			runner.AddComponent<DOTweenComponent>();
		}
		tweens.Add(t);
	}

	/// <summary>Sends every tween of the target to its end, with its OnComplete.</summary>
	public static int Complete(object target) {
		List<Tweener> list = tweens.FindAll(t => t.target == (Object)target);
		foreach (Tweener t in list) t.Complete();
		return list.Count;
	}
}

/// <summary>Ticks the tweens each frame, as the library's own runner object does.</summary>
public class DOTweenComponent : MonoBehaviour {
	void Update() {
		foreach (Tweener t in DOTween.tweens.ToArray())
			if (DOTween.tweens.Contains(t) && !t.Update(Time.deltaTime)) DOTween.tweens.Remove(t);
	}
}

public static class ShortcutExtensions {
	public static Tweener DOFade(this Graphic target, float endValue, float duration) {
		return new Tweener(target, duration, () => new Vector3(target.color.a, 0, 0),
			v => target.color = new Color(target.color.r, target.color.g, target.color.b, v.x), new Vector3(endValue, 0, 0));
	}

	public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
		return new Tweener(target, duration, () => target.localScale, v => target.localScale = v, endValue);
	}

	/// <summary>
	/// This stub ignores vibrato, randomness, snapping and fadeOut, which DOTween uses. Here the
	/// object jitters on x and y only, by up to strength, and the jitter always shrinks linearly to
	/// nothing.
	/// </summary>
	public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut) {
		var t = new Tweener(target, duration, () => target.localPosition, v => target.localPosition = v, target.localPosition);
		t.shake = strength;
		return t;
	}

	public static int DOComplete(this Transform target) { return DOTween.Complete(target); }
}
}
