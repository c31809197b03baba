/*
 * Draws esports debug controls with GUILayout: loading the team-select scene, changing league
 * likes, and a row per current job with Complete and Quit buttons. Under each job it lists one
 * line per objective.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace ElraTor
{
	public class DebugEsportsTuner
	{
		public DebugEsportsTuner()
		{}

		public static void GuiLine( int i_height = 1 )
		{}

		public void DoJobSkipper()
		{
			var careerStatus = CareerStatus.Get();

			if( GUILayout.Button( "Load Quick Start Scene" ) )
			{
				SceneManager.LoadScene( "DLC1TeamSelect", LoadSceneMode.Single );
				// LoadScene in Single mode finishes on a later frame, so this logs from the
				// EsportsStoryDLC instance of the scene still loaded.
				SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.DebugLogXP();
			}

			if( GUILayout.Button( "Increment Likes" ) )
			{
				SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.IncrementLikes( 1 );
			}

			if( GUILayout.Button( "Reset Likes" ) )
			{
				SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.ResetLeagueLikes();
			}

			GUILayout.Label( "Current Jobs:" );
			// Loops over an array copy of the jobs, not the live collection, which Complete or
			// Quit may change during the loop.
			foreach( var job in careerStatus.GetJobs().ToArray() )
			{
				using( new GUILayout.HorizontalScope() )
				{
					GUILayout.Label( $"({job.GetDesc().m_id}:{job.GetId()}) {job.GetSubject()}" );

					if( GUILayout.Button( "Complete" ) )
					{
						job.OnCollected();
						SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.DebugLogXP();
					}

					if( GUILayout.Button( "Quit" ) )
					{
						job.OnQuit();
					}
				}

				using( new GUILayout.VerticalScope() )
				{
					// Shows the same fixed label once per objective instead of its details.
					foreach( Objective objective in job.GetObjectives() )
					{
						GUILayout.Label( "No objective forcing unless in Editor" );
					}
				}

				GUILayout.Space( 20 );

				GuiLine();
			}
		}
	}
}
