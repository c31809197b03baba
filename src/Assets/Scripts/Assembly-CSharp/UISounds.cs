/*
 * Gives every button, PC-work button and toggle under this object the same click sound, hooking
 * them once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISounds : MonoBehaviour
{
	public Transform m_buttonSound;

	private void Awake()
	{
		// Inactive children are included, but children added after Awake get no sound.
		Button[] componentsInChildren = GetComponentsInChildren<Button>(true);
		foreach (Button button in componentsInChildren)
		{
			button.onClick.AddListener(delegate
			{
				SoundPlayer.Get().Play2DSound(m_buttonSound);
			});
		}
		WorkingOnPCButton[] componentsInChildren2 = GetComponentsInChildren<WorkingOnPCButton>(true);
		foreach (WorkingOnPCButton workingOnPCButton in componentsInChildren2)
		{
			// This replaces any existing sound callback rather than adding to it.
			workingOnPCButton.m_onClickSound = delegate
			{
				SoundPlayer.Get().Play2DSound(m_buttonSound);
			};
		}
		Toggle[] componentsInChildren3 = GetComponentsInChildren<Toggle>(true);
		foreach (Toggle toggle in componentsInChildren3)
		{
			// Plays on every value change, including switching off.
			toggle.onValueChanged.AddListener(delegate
			{
				SoundPlayer.Get().Play2DSound(m_buttonSound);
			});
		}
	}
}
