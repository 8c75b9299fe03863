/*
 * Plays sounds by id from the SheetManager.Audios table. Load caches each clip after looking in
 * two resource folders. Play uses the table's Loop flag to choose between one looping source kept
 * per id and a pooled one-shot effect source. When an effect clip's length has elapsed, its source
 * is deactivated and its index is queued for reuse. The mute switches push a new value to existing
 * sources and are read when new sources are created. Only one avatar voice object exists at a
 * time.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : SingletonBehaviour<AudioManager>
{
	const string uiSoundPath = "UI/Sound/";
	const string normalSoundPath = "Art/Sound/2/";
	GameObject avatarVoiceObject;

	public bool avatarVoiceMute;
	public bool isBtnAudioEnable = true;
		
	Dictionary<int, AudioClip> clips = new Dictionary<int, AudioClip>();
	/// <summary>
	/// Looping sources, keyed by table id, at most one per id; PauseMusic and StopMusic reach them
	/// through this dictionary.
	/// </summary>
	Dictionary<int, AudioSource> sources = new Dictionary<int, AudioSource>();
	List<AudioSource> effectSources = new List<AudioSource>();
	/// <summary>
	/// Indexes into effectSources of sources whose clip has finished; CreateAudioObject reuses the
	/// one at position 0 first.
	/// </summary>
	List<int> discardEffectSourcesIndexs = new List<int>();

	/// <summary>
	/// Music starts on; effects start muted until the welcome screen sets the switch from the saved settings.
	/// </summary>
	bool _musicMute = false;
	bool _effectMute = true;

	void Start()
	{
	}

	public static bool musicMute
	{
		get
		{ 
			return Instance._musicMute;
		}
		set
		{ 
			if(Instance._musicMute == value)
				return;
			Instance._musicMute = value;
			// Only looping sources are in this dictionary; effect sources follow effectMute
			// instead.
			using (Dictionary<int,AudioSource>.Enumerator e = Instance.sources.GetEnumerator()) 
			{
				while(e.MoveNext())
				{
					e.Current.Value.mute = value;
				}
			}
		}
	}
	public static bool effectMute
	{
		get{ 
			return Instance._effectMute;
		}
		set{ 
			if(Instance._effectMute == value)
				return;
			Instance._effectMute = value;
			for(int i = 0; i < Instance.effectSources.Count; i++)
			{
				// A destroyed Unity object compares equal to null, so entries like that are
				// skipped rather than touched.
				if(null == Instance.effectSources[i])
					continue;

				Instance.effectSources[i].mute = value;
			}
		}
	}

	/// <summary>
	/// The voice switch the welcome screen sets with the effect switch; interface voices read it.
	/// </summary>
	bool _voiceMute;
	public static bool muteVoice
	{
		get
		{
			return Instance._voiceMute;
		}
		set
		{
			Instance._voiceMute = value;
			// This runs even when the value is unchanged, and it affects only the current avatar
			// voice; new voice objects take effectMute instead.
			Instance.MuteVoice(value);
		}
	}

	/// <summary>
	/// Sound table ids of system sounds.
	/// </summary>
	public static class SystemOperationSfx
	{
		public const int AchievementUp = 405;
	}

	public void MuteVoice(bool mute)
	{
		if (avatarVoiceObject != null)
		{
		     avatarVoiceObject.GetComponent<AudioSource>().mute=mute;

		}
	}
	static public void Load(int id)
	{
		if(SheetManager.Audios.FindByID(id) == null)
			return;
		if(Instance.clips.ContainsKey(id))
			return;
		// The UI folder is tried first, then the normal folder; if neither has the clip, nothing
		// is cached.
		AudioClip clip = Resources.Load<AudioClip>(string.Format("{0}{1}", uiSoundPath, SheetManager.Audios.FindByID(id).Name));
		if(null != clip)
		{
			Instance.clips.Add(id, clip);
		}
		else
		{
			clip = Resources.Load<AudioClip>(string.Format("{0}{1}", normalSoundPath, SheetManager.Audios.FindByID(id).Name));
			if(clip == null)
				return;
			Instance.clips.Add(id, clip);
		}
	}
	static public bool CheckMusicOnPlaying(int id)
	{
		return Instance.sources.ContainsKey(id);
	}

	static public void AduioInit()
	{
		Load(300);
		Load(301);
		Load(302);
		Load(303);
		Load(304);
    }
	static public void Play(int id)
	{
		if(!Instance.clips.ContainsKey(id))
			Load(id);

		bool isBGM = SheetManager.Audios.FindByID(id).Loop;

		// A looping id that already has a source restarts it, so calling Play again never adds a
		// duplicate key to sources.
		if(isBGM && Instance.sources.ContainsKey(id))
		{
			Instance.sources[id].Play();
			return;
		}
		else
		{
			Instance.CreateAudioObject(id, isBGM);
		}
	}
	static public void PlayAvatarVoice(int id)
	{
		// The flag acts as a one-shot skip: when it is set, this call clears it and plays nothing.
		if(Instance.avatarVoiceMute)  //这个是让其无法连续播放两次声音，需要的时候在修改
		{
			Instance.avatarVoiceMute =false;
			return ;
		}
			if(!Instance.clips.ContainsKey(id))
				Load(id);
			Instance.CreateAvatarVoiceObject(id);
	}
	static public void PauseMusic(int id)
	{
		if(!Instance.sources.ContainsKey(id))
			return;
		Instance.sources[id].Pause();
	}
	static public void StopMusic(int id)
	{
		if(!Instance.sources.ContainsKey(id))
			return;
		Destroy(Instance.sources[id].gameObject);
		// Removing the id makes the next Play for it create a fresh source.
		Instance.sources.Remove(id);
	}
	
	void CreateAvatarVoiceObject(int id)
	{
		if(avatarVoiceObject != null)
		{
			// Destroying the previous voice first keeps only one voice object alive.
			Destroy(avatarVoiceObject);
		}

		if(SheetManager.Audios.FindByID(id) == null)
			return;

		AudioSource s = new GameObject("AvatarVoiceObject").AddComponent<AudioSource>();
		s.clip = clips[id];
		s.loop = false;
		// The table volume is a percentage, for example 80 becomes 0.8f.
		s.volume = (float)(SheetManager.Audios.FindByID(id).Volume) / 100;
		s.mute = effectMute;
		s.Play();
		avatarVoiceObject = s.gameObject;
	}
	void CreateAudioObject(int id, bool isBGM)
	{
		AudioSource source = null;
		if(isBGM == false && discardEffectSourcesIndexs.Count != 0)
		{
			source = effectSources[discardEffectSourcesIndexs[0]];
			source.gameObject.SetActive(true);
			discardEffectSourcesIndexs.RemoveAt(0);
		}
		else
		{
			source = new GameObject("AudioObject").AddComponent<AudioSource>();
			if(isBGM == false)
				effectSources.Add(source);
		}
		source.clip = clips[id];
		source.loop = isBGM;
		source.volume = (float)(SheetManager.Audios.FindByID(id).Volume) / 100;
		source.mute = isBGM ? musicMute : effectMute;
		source.Play();
		// Sources survive scene loads, so pooled effect sources stay valid in effectSources.
		DontDestroyOnLoad(source.gameObject);
		if(isBGM)
		{
			sources.Add(id, source);
		}
		else
		{
			EventTimer.Create(clips[id].length, delegate() {
				source.gameObject.SetActive(false);
				// IndexOf finds this source by reference, so its pool slot is marked free for
				// reuse.
				this.discardEffectSourcesIndexs.Add(this.effectSources.IndexOf(source));
			}, true);
		}
	}
}
