/*
 * A persistent singleton music player with three sources: built-in soundtrack clips played through
 * an AudioSource, and MP3 files from a user folder or internet radio stations, both played through
 * a RadioPlayer. Each source has its own enabled-flags array, and m_enabled refers to the one for
 * the current source, so any method that replaces that array must point m_enabled at the new one.
 * Play starts the track at m_playHead on the current source. Update watches for the track ending
 * and then replays it on loop or moves on via Next, and m_testDelay holds Update off while a track
 * starts. Settings and the play position are saved in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Crosstales.Radio;
using Crosstales.Radio.Model;
using Crosstales.Radio.Model.Enum;
using I2.Loc;
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	/// <summary>
	/// Keeps only the first instance across scene loads, then restores settings. Order matters: the
	/// track lists and their flag arrays are built before the saved flags are read into them, and
	/// SetMusicSource chooses which array m_enabled refers to before AnyEnabled or IsEnabled reads
	/// it.
	/// </summary>
	private void Awake()
	{
		// A second MusicManager, such as one in a newly loaded scene, destroys itself so the first
		// one keeps playing.
		if (MusicManager.s_instance)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		MusicManager.s_instance = this;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		this.m_source = base.GetComponent<AudioSource>();
		this.m_mute = (PlayerPrefs.GetInt(MusicManager.MutePref, 0) > 0);
		this.m_volume = PlayerPrefs.GetFloat(MusicManager.VolumePref, 1f);
		this.m_source.volume = (this.m_mute ? 0f : this.m_volume);
		this.m_player = base.gameObject.AddComponent<RadioPlayer>();
		this.SetUserPath(PlayerPrefs.GetString(MusicManager.UserPath, string.Empty));
		this.LoadInternetSources();
		this.SetEnabledSountracks();
		// Saved enable flags are read into the arrays that were just sized from the current track
		// lists.
		UnityExt.Prefs_GetBoolArray(MusicManager.EnableTrack, this.m_enabledSoundTrack);
		UnityExt.Prefs_GetBoolArray(MusicManager.EnableFile, this.m_enabledFiles);
		UnityExt.Prefs_GetBoolArray(MusicManager.EnableInternet, this.m_enabledInternet);
		this.SetMusicSource((MusicManager.MusicSource)PlayerPrefs.GetInt(MusicManager.MusicSourcePref, 0));
		this.m_shuffle = (PlayerPrefs.GetInt(MusicManager.Shuffle, 0) != 0);
		this.m_loop = (PlayerPrefs.GetInt(MusicManager.Loop, 0) != 0);
		// Picks a random enabled starting track. The loop runs only when at least one flag is set.
		if (this.AnyEnabled())
		{
			do
			{
				this.m_playHead = UnityEngine.Random.Range(0, this.m_numberTracks);
			}
			while (!this.IsEnabled(this.m_playHead));
		}
		// Replaces the random pick with the saved play head, or with 0 after an app version
		// change.
		this.SetInitialMusic();
		if (this.AnyEnabled())
		{
			this.Play();
		}
	}

	/// <summary>
	/// Marks every soundtrack clip as enabled, with one flag per entry in m_tunes.
	/// </summary>
	private void SetEnabledSountracks()
	{
		this.m_enabledSoundTrack = new bool[this.m_tunes.Length];
		for (int i = 0; i < this.m_tunes.Length; i++)
		{
			this.m_enabledSoundTrack[i] = true;
		}
	}

	/// <summary>
	/// Resets the soundtrack flags to all enabled and reloads the saved play head.
	/// </summary>
	public void RefreshMusic()
	{
		this.SetEnabledSountracks();
		this.SetInitialMusic();
	}

	/// <summary>
	/// When the stored app version differs, play starts from track 0. Otherwise the saved index is
	/// wrapped into range, so a saved 7 with 5 tracks gives 2.
	/// </summary>
	private void SetInitialMusic()
	{
		if (PlayerPrefs.GetString(GameController.s_AppVersionKey) != Application.version)
		{
			this.m_playHead = 0;
		}
		else
		{
			// The m_numberTracks > 0 check avoids a modulo by zero when the current list is empty.
			this.m_playHead = ((this.m_numberTracks > 0) ? (PlayerPrefs.GetInt(MusicManager.PlayHead, this.m_playHead) % this.m_numberTracks) : 0);
		}
	}

	/// <summary>
	/// Saves the choice and switches both the list Play reads and the flag array that m_enabled
	/// shares. The RadioPlayer is enabled only for the file and internet sources. The play head
	/// resets to 0 because an index into one list does not carry over to another.
	/// </summary>
	public void SetMusicSource(MusicManager.MusicSource source)
	{
		this.m_musicSource = source;
		PlayerPrefs.SetInt(MusicManager.MusicSourcePref, (int)source);
		if (source != MusicManager.MusicSource.Internet)
		{
			if (source != MusicManager.MusicSource.UserFiles)
			{
				if (source == MusicManager.MusicSource.SoundTrack)
				{
					this.m_enabled = this.m_enabledSoundTrack;
					this.m_player.IsEnabled = false;
				}
			}
			else
			{
				this.m_enabled = this.m_enabledFiles;
				this.m_player.IsEnabled = true;
			}
		}
		else
		{
			this.m_enabled = this.m_enabledInternet;
			this.m_player.IsEnabled = true;
		}

		this.m_playHead = 0;
	}

	/// <summary>
	/// Soundtrack playback is checked on the AudioSource, and the other two sources on the
	/// RadioPlayer.
	/// </summary>
	private bool IsSourcePlaying()
	{
		MusicManager.MusicSource musicSource = this.m_musicSource;
		if (musicSource != MusicManager.MusicSource.Internet && musicSource != MusicManager.MusicSource.UserFiles)
		{
			if (musicSource == MusicManager.MusicSource.SoundTrack)
			{
				return this.m_source.isPlaying;
			}
			return false;
		}
		else
		{
			return this.m_player.isAudioPlaying;
		}
	}

	// Update is called once per frame
	private void Update()
	{
		// After Play, checks pause for m_testDelay seconds: 1 second, or 10 for radio. This keeps
		// a source that has not started yet from being treated as finished.
		if (this.m_testDelay > 0f)
		{
			this.m_testDelay -= Time.deltaTime;
			return;
		}
		// With nothing enabled, stops any playback and reports index -1 with an empty name to
		// listeners.
		if (!this.AnyEnabled())
		{
			if (this.IsSourcePlaying())
			{
				this.m_source.Stop();
				this.m_player.Stop();
				Action<int, string> onPlay = this.m_onPlay;
				if (onPlay == null)
				{
					return;
				}
				onPlay(-1, string.Empty);
				return;
			}
		}
		else
		{
			// While m_playing is false (set through SetPlaying), a stopped source does not
			// advance. Otherwise a finished track repeats when loop is on, or moves to the next
			// track.
			if (this.m_playing && !this.IsSourcePlaying())
			{
				if (this.m_loop)
				{
					this.Play();
					return;
				}
				this.Next();
			}
		}
	}

	/// <summary>
	/// SetMusicSource resets the play head to 0, so the index must be set after it.
	/// </summary>
	public void PlayTrack(MusicManager.MusicSource source, int index)
	{
		this.SetMusicSource(source);
		this.m_playHead = index;
		this.Play();
	}

	/// <summary>
	/// Appends a clip with its flag set to enabled. Array.Resize creates a new array, so m_enabled
	/// is pointed at it again.
	/// </summary>
	public void AddTrackEnd(AudioClip clip)
	{
		int index = this.m_tunes.Length;
		Array.Resize<AudioClip>(ref this.m_tunes, this.m_tunes.Length + 1);
		Array.Resize<bool>(ref this.m_enabledSoundTrack, this.m_enabledSoundTrack.Length + 1);
		this.m_enabledSoundTrack[index] = true;
		if (this.m_musicSource == MusicManager.MusicSource.SoundTrack)
		{
			this.m_enabled = this.m_enabledSoundTrack;
		}
		this.m_tunes[index] = clip;
		Action onTrackListChange = this.m_onTrackListChange;
		if (onTrackListChange == null)
		{
			return;
		}
		onTrackListChange();
	}

	/// <summary>
	/// Adds the clip if it is not already listed. When the soundtrack is the current source, it
	/// then plays the clip, using the existing index if the clip was already present.
	/// </summary>
	public void AddTrack(AudioClip clip)
	{
		int index = Array.IndexOf<AudioClip>(this.m_tunes, clip);
		if (index == -1)
		{
			index = this.m_tunes.Length;
			Array.Resize<AudioClip>(ref this.m_tunes, this.m_tunes.Length + 1);
			// The flag array is grown only when it is shorter than the clip list.
			if (this.m_enabledSoundTrack.Length < this.m_tunes.Length)
			{
				Array.Resize<bool>(ref this.m_enabledSoundTrack, this.m_enabledSoundTrack.Length + 1);
				this.m_enabledSoundTrack[index] = true;
			}
			if (this.m_musicSource == MusicManager.MusicSource.SoundTrack)
			{
				this.m_enabled = this.m_enabledSoundTrack;
			}
			this.m_tunes[index] = clip;
			Action onTrackListChange = this.m_onTrackListChange;
			if (onTrackListChange != null)
			{
				onTrackListChange();
			}
		}
		if (this.m_musicSource == MusicManager.MusicSource.SoundTrack)
		{
			this.m_playHead = index;
			this.Play();
		}
	}

	/// <summary>
	/// Removes the clip and its flag at the same index so the two arrays stay aligned. If the
	/// removed clip was the current soundtrack track, Next moves on from that index.
	/// </summary>
	public void RemoveTrack(AudioClip clip)
	{
		int index = Array.IndexOf<AudioClip>(this.m_tunes, clip);
		if (index == -1)
		{
			return;
		}
		CSharpExt.RemoveAt<AudioClip>(ref this.m_tunes, index);
		CSharpExt.RemoveAt<bool>(ref this.m_enabledSoundTrack, index);
		if (this.m_musicSource == MusicManager.MusicSource.SoundTrack)
		{
			this.m_enabled = this.m_enabledSoundTrack;
		}
		Action onTrackListChange = this.m_onTrackListChange;
		if (onTrackListChange != null)
		{
			onTrackListChange();
		}
		if (this.m_playHead == index && this.m_musicSource == MusicManager.MusicSource.SoundTrack)
		{
			this.Next();
		}
	}

	/// <summary>
	/// Stops both players, starts the track at m_playHead on the current source, saves the play
	/// head and reports the track's index and name to listeners.
	/// </summary>
	private void Play()
	{
		this.m_playing = true;
		PlayerPrefs.SetInt(MusicManager.PlayHead, this.m_playHead);
		this.m_source.Stop();
		this.m_player.Stop();
		switch (this.m_musicSource)
		{
			case MusicManager.MusicSource.SoundTrack:
				this.m_source.clip = this.m_tunes[this.m_playHead];
				this.m_source.Play();
				break;
			case MusicManager.MusicSource.UserFiles:
				this.PlayFile(this.m_userFiles[this.m_playHead]);
				break;
			case MusicManager.MusicSource.Internet:
				this.PlayStation(this.m_internetSources[this.m_playHead]);
				break;
		}
		// Radio streams get a longer wait before Update checks whether playback has ended.
		this.m_testDelay = ((this.m_musicSource != MusicManager.MusicSource.Internet) ? 1f : 10f);
		Action<int, string> onPlay = this.m_onPlay;
		if (onPlay == null)
		{
			return;
		}
		onPlay(this.m_playHead, this.GetTrackName(this.m_musicSource, this.m_playHead));
	}

	/// <summary>
	/// Plays a clip directly on the AudioSource without adding it to m_tunes. SetMusicSource leaves
	/// m_playHead at 0, so listeners receive index 0 and the name of list entry 0.
	/// </summary>
	public void PlayMusicSourceTrack(AudioClip clip)
	{
		this.SetMusicSource(MusicManager.MusicSource.SoundTrack);
		this.m_playing = true;
		PlayerPrefs.SetInt(MusicManager.PlayHead, this.m_playHead);
		this.m_source.Stop();
		this.m_player.Stop();
		this.m_source.clip = clip;
		this.m_source.Play();
		this.m_testDelay = ((this.m_musicSource != MusicManager.MusicSource.Internet) ? 1f : 10f);
		Action<int, string> onPlay = this.m_onPlay;
		if (onPlay == null)
		{
			return;
		}
		onPlay(this.m_playHead, this.GetTrackName(this.m_musicSource, this.m_playHead));
	}

	/// <summary>
	/// Soundtrack names are localized using keys built from the clip name plus "Artist" and
	/// "Title". User files show their file name without the extension, and stations use their
	/// stored name.
	/// </summary>
	public string GetTrackName(MusicManager.MusicSource source, int index)
	{
		if (source != MusicManager.MusicSource.Internet)
		{
			if (source == MusicManager.MusicSource.SoundTrack)
			{
				return string.Format(ScriptLocalization.MusicPlayerApp.SOUNDTRACK_NAME, StringExt.Localized("MusicPlayerApp/" + this.m_tunes[index].name + "Artist", true), StringExt.Localized("MusicPlayerApp/" + this.m_tunes[index].name + "Title", true));
			}
			if (source != MusicManager.MusicSource.UserFiles)
			{
				return string.Empty;
			}
			return Path.GetFileNameWithoutExtension(this.m_userFiles[index]);
		}
		else
		{
			return this.m_internetSources[index].Name;
		}
	}

	private void PlayFile(string file)
	{
		this.PlayStation(new Crosstales.Radio.Model.RadioStation(string.Empty, "file://" + file.Replace("\\", "/"), AudioFormat.MP3));
	}

	private void PlayStation(Crosstales.Radio.Model.RadioStation station)
	{
		this.m_player.CurrentStation = station;
		this.m_player.Play();
	}

	/// <summary>
	/// Setting a volume also unmutes, and SetMute then applies the new level.
	/// </summary>
	public void SetVolume(float v)
	{
		this.m_volume = v;
		PlayerPrefs.SetFloat(MusicManager.VolumePref, v);
		this.SetMute(false);
	}

	/// <summary>
	/// While muted, the fade value is stored but not applied. SetMute applies it when unmuting.
	/// </summary>
	public void SetFadeVolume(float v)
	{
		this.m_fadeVolume = v;
		if (!this.m_mute)
		{
			this.m_source.volume = this.m_volume * this.m_fadeVolume;
		}
	}

	public int GetPlayhead()
	{
		return this.m_playHead;
	}

	public bool IsPlaying()
	{
		return this.m_playing;
	}

	/// <summary>
	/// Pausing uses AudioSource.Pause, so a later Play resumes the same clip.
	/// </summary>
	public void SetPlaying(bool play)
	{
		this.m_playing = play;
		if (!this.m_playing && this.m_source.isPlaying)
		{
			this.m_source.Pause();
		}
		if (this.m_playing && this.m_source && !this.m_source.isPlaying)
		{
			this.m_source.Play();
		}
	}

	public void Next()
	{
		this.PlayOffset(1);
	}

	public void Prev()
	{
		this.PlayOffset(-1);
	}

	/// <summary>
	/// Moves the play head, then plays. In shuffle mode, random indexes are drawn until an enabled
	/// one comes up. Otherwise the head steps by offset with wraparound and skips disabled tracks:
	/// with 4 tracks, head 0 and offset -1, (0 + 4 - 1) % 4 = 3. Adding m_numberTracks keeps a
	/// backward step from going negative.
	/// </summary>
	private void PlayOffset(int offset)
	{
		if (this.AnyEnabled())
		{
			try
			{
				if (this.m_shuffle)
				{
					do
					{
						this.m_playHead = UnityEngine.Random.Range(0, this.m_numberTracks);
					}
					while (!this.m_enabled[this.m_playHead]);
				}
				else
				{
					do
					{
						this.m_playHead = (this.m_playHead + this.m_numberTracks + offset) % this.m_numberTracks;
					}
					while (!this.m_enabled[this.m_playHead]);
				}
			}
			catch (IndexOutOfRangeException)
			{
				// If m_enabled is shorter than the track count, an out-of-range index sends
				// playback back to track 0.
				Debug.LogWarning("MusicManager: Trying to access m_enabled index out of range, defaulting m_playHead to index 0...");
				m_playHead = 0;
			}

			this.Play();
		}
	}

	public bool IsShuffle()
	{
		return this.m_shuffle;
	}

	public bool IsLoop()
	{
		return this.m_loop;
	}

	public void SetShuffle(bool shuffle)
	{
		this.m_shuffle = shuffle;
		PlayerPrefs.SetInt(MusicManager.Shuffle, shuffle ? 1 : 0);
	}

	public void SetLoop(bool loop)
	{
		this.m_loop = loop;
		PlayerPrefs.SetInt(MusicManager.Loop, loop ? 1 : 0);
	}

	public void SetMute(bool mute)
	{
		this.m_mute = mute;
		PlayerPrefs.SetInt(MusicManager.MutePref, mute ? 1 : 0);
		this.m_source.volume = (this.m_mute ? 0f : (this.m_volume * this.m_fadeVolume));
	}

	/// <summary>
	/// Updates and saves one track's flag for the given source. If that track is the current one on
	/// the active source, Next moves playback on.
	/// </summary>
	public void SetTrackEnabled(MusicManager.MusicSource source, int i, bool enable)
	{
		switch (source)
		{
			case MusicManager.MusicSource.SoundTrack:
				this.m_enabledSoundTrack[i] = enable;
				UnityExt.Prefs_SetBoolArray(MusicManager.EnableTrack, this.m_enabledSoundTrack);
				break;
			case MusicManager.MusicSource.UserFiles:
				this.m_enabledFiles[i] = enable;
				UnityExt.Prefs_SetBoolArray(MusicManager.EnableFile, this.m_enabledFiles);
				break;
			case MusicManager.MusicSource.Internet:
				this.m_enabledInternet[i] = enable;
				UnityExt.Prefs_SetBoolArray(MusicManager.EnableInternet, this.m_enabledInternet);
				break;
		}
		if (source == this.m_musicSource && this.m_playHead == i)
		{
			this.Next();
		}
	}

	/// <summary>
	/// Reads from the current source's flags.
	/// </summary>
	public bool IsTrackEnabled(int i)
	{
		return this.m_enabled[i];
	}

	public bool IsTrackEnabled(MusicManager.MusicSource source, int i)
	{
		if (source != MusicManager.MusicSource.Internet)
		{
			if (source != MusicManager.MusicSource.UserFiles)
			{
				if (source == MusicManager.MusicSource.SoundTrack)
				{
					return this.m_enabledSoundTrack[i];
				}
				return false;
			}
			else
			{
				return this.m_enabledFiles[i];
			}
		}
		else
		{
			return this.m_enabledInternet[i];
		}
	}

	/// <summary>
	/// Lists the folder's MP3 files, enables them all and saves the path. A missing folder gives an
	/// empty list. The flag array is replaced, so m_enabled is pointed at it when user files are
	/// the current source.
	/// </summary>
	public void SetUserPath(string path)
	{
		if (!Directory.Exists(path))
		{
			this.m_userPath = string.Empty;
			this.m_userFiles = new string[0];
		}
		else
		{
			this.m_userPath = path;
			this.m_userFiles = Directory.GetFiles(this.m_userPath, "*.mp3");
		}
		this.m_enabledFiles = new bool[this.m_userFiles.Length];
		for (int i = 0; i < this.m_userFiles.Length; i++)
		{
			this.m_enabledFiles[i] = true;
		}
		if (this.m_musicSource == MusicManager.MusicSource.UserFiles)
		{
			this.m_enabled = this.m_enabledFiles;
		}
		PlayerPrefs.SetString(MusicManager.UserPath, this.m_userPath);
	}

	/// <summary>
	/// Reads stations from Data/radios.txt. Each line not starting with # is split on semicolons,
	/// and only rows with at least four fields whose fourth field is MP3 are kept. The first field
	/// becomes a localization key under Radios/ and the second is the stream URL. Splitting on both
	/// CR and LF leaves empty strings, which fail the field count and are skipped.
	/// </summary>
	private void LoadInternetSources()
	{
		List<RadioStation> stations = new List<RadioStation>();
		if (File.Exists("Data/radios.txt"))
		{
			string contents = File.ReadAllText("Data/radios.txt");
			string[] lines = contents.Split(new char[]{'\n', '\r'});
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i];
				if (!line.StartsWith("#"))
				{
					string[] fields = line.Split(new char[]{';'});
					if (fields.Length >= 4 && !(fields[3] != "MP3"))
					{
						string stationName = I2.Loc.ScriptLocalization.Get(string.Format("Radios/{0}", fields[0]));
						RadioStation radioStation = new Crosstales.Radio.Model.RadioStation(stationName, fields[1], AudioFormat.MP3);
						// Each station's buffer is doubled from the RadioStation default.
						radioStation.BufferSize *= 2;
						stations.Add(radioStation);
					}
				}
			}
		}
		else
		{
			Debug.LogWarning("Can't find Data/radios.txt");
		}
		this.m_internetSources = stations.ToArray();
		this.m_enabledInternet = new bool[this.m_internetSources.Length];
		for (int i = 0; i < this.m_enabledInternet.Length; i++)
		{
			this.m_enabledInternet[i] = true;
		}
	}

	public static MusicManager Get()
	{
		return MusicManager.s_instance;
	}

	public MusicManager.MusicSource m_musicSource
	{
		get;
		private set;
	}

	public string m_userPath
	{
		get;
		private set;
	}

	public string[] m_userFiles
	{
		get;
		private set;
	}

	public Crosstales.Radio.Model.RadioStation[] m_internetSources
	{
		get;
		private set;
	}

	public event Action<int, string> m_onPlay;

	public event Action m_onTrackListChange;

	public bool m_mute
	{
		get;
		private set;
	}

	public float m_volume
	{
		get;
		private set;
	}

	/// <summary>
	/// Number of tracks in the current source's list. It bounds random picks and the wraparound in
	/// PlayOffset.
	/// </summary>
	private int m_numberTracks
	{
		get
		{
			MusicManager.MusicSource musicSource = this.m_musicSource;
			if (musicSource == MusicManager.MusicSource.Internet)
			{
				return this.m_internetSources.Length;
			}
			if (musicSource == MusicManager.MusicSource.UserFiles)
			{
				return this.m_userFiles.Length;
			}
			if (musicSource != MusicManager.MusicSource.SoundTrack)
			{
				return 0;
			}
			return this.m_tunes.Length;
		}
	}

	/// <summary>
	/// Flag lookup on the current array, with a bounds check.
	/// </summary>
	private bool IsEnabled(int trackId)
	{
		return trackId >= 0 && trackId < this.m_enabled.Length && this.m_enabled[trackId];
	}

	/// <summary>
	/// An empty array gives false.
	/// </summary>
	private bool AnyEnabled()
	{
		return this.m_enabled.Length > 0 && this.m_enabled.Any((bool x) => x);
	}

	/// <summary>
	/// PlayerPrefs keys for the saved settings.
	/// </summary>
	public static string MusicSourcePref = "MusicSource";

	public static string VolumePref = "MusicVolume";

	public static string MutePref = "MusicMute";

	public static string EnableTrack = "EnableTrack";

	public static string EnableFile = "EnableFile";

	public static string EnableInternet = "EnableInternet";

	public static string Shuffle = "Shuffle";

	public static string Loop = "Loop";

	public static string PlayHead = "PlayHead";

	public static string UserPath = string.Empty;

	private static MusicManager s_instance;

	private AudioSource m_source;

	/// <summary>
	/// Built-in clips. m_enabledSoundTrack holds one flag per entry at the same index.
	/// </summary>
	public AudioClip[] m_tunes;

	private RadioPlayer m_player;

	private int m_playHead;

	private float m_testDelay;

	private bool m_shuffle;

	private bool m_loop;

	private bool[] m_enabledSoundTrack;

	private bool[] m_enabledFiles;

	private bool[] m_enabledInternet;

	/// <summary>
	/// Refers to one of the three arrays above rather than a copy, so flag changes made through
	/// SetTrackEnabled are seen here.
	/// </summary>
	private bool[] m_enabled;

	/// <summary>
	/// Multiplier from SetFadeVolume, applied on top of m_volume.
	/// </summary>
	private float m_fadeVolume = 1f;

	/// <summary>
	/// Starts true, so Update advances tracks until SetPlaying(false) is called.
	/// </summary>
	private bool m_playing = true;

	public enum MusicSource
	{
		SoundTrack,
		UserFiles,
		Internet
	}
}
