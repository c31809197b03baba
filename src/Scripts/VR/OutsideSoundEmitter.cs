/*
 * Keeps an outside sound playing at this object by asking SoundPlayer each frame to start one when
 * none is alive.
 */
using UnityEngine;

public class OutsideSoundEmitter : MonoBehaviour
{
	private void Start()
	{
		this.m_player = SoundPlayer.Get();
	}

	private void Update()
	{
		this.m_player.PlaySoundContinouslyAtSource(this.m_player.m_outsideSounds, base.transform);
	}

	private SoundPlayer m_player;
}
