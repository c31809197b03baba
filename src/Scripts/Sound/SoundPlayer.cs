/*
 * Plays sound effects by cloning a randomly chosen child AudioSource of a template Transform under
 * a given parent, scaled by a global effects volume. Each clone gets DestroyAfterPlay. The latest
 * clone for each parent is kept in m_currentSounds, so SetVolume can rescale live sounds and
 * PlaySoundContinouslyAtSource can reuse a sound while it still exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
	public static SoundPlayer Get()
	{
		return SoundPlayer.instance;
	}

	/// <summary>
	/// The first instance becomes the shared one that Get returns. Later instances remain but are
	/// not returned.
	/// </summary>
	private void Awake()
	{
		if (SoundPlayer.instance == null)
		{
			SoundPlayer.instance = this;
		}
	}

	private void Start()
	{
		// Loads the saved effects volume, defaulting to full.
		this.m_volume = PlayerPrefs.GetFloat(SoundPlayer.Pref, 1f);
	}

	/// <summary>
	/// Briefly sets the chosen template's volume so the clone records it as its base volume, then
	/// restores the template so later plays are unaffected.
	/// </summary>
	public AudioSource Play2DSoundAtVolume(Transform sound, float volume = 1f)
	{
		AudioSource component = sound.GetChild(UnityEngine.Random.Range(0, sound.childCount - 1)).GetComponent<AudioSource>();
		float templateVolume = component.volume;
		component.volume = volume;
		AudioSource result = this.PlaySoundAtSource(component, base.transform);
		component.volume = templateVolume;
		return result;
	}

	public AudioSource Play2DSound(Transform sound)
	{
		return this.PlaySoundAtSource(sound, base.transform);
	}

	public AudioSource PlaySoundAtSource(Transform sound, Transform source)
	{
		return this.PlaySoundAtSource(sound.GetChild(UnityEngine.Random.Range(0, sound.childCount - 1)).GetComponent<AudioSource>(), source);
	}

	/// <summary>
	/// Returns the sound still alive at this source instead of starting another. A destroyed
	/// AudioSource compares as false in Unity, so once a sound is gone a new one is played.
	/// </summary>
	public AudioSource PlaySoundContinouslyAtSource(Transform sound, Transform source)
	{
		if (this.m_currentSounds.ContainsKey(source))
		{
			SoundPlayer.Sound sound2 = this.m_currentSounds[source];
			if (sound2.audioSource)
			{
				return this.m_currentSounds[source].audioSource;
			}
		}
		return this.PlaySoundAtSource(sound, source);
	}

	/// <summary>
	/// Stores the template's own volume as the base so SetVolume can rescale the clone later. The
	/// entry replaces any earlier sound for the same parent.
	/// </summary>
	private AudioSource PlaySoundAtSource(AudioSource sound, Transform source)
	{
		SoundPlayer.Sound item;
		item.baseVolume = sound.volume;
		item.audioSource = UnityEngine.Object.Instantiate<AudioSource>(sound, source);
		item.audioSource.volume = item.baseVolume * this.m_volume;
		item.audioSource.Play();
		item.audioSource.gameObject.AddComponent<DestroyAfterPlay>();
		this.m_currentSounds[source] = item;
		return item.audioSource;
	}

	/// <summary>
	/// Rescales live sounds and skips entries whose clone has already been destroyed.
	/// </summary>
	public void SetVolume(float v)
	{
		this.m_volume = v;
		foreach (SoundPlayer.Sound sound in this.m_currentSounds.Values)
		{
			if (sound.audioSource != null)
			{
				sound.audioSource.volume = sound.baseVolume * this.m_volume;
			}
		}
	}

	public void Play2DSoundDelayed(Transform _sound, float _delay)
	{
		base.StartCoroutine(this.Play2DSoundDelayed_Internal(_sound, _delay));
	}

	private IEnumerator Play2DSoundDelayed_Internal(Transform _sound, float _delay)
	{
		yield return new WaitForSeconds(_delay);
		this.Play2DSound(_sound);
		yield break;
	}

	public static string Pref = "SoundVolume";

	private static SoundPlayer instance;

	[Header("Common SFX")]
	[Space(10f)]
	public Transform m_screwSounds;

	public Transform m_outsideSounds;

	public Transform m_cupboardOpenSounds;

	public Transform m_doorOpenSounds;

	public Transform m_caseAttachMetalSounds;

	public Transform m_caseAttachNonMetalSounds;

	public Transform m_caseRemoveMetalSounds;

	public Transform m_caseRemoveNonMetalSounds;

	public Transform m_fanLowSounds;

	public Transform m_fanMedSounds;

	public Transform m_fanHighSounds;

	public Transform m_motherboardSlotSounds;

	public Transform m_mouseClickSounds;

	public Transform m_plasticClipSounds;

	public Transform m_buttonPushSounds;

	public Transform m_switchFlickSounds;

	public Transform m_lightSwitchSounds;

	public Transform m_leftFootstepSounds;

	public Transform m_rightFootstepSounds;

	public Transform m_osStartSound;

	public Transform m_osShutdownSound;

	public Transform m_newEmailSound;

	public Transform m_compressedAirSound;

	public Transform m_purchaseItemSound;

	public Transform m_sellItemSound;

	public Transform m_collectSound;

	public Transform m_buildFurnitureSound;

	[Space(10f)]
	[Header("GBA Workshop Scene")]
	[Header("3D SFX")]
	public Transform m_droneMovement;

	public Transform m_mechaMovementStart;

	public Transform m_mechaMovementEnd;

	public Transform m_mechaPlatformButton;

	public Transform m_elevatorDoorsUp;

	public Transform m_elevatorDoorsDown;

	[Header("2D SFX")]
	public Transform m_tactileButton;

	public Transform m_VrOn;

	public Transform m_VrOff;

	public Transform m_VrAmbience;

	public float m_volume;

	/// <summary>
	/// Latest sound for each parent transform. An entry stays after its AudioSource is destroyed.
	/// </summary>
	private Dictionary<Transform, SoundPlayer.Sound> m_currentSounds = new Dictionary<Transform, SoundPlayer.Sound>();

	private struct Sound
	{
		public AudioSource audioSource;

		public float baseVolume;
	}
}
