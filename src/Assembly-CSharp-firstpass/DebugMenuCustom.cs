/*
 * Draws developer debug panels with Unity's immediate-mode GUILayout. Each Do method must be
 * called from GUI drawing code, rebuilds its controls on every call, and acts on a button only in
 * the call where it is clicked. AchievementDebug shows achievement progress and can reset it all.
 * CareerDebug edits cash, kudos and star rating, completes or quits current jobs, generates random
 * or story jobs after DoJobDesc checks their prerequisites, and previews generated job text
 * without adding the job to the career. DebugVars keeps static toggles and screenshot size text
 * that persist between draws, and its DoGUI draws their controls.
 */
using UnityEngine;
using System.Linq;
using I2.Loc;

public class AchievementDebug
{
	/// <summary>
	/// Only Reset All acts; each row shows the id, progress out of target, and a completion
	/// checkbox.
	/// </summary>
	public void DoAchievement()
	{
		if (GUILayout.Button("Reset All"))
		{
			Achievements.ResetAll();
		}

		foreach (var a in Achievements.GetAchievements())
		{
			using (new GUILayout.HorizontalScope())
			{
				GUILayout.Label(a.m_id);
				GUILayout.Label(Achievements.GetProgress(a.m_id).ToString() + "/" + a.m_target);

				bool complete = Achievements.IsCompleted(a.m_id);

				// The returned value is discarded, so the checkbox only displays completion and
				// clicking it changes nothing.
				GUILayout.Toggle(complete, "Complete");
			}
		}
	}
}


public class CareerDebug
{
	bool showInactiveStoryJobs;
	bool showInactiveRandomJobs;

	/// <summary>
	/// Id passed to Generate for the text preview; New job increments it, so the next preview is
	/// generated with a different id.
	/// </summary>
	int m_jobIndex = 1;
	JobDesc m_currentJob;
	/// <summary>
	/// Preview built by RegenerateText; it stays null until a job is picked in DoRandomText, which
	/// keeps the New job button hidden until m_currentJob is set.
	/// </summary>
	Job m_viewingJob;

	public void DoCareer()
	{
		var cs = CareerStatus.Get();
		using (new GUILayout.HorizontalScope())
		{
			if (GUILayout.Button("Gain $1000"))
			{
				cs.AddCash(1000);
			}

			if (GUILayout.Button("Gain 1000K"))
			{
				cs.AddKudos(1000);
			}
		}

		using (new GUILayout.HorizontalScope())
		{
			if (GUILayout.Button("Gain $1000000"))
			{
				cs.AddCash(1000000);
			}

			if (GUILayout.Button("Gain 1000000K"))
			{
				cs.AddKudos(1000000);
			}
		}

    DebugVars.s_showHiddenObjectives = GUILayout.Toggle(DebugVars.s_showHiddenObjectives, "Show hidden objectives");
    DebugVars.s_showDiagnoseObjectives = GUILayout.Toggle(DebugVars.s_showDiagnoseObjectives, "Show diagnose objectives");
    // Makes the accept button always available
    DebugVars.s_allowAcceptAny = GUILayout.Toggle(DebugVars.s_allowAcceptAny, "Allow accept ignoring requirements");

    using (new GUILayout.HorizontalScope())
		{
			if (GUILayout.Button("-"))
			{
				// Steps by 0.1 per click; no bound is applied here, so repeated clicks pass
				// straight to SetStarRating.
				CareerStatus.Get().SetStarRating(CareerStatus.Get().GetStarRating() - 0.1f);
			}

			GUILayout.Label(string.Format("Star rating: {0}", CareerStatus.Get().GetStarRating()));

			if (GUILayout.Button("+"))
			{
                CareerStatus.Get().SetStarRating(CareerStatus.Get().GetStarRating() + 0.1f);
            }

            // Runs on every draw, not only after a click, and pushes the career rating to the
            // player's star display if a PlayerStatus with one exists.
            PlayerStatus player = Object.FindObjectOfType<PlayerStatus>();
            if (player && player.m_starRating)
            {
                player.m_starRating.SetRating(CareerStatus.Get().GetStarRating());
            }
        }

		GUILayout.Label ("Current Jobs:");

		// Loops over a copy, so a Complete or Quit that changes the job collection does not alter
		// the sequence being enumerated.
		foreach (var job in cs.GetJobs().ToArray())
		{
			using (new GUILayout.HorizontalScope())
			{
				GUILayout.Label(string.Format("({0}:{1}) {2}", job.GetDesc().m_id, job.GetId(), job.GetSubject()));
				if (GUILayout.Button("Complete"))
				{
					job.OnCollected();
				}
				if (GUILayout.Button("Quit"))
				{
					job.OnQuit();
				}

				// Jobs carrying generation info are marked New and show the version and commit
				// they were generated with; the toggle's result is ignored.
				bool isNew = job.m_generationInfo != null;

				GUILayout.Toggle(isNew, isNew ? "New" : "Old");
				if (isNew) { GUILayout.Label(string.Format("v.{0}, {1}", job.m_generationInfo.m_gameVersion, job.m_generationInfo.m_commit)); }
			}
		}

		GUILayout.Label ("Random Jobs");

		showInactiveRandomJobs = GUILayout.Toggle (showInactiveRandomJobs, "Show inactive");
		foreach (var job in CareerDesc.GetRandomJobs()) {
			// True only in the call where that row's Generate button was clicked.
			if (DoJobDesc (job, showInactiveRandomJobs, cs)) {
				GenerateJob (job);
			}
		}
        // Generates every random job description, skipping the prerequisite checks that DoJobDesc
        // applies.
        if (GUILayout.Button("Generate All Random Jobs"))
        {
            foreach (var job in CareerDesc.GetRandomJobs())
            {
                GenerateJob(job);
            }
        }

        GUILayout.Label ("Story Jobs");
		showInactiveStoryJobs = GUILayout.Toggle (showInactiveStoryJobs, "Show inactive");
		foreach (var job in CareerDesc.GetStoryJobs()) {
			if (DoJobDesc (job, showInactiveStoryJobs, cs)) {
				GenerateJob (job);
			}
		}
	}

	/// <summary>
	/// Each attempt asks CareerStatus for a job id and adds the first valid job. The post-increment
	/// compares 0 through 10, so after 11 invalid jobs it logs a warning and adds nothing.
	/// </summary>
	void GenerateJob(JobDesc desc)
	{
		var cs = CareerStatus.Get();

		var attempts = 0;
		while (true) {
			Job job = desc.Generate(cs.GetNextJobId());
			if (job.IsValid ()) {
				cs.AddJob (job);
				break;
			} else {
				if (attempts++ == 10) {
					Debug.LogWarning ("Gave up after 10 tries");
					break;
				}
			}
		}
	}

	bool DoJobDesc(JobDesc job, bool showInactive, CareerStatus cs)
	{
		using (new GUILayout.HorizontalScope())
		{
			// The kudos minimum is inclusive and the maximum exclusive, while both rating bounds
			// are inclusive. For example, with kudos 500 and a 0-500 range the job fails, and its
			// label gains <KUDOS 0-500>.
			bool kudosFits = cs.GetKudos() >= job.m_minPreReqKudos && cs.GetKudos() < job.m_maxPreReqKudos;
			bool ratingFits = cs.GetStarRating() >= job.m_minPreReqRating && cs.GetStarRating() <= job.m_maxPreReqRating;
      // An empty prerequisite means none is needed.
      bool preReqFits = (job.m_preRequisite == string.Empty || cs.GetCompletedJobs().Contains(job.m_preRequisite));
			bool isReoccuring = (!job.m_isStory || !cs.GetCompletedJobs().Contains(job.m_id)); // false if the job is both story and already completed - 
																							   // still might be true if they run the game from before reoccurring job distinction was made
			bool isValidStory = (!job.m_isStory || !cs.GetGeneratedJobs().Contains(job.m_id)); // false if the job is story and already generated
			bool isValidRandom = (job.m_isStory || !cs.GetCurrentJobDesc().Contains(job)); // false if the job is random and it is already active

			// With showInactive set, the row is drawn even if a check fails and is tagged with
			// every failed check; otherwise only jobs passing all six checks appear.
			if (showInactive || (kudosFits && preReqFits && isReoccuring && isValidStory && ratingFits && isValidRandom))
			{
				string label = string.Format("{0} ({1})", job.m_id, job.m_type);
				if (!kudosFits)
				{
					label += string.Format(" <KUDOS {0}-{1}>", job.m_minPreReqKudos, job.m_maxPreReqKudos);
				}
				if (!ratingFits)
				{
					label += string.Format(" <RATING {0}-{1}>", job.m_minPreReqRating, job.m_maxPreReqRating);
				}
				if (!preReqFits)
				{
          label += string.Format(" <PREREQ:{0}>", job.m_preRequisite);
				}
				if (!isReoccuring)
				{
					label += " <DONE>";
				}
				if (!isValidStory)
				{
					label += " <GENERATED>";
				}
				if (!isValidRandom)
				{
					label += " <ALREADY_ACTIVE>";
				}

				GUILayout.Label(label);
				if (GUILayout.Button("Generate"))
				{
					// Returning from inside the using block still disposes the scope, so the
					// horizontal group is closed.
					return true;
				}
			}
		}

		return false;
	}

	public void DoRandomText()
	{
		using (new GUILayout.HorizontalScope())
		{
			using (new GUILayout.VerticalScope())
			{
				foreach (var job in CareerDesc.GetRandomJobs())
				{
					// Lists every random job, inactive ones included; clicking Generate selects
					// the job for preview instead of adding it to the career.
					if (DoJobDesc(job, true, CareerStatus.Get()))
					{
						m_currentJob = job;
						RegenerateText();
					}
				}
			}

			using (new GUILayout.VerticalScope())
			{
				if (m_viewingJob != null)
				{
					if (GUILayout.Button("New job"))
					{
						m_jobIndex++;
						RegenerateText();
					}

					GUILayout.Label("From:" + m_viewingJob.GetFrom());
					GUILayout.Label("Subject:" + m_viewingJob.GetSubject());
					GUILayout.Label(m_viewingJob.GetBody(), GUILayout.Width(300));
				}
            }
		}
	}

	/// <summary>
	/// Requires m_currentJob; the preview Job is only stored here and never passed to CareerStatus.
	/// </summary>
	void RegenerateText()
	{
		m_viewingJob = m_currentJob.Generate(m_jobIndex);
	}
}

/// <summary>
/// Static toggles and screenshot size that outlive any panel instance; DoGUI draws their controls.
/// </summary>
public static class DebugVars
{
	public static bool s_fastWork = false;

	public static bool s_instant3DMark = false;

	public static bool s_instantOCCT = false;

	public static bool s_installAllApps = false;

    public static bool s_generateAllIcons = false;

    public static bool s_showSelectedItem = false;

	public static bool s_slowDown = false;

	/// <summary>
	/// Kept as text because GUILayout.TextField edits strings; nothing here checks that they are
	/// numbers.
	/// </summary>
	public static string s_screenShotWidth = "1920";
	public static GUIStyle m_WidthGUIStyle = GUIStyle.none;
	public static string s_screenShotHeight = "1080";
	public static GUIStyle m_HeightGUIStyle = GUIStyle.none;

  public static bool s_showDiagnoseObjectives = false;

  public static bool s_showHiddenObjectives = false;

  public static bool s_allowAcceptAny = false;

  public static void DoGUI()
	{
		// The string-to-GUIStyle conversion looks the named style up in the current GUI skin. It
		// is done on first draw, and GUIStyle.none marks the style as not yet set.
		if (m_WidthGUIStyle == GUIStyle.none)
		{
			m_WidthGUIStyle = "ScreenShotWidth";
		}

		if (m_HeightGUIStyle == GUIStyle.none)
		{
			m_HeightGUIStyle = "ScreenShotHeight";
		}

		s_fastWork = GUILayout.Toggle(s_fastWork, "Fast work");
		s_instant3DMark = GUILayout.Toggle(s_instant3DMark, "Instant 3DMark");
		s_instantOCCT = GUILayout.Toggle(s_instantOCCT, "Instant OCCT");
		s_installAllApps = GUILayout.Toggle(s_installAllApps, "Install all apps");
        s_generateAllIcons = GUILayout.Toggle(s_generateAllIcons, "Auto generate all icons");
        s_showSelectedItem = GUILayout.Toggle(s_showSelectedItem, "Show selected item when working on PC");
        s_slowDown = GUILayout.Toggle(s_slowDown, "Artificial slow down (ms per frame)");

		using (new GUILayout.HorizontalScope())
		{

            GUILayout.Label("Press 'K' for screenshot - dimensions:");
			s_screenShotWidth = GUILayout.TextField(s_screenShotWidth, m_WidthGUIStyle);
			GUILayout.Label("x");
			s_screenShotHeight = GUILayout.TextField(s_screenShotHeight, m_HeightGUIStyle);
		}
	}
}
