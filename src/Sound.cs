using UnityEngine;

/// <summary>
/// Background music and effects, each on its own AudioSource of the Game object. Clips load from
/// Resources/Sound by name.
/// </summary>
public class Sound : Singleton<Sound> {

	AudioSource m_bg;
	AudioSource m_effect;
	AudioSource m_always;
	AudioSource m_behind;

	protected override void Awake() {
		base.Awake ();
		m_bg = gameObject.AddComponent<AudioSource>();
		m_bg.loop = true;
		m_effect = gameObject.AddComponent<AudioSource>();
		m_always = gameObject.AddComponent<AudioSource>();
		m_always.loop = true;
		m_behind = gameObject.AddComponent<AudioSource>();
	}

	public void PlayBg(string name) {
		m_bg.clip = Load(name);
		m_bg.Play();
	}

	public void PlayEffect(string name) {
		m_effect.PlayOneShot(Load(name));
	}

	/// <summary>
	/// Loops the effect (the engine sound) until PlayEffectStop.
	/// </summary>
	public void PlayEffectAlways(string name) {
		m_always.clip = Load(name);
		m_always.Play();
	}

	public void PlayEffectStop() {
		m_always.Stop();
	}

	/// <summary>
	/// Called every frame while steering hard: a new effect starts only when the last one has ended.
	/// </summary>
	public void PlayEffectBehind(string name) {
		if (m_behind.isPlaying) return;
		m_behind.clip = Load(name);
		m_behind.Play();
	}

	AudioClip Load(string name) {
		return Resources.Load<AudioClip>("Sound/" + name);
	}
}
