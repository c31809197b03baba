/*
 * Simulated virus scanner inside the virtual computer. Its button runs whatever m_action holds.
 * That is first a scan coroutine that counts files in random steps, then, if infections were
 * reported, a clean step that clears the boot drive's needsScan flag. Each visual state picks
 * sprites by enum index and sets the texts. A day-end callback lets a running scan complete
 * without waiting for frames.
 */
using System;
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class VirusScanApp : MonoBehaviour
{
	private void Awake()
	{
		this.m_action = new Action(this.StartScan);
		this.SetVisuals(VirusScanApp.State.STANDARD);
		DayMonitor.OnEnd(this, new Action(this.OnDayEnd));
	}

	public void OnStart()
	{
		this.m_action();
	}

	private void StartScan()
	{
		base.StartCoroutine(this.ScanProcess());
	}

	private void SetVisuals(VirusScanApp.State visuals)
	{
		// The enum order must match the order of the m_backgrounds and m_icons arrays.
		this.m_background.sprite = this.m_backgrounds[(int)visuals];
		this.m_icon.sprite = this.m_icons[(int)visuals];
		switch (visuals)
		{
		case VirusScanApp.State.STANDARD:
			this.m_title.text = ScriptLocalization.VirusScan.STANDARD_TITLE;
			this.m_message.text = ScriptLocalization.VirusScan.STANDARD_BODY;
			this.m_buttonText.text = ScriptLocalization.VirusScan.STANDARD_BUTTON;
			break;
		case VirusScanApp.State.IN_PROGRESS:
			this.m_title.text = ScriptLocalization.VirusScan.IN_PROGRESS_TITLE;
			break;
		case VirusScanApp.State.DIRTY:
			this.m_title.text = ScriptLocalization.VirusScan.DIRTY_TITLE;
			this.m_buttonText.text = ScriptLocalization.VirusScan.DIRTY_BUTTON;
			break;
		case VirusScanApp.State.CLEAN:
			this.m_title.text = ScriptLocalization.VirusScan.CLEAN_TITLE;
			this.m_message.text = ScriptLocalization.VirusScan.CLEAN_BODY;
			break;
		}
		// The button is only offered before a scan and after infections are found.
		this.m_button.gameObject.SetActive(visuals == VirusScanApp.State.STANDARD || visuals == VirusScanApp.State.DIRTY);
		this.m_progressBar.SetActive(visuals == VirusScanApp.State.IN_PROGRESS);
	}

	private ComputerSoftware GetSoftware()
	{
		return base.GetComponentInParent<VirtualComputer>().GetComputer().GetBiosConfig().GetBootDrive().m_software;
	}

	private IEnumerator ScanProcess()
	{
		this.m_dayEnded = false;
		this.SetVisuals(VirusScanApp.State.IN_PROGRESS);
		bool hasViruses = this.GetSoftware().m_needsScan;
		int maxFiles = ProgramConstants.s_numberProgramsToVirusScan;
		int dirty = 0;
		// Infections are counted only inside a random window. If maxFiles were 300, the window
		// would open at 0 to 99 and close at 150 to 199.
		int virusStart = UnityEngine.Random.Range(0, maxFiles / 3);
		int virusEnd = UnityEngine.Random.Range(maxFiles / 2, maxFiles - maxFiles / 3);
		DateTime start = DateTime.Now;
		string elapsed = string.Empty;
		int files = 0;
		while (files < maxFiles)
		{
			TimeSpan timeSpan = DateTime.Now - start;
			elapsed = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
			this.m_message.text = string.Format(ScriptLocalization.VirusScan.IN_PROGRESS_BODY, files, elapsed, dirty);
			if (hasViruses && files >= virusStart && files <= virusEnd)
			{
				// Each pass in the window adds 0 to 9, so a drive needing a scan can still end
				// with zero and go straight to clean.
				dirty += UnityEngine.Random.Range(0, 10);
			}
			// Because files stays below maxFiles, the fill never exceeds 1.
			this.m_progress.fillAmount = (float)files / (float)(maxFiles - 1);
			// After the day ends, the loop stops yielding and finishes within the current frame.
			if (!this.m_dayEnded)
			{
				yield return new WaitForEndOfFrame();
			}
			// Advances 10 to 999 files per pass, so the displayed count jumps.
			files += UnityEngine.Random.Range(10, 1000);
		}
		if (dirty > 0)
		{
			this.SetVisuals(VirusScanApp.State.DIRTY);
			this.m_message.text = string.Format(ScriptLocalization.VirusScan.DIRTY_BODY, elapsed, dirty);
			// The next button press cleans instead of rescanning. The CLEAN state then hides the
			// button.
			this.m_action = new Action(this.SetClean);
		}
		else
		{
			this.SetClean();
		}
	}

	private void SetClean()
	{
		this.GetSoftware().m_needsScan = false;
		Tutorial.OnScanComplete(base.gameObject);
		this.SetVisuals(VirusScanApp.State.CLEAN);
	}

	private void OnDayEnd()
	{
		this.m_dayEnded = true;
	}

	public Sprite[] m_backgrounds;

	public Sprite[] m_icons;

	public Text m_title;

	public Text m_message;

	public Image m_background;

	public Image m_icon;

	public Text m_buttonText;

	public Button m_button;

	public GameObject m_progressBar;

	public Image m_progress;

	private Action m_action;

	private bool m_dayEnded;

	private enum State
	{
		STANDARD,
		IN_PROGRESS,
		DIRTY,
		CLEAN
	}
}
