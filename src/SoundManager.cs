/*
 * Plays sound effects and background music through fixed AudioSources. One-shot effects go through
 * m_Sound_One, and an optional CSoundVerify cooldown per effect blocks replays while its timer
 * runs. Three loop sources count requests so a loop stops only when its last user releases it.
 * Music changes go through IAudioFade; ISoundsFade silences effects during a scene switch, and
 * SetDefaulVolume restores them.
 */
using System.Collections;using System.Collections.Generic;using UnityEngine;

[System.Serializable]
public class CSound
{
	[HideInInspector]
	public string _name;
	public ESound _sound;
	public AudioClip _audioClip;
}

[System.Serializable]
public class CMusic
{
	public EMusic _music;
	public AudioClip _musicClip;
}

[System.Serializable]
public class CSoundVerify
{
	public ESound _sound;
	public float _delay;
	[HideInInspector]
	public CTimer _t_delay;
	/// <summary>
	/// Must run (via Initwake) before LateUpdate or PlaySound read the timer.
	/// </summary>
	public void Init()
	{
		_t_delay = new CTimer(_delay, false);
	}
}

[ExecuteInEditMode]
public class SoundManager : MonoBehaviour {

	public static SoundManager insta;

	public bool b_rename = false;

	public AudioSource m_Music;

	public AudioSource m_Sound_One;
	public AudioSource m_Sound_Loop; private int i_Sound_Loop_try = 0;
	public AudioSource m_Sound_Loop_2; private int i_Sound_Loop_2_try = 0;
	public AudioSource m_Sound_Loop_3; private int i_Sound_Loop_3_try = 0;

	public float time_fade_music = 0.75f;
	public float time_fade_sound = 0.25f;

	private List<AudioClip> m_tracks = new List<AudioClip>();
	private int i_fade_count = 0;

	public List<AudioSource> m_AudioSources = new List<AudioSource>();

	public CMusic[] m_music;

	public CSound[] m_sounds;

	public CSoundVerify[] m_VerifySounds;

	/// <summary>
	/// Called by Scene_Manager during startup rather than from Awake, and it also sets insta.
	/// </summary>
	public void Initwake () {
		insta = this;

		for(int i = 0; i < m_VerifySounds.Length; i++)
		{
			m_VerifySounds[i].Init();
		}
	}
	
	public void PlaySound(AudioClip _sound){
		if (_sound != null) {
			m_Sound_One.PlayOneShot (_sound);
		}
	}

	/// <summary>
	/// The count rises on every call, even when already playing, while the clip is changed only
	/// when the source is idle. Example: two callers start it, so the count is 2. The first
	/// StopSoundLoop leaves 1 and the loop plays on; the second reaches 0 and stops it.
	/// </summary>
	public void PlaySoundLoop(AudioClip _sound)
	{
		i_Sound_Loop_try++;
		if (m_Sound_Loop.isPlaying) {
			return;
		}

		m_Sound_Loop.enabled = false;

		m_Sound_Loop.clip = _sound;

		m_Sound_Loop.enabled = true;
	}

	public void StopSoundLoop()
	{
		i_Sound_Loop_try--;
		// The loop stops only when no request remains. SetDefaulVolume resets the counters on each
		// scene switch.
		if (!m_Sound_Loop.isPlaying || i_Sound_Loop_try > 0) {
			return;
		}

		m_Sound_Loop.enabled = false;
		m_Sound_Loop.clip = null;
	}



	public void PlaySoundLoop_2(AudioClip _sound)
	{
		i_Sound_Loop_2_try++;
		if (m_Sound_Loop_2.isPlaying) {
			return;
		}
		
		m_Sound_Loop_2.enabled = false;
		
		m_Sound_Loop_2.clip = _sound;
		
		m_Sound_Loop_2.enabled = true;
	}
	
	public void StopSoundLoop_2()
	{
		i_Sound_Loop_2_try--;
		if (!m_Sound_Loop_2.isPlaying || i_Sound_Loop_2_try > 0) {
			return;
		}
		
		m_Sound_Loop_2.enabled = false;
		m_Sound_Loop_2.clip = null;
	}



	public void PlaySoundLoop_3(AudioClip _sound)
	{
		i_Sound_Loop_3_try++;
		if (m_Sound_Loop_3.isPlaying) {
			return;
		}
		
		m_Sound_Loop_3.enabled = false;
		
		m_Sound_Loop_3.clip = _sound;
		
		m_Sound_Loop_3.enabled = true;
	}
	
	public void StopSoundLoop_3()
	{
		i_Sound_Loop_3_try--;
		if (!m_Sound_Loop_3.isPlaying || i_Sound_Loop_3_try > 0) {
			return;
		}
		
		m_Sound_Loop_3.enabled = false;
		m_Sound_Loop_3.clip = null;
	}

	/// <summary>
	/// Advances only running cooldown timers, using Find.dt.
	/// </summary>
	void LateUpdate()
	{
			float _time = Find.dt;
			for(int i = 0; i < m_VerifySounds.Length; i++)
			{
				if(m_VerifySounds[i]._t_delay.active)
				{
					m_VerifySounds[i]._t_delay.Update(_time);
				}
			}
	}

	/// <summary>
	/// Sounds with no CSoundVerify entry are always allowed.
	/// </summary>
	private bool VerifySound(ESound _sound)
	{
		bool _canPlay = true;

		for(int i = 0; i < m_VerifySounds.Length; i++)
		{
			if(m_VerifySounds[i]._sound == _sound)
			{
				if(m_VerifySounds[i]._t_delay.active)
				{
					_canPlay = false;
					break;
				}
			}
		}

		return _canPlay;
	}

	/// <summary>
	/// Starts the first idle timer matching the sound, so a sound listed twice gets a second,
	/// independent cooldown.
	/// </summary>
	private void StartDelaySound(ESound _sound)
	{
		for(int i = 0; i < m_VerifySounds.Length; i++)
		{
			if(m_VerifySounds[i]._sound == _sound)
			{
				if(!m_VerifySounds[i]._t_delay.active)
				{
					m_VerifySounds[i]._t_delay.Start();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Plays the first m_sounds entry for the sound. The cooldown starts only when a clip entry
	/// exists, so an unlisted sound neither plays nor blocks.
	/// </summary>
	public void PlaySound(ESound _sound){

		if(!VerifySound(_sound))
		{
			return;
		}

		for(int i = 0; i < m_sounds.Length; i++)
		{
			if(m_sounds[i]._sound == _sound)
			{
				StartDelaySound(_sound);
				m_Sound_One.PlayOneShot(m_sounds[i]._audioClip);
				break;
			}
		}
	}

	/// <summary>
	/// Collects clips tagged with the new track, excluding the previous one, and picks one at
	/// random. When both are equal nothing matches, the clip stays the same and the fade below
	/// replays it from silence.
	/// </summary>
	public void StartTrack(EMusic _music, EMusic _lastMusic)
	{
		m_tracks.Clear();
		
		for (int i = 0; i < m_music.Length; i++)
		{
			if(m_music[i]._music == _music && m_music[i]._music != _lastMusic)
			{
				m_tracks.Add(m_music[i]._musicClip);
			}
		}

		if(m_tracks.Count > 0)
		{
			m_Music.clip = m_tracks[UnityEngine.Random.Range(0, m_tracks.Count)];
		}

		StartCoroutine(IAudioFade(true, true));
	}

	public void MusicFade(bool _rize)
	{
		StartCoroutine(IAudioFade(_rize, false));
	}

	#region Coroutines

	/// <summary>
	/// The fade is time-based, using time_fade_music. With _restartMusic set, the clip is started
	/// from silence as the rise begins and stopped when the fall ends, unless a later fade has
	/// started meanwhile.
	/// </summary>
	public IEnumerator IAudioFade(bool _rize, bool _restartMusic)
	{
		// Each fade takes a token. If a restart fall has token 3 and a rise starts as 4, the fall
		// sees 3 ≠ 4 at its end and leaves the music playing. Overlapping fades all write the
		// volume every frame until each finishes.
		int _fade = ++i_fade_count;
		float m_volume1 = m_Music.volume;
		float m_volume2 = (_rize ? Global.f_Music_volume : 0f);

		float t = 0f;

		if(_restartMusic && _rize)
		{
			m_volume1 = 0f;
			m_Music.volume = 0f;
			m_Music.Play();
		}

		while(t < 1f)
		{
			m_Music.volume = Mathf.Lerp(m_volume1, m_volume2, t);
			yield return null;
			t += (Time.deltaTime / time_fade_music);
		}

		m_Music.volume = m_volume2;

		if(_restartMusic && !_rize && _fade == i_fade_count)
		{
			m_Music.Stop();
		}
	}

	public IEnumerator ISoundsFade(float _delay)
	{
		yield return new WaitForSeconds(_delay);

		float m_volume1 = m_Sound_One.volume;
		float m_volume2 = m_Sound_Loop.volume;
		float m_volume3 = m_Sound_Loop_2.volume;
		float m_volume4 = m_Sound_Loop_3.volume;

		float t = 0f;



		while(t < 1f)
		{
			m_Sound_One.volume = Mathf.Lerp(m_volume1, 0f, t);
			m_Sound_Loop.volume = Mathf.Lerp(m_volume2, 0f, t);
			m_Sound_Loop_2.volume = Mathf.Lerp(m_volume3, 0f, t);
			m_Sound_Loop_3.volume = Mathf.Lerp(m_volume4, 0f, t);

			if(m_AudioSources.Count > 0)
			{
				for(int i = 0; i < m_AudioSources.Count; i++)
				{
					// Extra sources fade from the global sound volume, not their own.
					m_AudioSources[i].volume = Mathf.Lerp(Global.f_Sound_volume, 0f, t);
				}
			}

			yield return null;
			t += (Time.deltaTime / time_fade_sound);
		}

		m_Sound_One.volume = 0f;
		m_Sound_One.Stop();

		// Each loop stops whoever still wants it: its count is cut to the one request its stop takes.
		m_Sound_Loop.volume = 0f;
		i_Sound_Loop_try = 1;
		StopSoundLoop();

		m_Sound_Loop_2.volume = 0f;
		i_Sound_Loop_2_try = 1;
		StopSoundLoop_2();

		m_Sound_Loop_3.volume = 0f;
		i_Sound_Loop_3_try = 1;
		StopSoundLoop_3();

		if(m_AudioSources.Count > 0)
		{
			for(int i = 0; i < m_AudioSources.Count; i++)
			{
				m_AudioSources[i].volume = 0f;
			}
		}

		// Registered sources are dropped after each fade, so they must be added again for the next
		// switch.
		m_AudioSources.Clear();
	}

	#endregion

	/// <summary>
	/// Called in SwitchMiddle to undo ISoundsFade, which left all effect sources at zero.
	/// </summary>
	public void SetDefaulVolume()
	{
		m_Sound_One.volume = Global.f_Sound_volume;
		m_Sound_Loop.volume = Global.f_Sound_volume;
		m_Sound_Loop_2.volume = Global.f_Sound_volume;
		m_Sound_Loop_3.volume = Global.f_Sound_volume;

		i_Sound_Loop_try = 0;
		i_Sound_Loop_2_try = 0;
		i_Sound_Loop_3_try = 0;
	}

	public void SetMusicVolume(float value)
	{
		m_Music.volume = value;
	}

	public void SetSoundVolume(float value)
	{
		m_Sound_One.volume = value;
		m_Sound_Loop.volume = value;
		m_Sound_Loop_2.volume = value;
		m_Sound_Loop_3.volume = value;
	}
}
