using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays effect sounds and the background music from clips under Resources/Sound. Each effect
/// name gets its own child AudioSource, so it can be stopped or paused by name.
/// </summary>
public class SoundMgr : SingleTon<SoundMgr>
{
	bool m_b_sound_on = true;
	bool m_b_bgm_on = true;
	float m_f_sound_vol = 1f;
	float m_f_bgm_vol = 1f;

	Dictionary<string, AudioSource> m_d_sounds = new Dictionary<string, AudioSource>();
	AudioSource m_bgm;

	void Awake()
	{
		// The settings are applied once from GlobalApp, so this object must outlive level loads.
		DontDestroyOnLoad(gameObject);
	}

	AudioSource GetSource(string name)
	{
		AudioSource src = null;
		if (m_d_sounds.TryGetValue(name, out src) && src != null)
			return src;

		AudioClip clip = Resources.Load("Sound/" + name) as AudioClip;
		if (clip == null)
		{
			Debug.LogWarning("SoundMgr, no sound clip: " + name);
			return null;
		}

		GameObject go = new GameObject(name);
		go.transform.parent = transform;
		src = go.AddComponent<AudioSource>();
		src.playOnAwake = false;
		src.clip = clip;
		m_d_sounds[name] = src;
		return src;
	}

	/// <summary>
	/// f_delay is in seconds. Nothing plays while sound is off.
	/// </summary>
	public void PlaySound(string name, float f_delay = 0f)
	{
		if (!m_b_sound_on)
			return;

		AudioSource src = GetSource(name);
		if (src == null)
			return;

		src.volume = m_f_sound_vol;
		if (f_delay > 0f)
			src.PlayDelayed(f_delay);
		else
			src.Play();
	}

	public void PlaySound3DAtTransform(string name, Transform tf)
	{
		if (!m_b_sound_on)
			return;

		AudioSource src = GetSource(name);
		if (src == null)
			return;

		src.transform.position = tf.position;
		src.volume = m_f_sound_vol;
		src.Play();
	}

	public void StopSound(string name)
	{
		AudioSource src = null;
		if (m_d_sounds.TryGetValue(name, out src) && src != null)
			src.Stop();
	}

	public void PauseSound(string name)
	{
		AudioSource src = null;
		if (m_d_sounds.TryGetValue(name, out src) && src != null)
			src.Pause();
	}

	public void PlayBgm(string name)
	{
		AudioClip clip = Resources.Load("Sound/" + name) as AudioClip;
		if (clip == null)
		{
			Debug.LogWarning("SoundMgr, no bgm clip: " + name);
			return;
		}

		if (m_bgm == null)
		{
			m_bgm = gameObject.AddComponent<AudioSource>();
			m_bgm.playOnAwake = false;
			m_bgm.loop = true;
		}
		m_bgm.Stop();
		m_bgm.clip = clip;
		m_bgm.volume = m_f_bgm_vol;
		// The clip is kept while music is off, so turning it on resumes this track.
		if (m_b_bgm_on)
			m_bgm.Play();
	}

	public void StopBgm()
	{
		if (m_bgm == null)
			return;
		m_bgm.Stop();
		// Dropping the clip keeps SetBgmOn(true) from restarting music that was stopped on purpose.
		m_bgm.clip = null;
	}

	public void SetSoundOn(bool b)
	{
		m_b_sound_on = b;
		if (b)
			return;

		foreach (AudioSource src in m_d_sounds.Values)
		{
			if (src != null)
				src.Stop();
		}
	}

	public void SetBgmOn(bool b)
	{
		m_b_bgm_on = b;
		if (m_bgm == null || m_bgm.clip == null)
			return;

		if (!b)
			m_bgm.Stop();
		else if (!m_bgm.isPlaying)
			m_bgm.Play();
	}

	public void SetSoundVolume(float f)
	{
		m_f_sound_vol = f;
		foreach (AudioSource src in m_d_sounds.Values)
		{
			if (src != null)
				src.volume = f;
		}
	}

	public void SetBgmVolume(float f)
	{
		m_f_bgm_vol = f;
		if (m_bgm != null)
			m_bgm.volume = f;
	}
}
