/*
 * Draws a debug panel for the esports DLC with Unity's immediate-mode GUI, so DoMiscMenu runs
 * again on every GUI event. One button opens the in-game Shop by clicking its icon twice. A
 * temporary ShopUseDelayedSceneRefresh component then waits for the shop scene, fills it with a
 * week's cheat-buy parts and buys them. Other buttons check prebuilt computers for physical
 * collisions, one at a time or all through a coroutine guarded by m_testingAll, and clean up the
 * builder afterwards. Helper methods match career jobs to cheat-buy entries in computersInScene,
 * swap in the entry's parts, reload the result onto its delivery bench and log each step into
 * AutoSizeSummaryBufferEntry buffers.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Rewired;
using Object = UnityEngine.Object;

namespace ElraTor
{
	public class DebugDLCMiscMenu
	{
		/// <summary>
		/// True while TestComputerList runs; DoMiscMenu disables the "Test all Prebuilds" button
		/// during that time, so a second run cannot start over the first.
		/// </summary>
		private bool m_testingAll;
		/// <summary>
		/// Flipped by the "PC Auto-Build Tool" button; while true, the summary window is drawn on
		/// every GUI pass.
		/// </summary>
		private bool showAutoBuildSummary;
		private int tabSelection = 0;

		private bool initialised;

		/// <summary>
		/// GUI.Window returns the dragged rectangle and DoMiscMenu writes it back here, so the
		/// window keeps its position between passes.
		/// </summary>
		private Rect windowRect = new Rect( 400, 20, 600, 400 );

		private List<AutoSizeSummaryBufferEntry> autoBuildResultsBuffer = new List<AutoSizeSummaryBufferEntry>();
		private List<AutoSizeSummaryBufferEntry> autoBuildListComputersBuffer = new List<AutoSizeSummaryBufferEntry>();

		/// <summary>
		/// Holds at most two digits typed into the week field; when empty, the current week is used
		/// instead.
		/// </summary>
		private string chosenWeek = string.Empty;
		private Vector2 summaryScrollPos = Vector2.zero;
		private Vector2 computerListScrollPos = Vector2.zero;

		/// <summary>
		/// Gives the shop purchase a MonoBehaviour to run its coroutine on, because the menu class
		/// is not one. DoMiscMenu sets m_teamId and m_week before it calls UseShopAfterDelay.
		/// </summary>
		class ShopUseDelayedSceneRefresh : MonoBehaviour
		{
			public string m_teamId;
			public int m_week;

			public void UseShopAfterDelay()
			{
				StartCoroutine( DelayToUseShop() );
			}

			private IEnumerator DelayToUseShop()
			{
				// give time for the scene to refresh
				yield return new WaitForEndOfFrame();

				Shop scene_shop = FindObjectOfType<Shop>();
				if( scene_shop == null )
				{
					Debug.LogError( "Failed to grab the shop" );
				}
				else
				{
					// wait a frame for the shop to initialise
					yield return null;

					List<ESportsCheatBuyDesc> entries = SceneOnlySingleton<EsportsStoryDLC>.Instance.CheatBuy.GetWeekEntriesByTeam( m_teamId, m_week, true ); // the cheat buy entries for the target team
					if( entries == null )
					{
						entries = SceneOnlySingleton<EsportsStoryDLC>.Instance.CheatBuy.GetWeekEntriesByWeek( m_week, true ); // generic parts that any team can use for the target week
					}

					if( entries == null )
					{
						Debug.LogError( "DebugDLCMiscMenu: Failed to get any cheat buy entries" );
					}
					else
					{
						foreach( ESportsCheatBuyDesc entry in entries )
						{
							foreach( string part in entry.m_parts )
							{
								// Yields before every part, empty ones included, so n parts take
								// at least n frames before the purchase happens.
								yield return null;
								if( string.IsNullOrEmpty( part ) == false )
								{
									PartDesc p = PartsDatabase.GetPartFromID( part );
									ShopEntry shopEntry = new ShopEntry( p );
									scene_shop.AddItem( shopEntry );
								}
							}
						}

						// The flag is set only around OnBuy and cleared right after it, so it
						// affects this single purchase.
						scene_shop.m_forceSameDay = true;

						scene_shop.OnBuy();
						scene_shop.m_forceSameDay = false;
					}

					// clean up
					Destroy( this );
				}
			}
		}

		/// <summary>
		/// Groups a job's saved computer, the esports job itself and the cheat-buy entry matched to
		/// it. AutoBuildInitialise stores these under the computer id in computersInScene.
		/// </summary>
		class ComputerMetadata
		{
			public ComputerSave m_jobSave;
			public EsportsJob m_esportsJob;
			public ESportsCheatBuyDesc m_cheatBuyEntry;
		}

		private Dictionary<string, ComputerMetadata> computersInScene = new Dictionary<string, ComputerMetadata>();

		public DebugDLCMiscMenu()
		{}

		/// <summary>
		/// Generates the computer from the prebuild and asks SaveLoadSystem whether its physical
		/// parts collide. A collision only logs an error. A SaveLoadSystem must be present in the
		/// scene, because the search result is used without a check.
		/// </summary>
		private static void TestComputer( string _pcID )
		{
			Debug.Log( "***************************************************************" );
			Debug.Log( "**** Testing: " + _pcID );
			//make sure the prebuild doesn't have collisions
			ComputerSave save = CareerDesc.GetPreBuild( _pcID ).GenerateComputer();
			var slsys = Object.FindObjectOfType<SaveLoadSystem>();
			if( slsys.PhysicComputerHasCollisions( save ) )
			{
				Debug.LogErrorFormat( "The Prebuild {0} has collisions", _pcID );
			}
		}

		/// <summary>
		/// Tests one prebuild per frame by waiting for the end of the frame between ids, and runs
		/// CleanUp once after the last one.
		/// </summary>
		private IEnumerator TestComputerList( string[] _list )
		{
			m_testingAll = true;
			for( int i = 0; i < _list.Length; ++i )
			{
				TestComputer( _list[i] );
				yield return new WaitForEndOfFrame();
			}
			m_testingAll = false;
			CleanUp();
		}

		/// <summary>
		/// Does nothing when no PCBuilder is in the scene.
		/// </summary>
		private void CleanUp()
		{
			//to remove all objects in the scene
			PCBuilder pcBuilder = Object.FindObjectOfType<PCBuilder>();
			if( pcBuilder )
			{
				pcBuilder.CleanUp();
			}
		}

		private string GetCurrentTeamId()
		{
			EsportsStoryDLC.EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
			EsportsTeamDesc activeTeam = progression.CurrentTeam;
			string activeTeamId = activeTeam.ID;
			return activeTeamId;
		}
		/// <summary>
		/// Adds one to the index from GetWeekForToday, so an index of 0 for today gives week 1.
		/// </summary>
		private int GetCurrentRound()
		{
			EsportsEventDesc eventDesc = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentEvent;
			int weekNumber = eventDesc.GetWeekForToday( CareerStatus.Get().GetToday() ) + 1;
			return weekNumber;
		}

		/// <summary>
		/// For each computer id that has a cheat-buy entry for the current week, scans the career
		/// jobs for esports jobs whose StoryEventID equals that id and whose computer save exists,
		/// and records each match. If nothing matched, an ERROR entry goes into the results buffer.
		/// Returns true in every case.
		/// </summary>
		private bool AutoBuildInitialise()
		{
			autoBuildResultsBuffer.Clear();

			string[] pcIds = CareerDesc.GetComputerIds();
			int currentWeek = GetCurrentRound();

			foreach( string pcId in pcIds )
			{
				// get the current team id and grab the cheat buy entry
				ESportsCheatBuyDesc cheatEntry = SceneOnlySingleton<EsportsStoryDLC>.Instance.CheatBuy.GetCheatBuyInTargetWeek( currentWeek, pcId );

				if( cheatEntry == null )
				{
					continue;
				}

				foreach( Job activeJob in CareerStatus.Get().GetJobs() )
				{
					EsportsJob esportsJob = activeJob as EsportsJob;

					if( esportsJob == null )
					{
						continue;
					}

					string jobPcId = esportsJob.StoryEventID;

					if( jobPcId == pcId )
					{
						// we have a match, get the PCs in the scene
						ComputerSave jobSave = WorkshopController.Get().slsys.GetComputerForJob( activeJob );

						if( jobSave == null )
						{
							continue;
						}

						ComputerMetadata newComputerMetadata = new ComputerMetadata();
						newComputerMetadata.m_esportsJob = esportsJob;
						newComputerMetadata.m_jobSave = jobSave;
						newComputerMetadata.m_cheatBuyEntry = cheatEntry;

						// Dictionary.Add throws when pcId is already a key, so computersInScene
						// must not already hold this id.
						computersInScene.Add( pcId, newComputerMetadata );
					}
				}
			}

			if( computersInScene.Count == 0 )
			{
				AutoSizeSummaryBufferEntry errorEntry = new AutoSizeSummaryBufferEntry();
				errorEntry.SetName( "ERROR" );
				errorEntry.AddBufferEntry( "Failed to match any computers in the scene" );
				autoBuildResultsBuffer.Add( errorEntry );
			}

			return true;
		}

		/// <summary>
		/// Builds one buffer entry per matched computer that lists the ids of all its parts. The
		/// list buffer is never cleared here, so each call appends a further copy.
		/// </summary>
		private void DrawComputersInScene()
		{
			foreach( KeyValuePair<string, ComputerMetadata> pairEntry in computersInScene )
			{
				if( pairEntry.Key == null )
				{
					continue;
				}
				if( pairEntry.Value == null )
				{
					continue;
				}

				AutoSizeSummaryBufferEntry computerBufferEntry = new AutoSizeSummaryBufferEntry();
				computerBufferEntry.SetName( pairEntry.Key );

				// go through all parts in the PC Save
				foreach( PartInstance workingPart in pairEntry.Value.m_jobSave.GetAllParts() )
				{
					computerBufferEntry.AddBufferEntry( workingPart.GetPartId() );
				}

				autoBuildListComputersBuffer.Add( computerBufferEntry );
			}
		}

		/// <summary>
		/// Looks up one part per PartDesc.Type slot and collects the broken ones, keyed by their
		/// part description id. Returns null for a null save, and an empty dictionary when nothing
		/// is broken.
		/// </summary>
		Dictionary<string, PartInstance> GetComputerBrokenParts( ComputerSave jobSave )
		{
			if( jobSave == null )
			{
				return null;
			}

			IEnumerable<PartDesc.Type> allParts = Enum.GetValues( typeof( PartDesc.Type ) ).Cast<PartDesc.Type>();

			Dictionary<string, PartInstance> brokenParts = new Dictionary<string, PartInstance>();

			foreach( PartDesc.Type partType in allParts )
			{
				PartInstance workingPart = jobSave.GetPart( partType );

				if( workingPart == null )
				{
					continue;
				}

				if( workingPart.IsBroken() )
				{
					brokenParts.Add( workingPart.GetPart().m_id, workingPart );
				}
			}

			return brokenParts;
		}

		/// <summary>
		/// For each non-empty part id in the entry, a broken part with the same id is replaced
		/// first. Otherwise an empty slot of that type gets the part at index 0, or else the part
		/// already in that slot is replaced. For example, if the entry lists "A" and a broken "A"
		/// is fitted, it is swapped for a new "A". Each action is logged to bufferEntry.
		/// </summary>
		private void ReplaceComputerPartsWithCheatBuyEntry( ComputerSave jobSave, Dictionary<string, PartInstance> brokenParts, ESportsCheatBuyDesc cheatBuyEntry, ref AutoSizeSummaryBufferEntry bufferEntry )
		{
			IEnumerable<PartDesc.Type> allParts = Enum.GetValues( typeof( PartDesc.Type ) ).Cast<PartDesc.Type>();

			// go through all parts in the cheat buy entry and replace as necessary
			foreach( string partEntry in cheatBuyEntry.m_parts )
			{
				if( string.IsNullOrEmpty( partEntry ) )
				{
					continue;
				}

				PartInstance newPart = new PartInstance( partEntry );

				PartDesc.Type newPartType = newPart.GetPart().m_type;

				// allParts holds every declared enum value, so only types outside the
				// PartDesc.Type enum are skipped.
				if( allParts.Contains( newPartType ) == false )
				{
					continue;
				}

				if( brokenParts.ContainsKey( partEntry ) )
				{
					bufferEntry.AddBufferEntry( "Replaced part: " + brokenParts[partEntry].GetPartId() );
					jobSave.ReplacePart( brokenParts[partEntry], newPart );
				}
				else
				{
					PartInstance existingPart = jobSave.GetPart( newPartType );

					if( existingPart == null )
					{
						bufferEntry.AddBufferEntry( "Adding new part: " + newPart.GetPartId() );
						// we have an empty slot so we have to use this
						jobSave.SetPart( newPartType, newPart, 0 );
					}
					else
					{
						bufferEntry.AddBufferEntry( "Replacing existing part: " + existingPart.GetPartId() + " with: " + newPart.GetPartId() );
						// try and replace an existing part to keep a mounting
						jobSave.ReplacePart( existingPart, newPart );
					}
				}
			}
		}

		/// <summary>
		/// Works on jobSave.Clone(), finishes it, then loads it onto the DELIVERY bench whose job
		/// id matches the esports job. Afterwards the colliding slots are logged and destroyed.
		/// </summary>
		private void ApplyPartChangesAndRemoveCollisions( ComputerSave jobSave, EsportsJob esportsJob, ref AutoSizeSummaryBufferEntry bufferEntry )
		{
			jobSave = jobSave.Clone();
			jobSave.FinishLoop();
			jobSave.Finish();

			BenchSlot[] allBenchSlots = WorkshopController.Get().slsys.benchSlots;

			// find the blue slot and load the new computer onto it
			foreach( BenchSlot bench in allBenchSlots )
			{
				if( bench.m_type != BenchSlot.Type.DELIVERY )
				{
					continue;
				}

				if( bench.m_status.jobID == esportsJob.GetId() )
				{
					Case pcCase = WorkshopController.Get().slsys.LoadComputer( jobSave, bench.transform, true );
					bench.SetCaseInSlot( pcCase, bench.m_status );

					// check this is a valid build
					List<Slot> collidingSlots = WorkshopController.Get().slsys.PhysicsComputerHasCollidingParts( jobSave );

					// A null list means there are no colliding parts to remove on this bench.
					if( collidingSlots == null )
					{
						continue;
					}

					foreach( Slot curSlot in collidingSlots )
					{
						bufferEntry.AddBufferEntry( "Part is colliding: " + curSlot.part.GetPartId() + " will remove" );
						// Destroys the Slot component; Unity carries out Object.Destroy at the end
						// of the frame.
						Object.Destroy( curSlot );
					}

					collidingSlots.Clear();
				}
			}
		}

		private void DoTabSelectGui( int tabSelection )
		{}

		private void DoAutoBuildSummaryWindow( int windowId )
		{}

		public void DoMiscMenu()
		{
			using( new GUILayout.VerticalScope() )
			{
				// The text field accepts at most two characters, and the regex then strips
				// non-digits, for example "3a" becomes "3". This way int.Parse below only ever
				// sees digits.
				chosenWeek = GUI.TextField( new Rect( 10, 0, 20, 20 ), chosenWeek, 2 );
				chosenWeek = Regex.Replace( chosenWeek, "[^0-9]", string.Empty );

				GUILayout.Space( 20 );

				int currentWeek = GetCurrentRound();
				// "5" targets week 5; an empty field uses GetCurrentRound, for example week 3 when
				// today's index is 2.
				int targetWeek = (string.IsNullOrEmpty( chosenWeek ) == true) ? currentWeek : int.Parse( chosenWeek );

				// Give the player all parts for the target week
				if( GUILayout.Button( "Buy all parts for week" ) )
				{
					// get the current team id and grab the cheat buy entry
					string activeTeamId = GetCurrentTeamId();
					// Needs a GameObject named "OS" whose children carry the ProgramIcon desktop
					// icons.
					GameObject osObject = GameObject.Find( "OS" );
					GameObject osGameObject = new GameObject();
					var shopScenePreLoadingObject = osGameObject.AddComponent<ShopUseDelayedSceneRefresh>();
					shopScenePreLoadingObject.m_week = targetWeek;
					shopScenePreLoadingObject.m_teamId = activeTeamId;
					List<ProgramIcon> programIcons = osObject.transform.GetComponentsInChildren<ProgramIcon>().ToList();
					// grab the Shop from the program icons
					ProgramIcon shopButton = null;
					foreach( ProgramIcon programIcon in programIcons )
					{

						// The shop icon is found by its displayed text, not by a reference.
						if( programIcon.m_text.text == "Shop" )
						{
							shopButton = programIcon;
							break;
						}
					}
					// simulate clicking the shop twice to get to the scene
					if( shopButton == null )
					{
						Debug.LogError( "Failed to grab the shop icon" );
						return;
					}
					shopButton.OnClick();
					shopButton.OnClick();

					// note: the scene must be loaded properly for this to work
					shopScenePreLoadingObject.UseShopAfterDelay();
				}


				if( GUILayout.Button( "PC Auto-Build Tool" ) )
				{
					showAutoBuildSummary = !showAutoBuildSummary;
				}

				if( showAutoBuildSummary )
				{
					windowRect = GUI.Window( 0, windowRect, DoAutoBuildSummaryWindow, "Auto-build Tool" );
				}

				GUILayout.Space( 20 );

				DebugEsportsTuner.GuiLine();

				// Testing PC Builds
				string[] pcIds = CareerDesc.GetComputerIds();
				GUI.enabled = !m_testingAll;
				if( GUILayout.Button( "Test all Prebuilds" ) )
				{
					Debug.ClearDeveloperConsole();
					// Runs on the EsportsStoryDLC instance, because this menu is not a
					// MonoBehaviour and cannot start coroutines itself.
					SceneOnlySingleton<EsportsStoryDLC>.Instance.StartCoroutine( TestComputerList( pcIds ) );
				}
				GUI.enabled = true;

				GUILayout.Space( 20 );

				DebugEsportsTuner.GuiLine();

				foreach( string pcID in pcIds )
				{
					if( GUILayout.Button( "Test:" + pcID ) )
					{
						// A single test and its cleanup both finish within this GUI call, with no
						// coroutine involved.
						TestComputer( pcID );
						CleanUp();
					}
				}
			}
		}

		/// <summary>
		/// A named list of log lines for the summary window. SetName and AddBufferEntry ignore null
		/// or empty input, so an earlier name or the existing lines stay unchanged.
		/// </summary>
		private class AutoSizeSummaryBufferEntry
		{
			public string computerName;
			public List<string> logBuffer = new List<string>();

			public void SetName( string name )
			{
				if( string.IsNullOrEmpty( name ) )
				{
					return;
				}

				computerName = name;
			}

			public void AddBufferEntry( string bufferLine )
			{
				if( string.IsNullOrEmpty( bufferLine ) )
				{
					return;
				}

				logBuffer.Add( bufferLine );
			}
		}
	}
}
