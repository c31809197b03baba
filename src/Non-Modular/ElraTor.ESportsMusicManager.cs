/*
 * Lets esports tracks be added to the global MusicManager's playlist and later reset. Awake stores
 * a static instance for Instance() to return. Each operation first calls CheckIfDisabled, which
 * logs and skips the work when MusicManager.Get() returns null. The injected state is kept on the
 * story progression rather than here, so a second add or remove does nothing until the other one
 * runs. Exceptions in add, remove and mute are logged instead of being passed on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElraTor
{
    /// <summary>
    /// <para>Handle custom esports tunes in the global MusicManager while retaining the ability to reset back to the base music during scene transitions</para>
    /// </summary>
    public class ESportsMusicManager : MonoBehaviour
    {
        //private vars
        private static ESportsMusicManager s_instance = null;

        //serialized
        [SerializeField]
        private List<AudioClip> m_tunes = null;

        //reference to base music manager
        public MusicManager GetBase
        {
            get
            {
                // The manager is fetched again on each access, never cached, so a null check must
                // come before each use.
                return MusicManager.Get();
            }
        }

        //get num tunes
        public int NumNewTunes
        {
            get
            {
                // m_tunes is a serialized list that defaults to null; if it is not assigned,
                // reading Count throws.
                return m_tunes.Count;
            }
        }

        //Get num tunes
        public int NumBaseTunes
        {
            get
            {
                return MusicManager.Get().m_tunes.Length;
            }
        }

        //=========================================================================

        public static ESportsMusicManager Instance()
        {
            return s_instance;
        }

        //=========================================================================
        //Behavior Functions
        //=========================================================================
        private void Awake()
        {
            // A later Awake replaces the stored instance with no check.
            s_instance = this;
        }

        //returns true when there is no MusicManager in the scene, in which case no operation is performed
        public bool CheckIfDisabled()
        {
            if (MusicManager.Get() == null)
            {
                Debug.Log("Refusing to perform EsportsMusicManager operation! No MusicManager in scene. MusicManager is generated at splash screen and does not destroy between scenes.\nAdd a MusicManager object to the current scene or launch from splascreen scene to resolve.");
                return true;
            }

            return false;
        }

        public bool ValidateValidTrackIndex(int trackIndex)
        {
            // Valid indices run from 0 to NumNewTunes minus 1. With 3 tunes, index 3 gives 4 > 3
            // and is rejected, and -1 is rejected by the second test.
            if (trackIndex + 1 > NumNewTunes || trackIndex < 0)
            {
                Debug.LogError($"ESportsMusicManager - Not a valid index selection: {trackIndex}");
                return false;
            }

            return true;
        }

        //=========================================================================
        //Functions
        //=========================================================================

        /// <summary>
        /// <para>Mutes or unmutes the base game music manager.</para>
        /// </summary>
        public void SetMute(bool isMute)
        {
            if (CheckIfDisabled() == false)
            {
                try
                {
                    // Both catch blocks only log, so a failed mute leaves the music state as it
                    // was.
                    GetBase.SetMute(isMute);
                }
                catch (NullReferenceException e)
                {
                    Debug.LogError($"Failed to mute base MusicManager: {e.Message}");
                }
                catch (Exception e)
                {
                    Debug.LogError($"Failed to mute base MusicManager: {e.Message}");
                }
            }
        }

        /// <summary>
        /// <para>Plays an esports track using the base music source.</para>
        /// </summary>
        /// <param name="trackIndex"></param>
        public void PlayTrackESportsOneShot(int trackIndex)
        {
            if (CheckIfDisabled() == false)
            {
                // The index is not checked here. A bad index makes the List indexer throw, so
                // callers can check it first with ValidateValidTrackIndex.
                GetBase.PlayMusicSourceTrack(m_tunes[trackIndex]);
            }
        }

        /// <summary>
        /// <para>Adds the esports tunes to the base MusicManager, once until they are removed again.</para>
        /// </summary>
        public void AssignTunesToBaseMusicManager()
        {
            if (CheckIfDisabled() == false)
            {
                try
                {
                    // The progression flag prevents the same tracks from being added twice across
                    // calls and scenes.
                    if (SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.isEsportsTracksInjected() == false)
                    {
                        // Only the first three tunes are added. With fewer than three, the List
                        // indexer throws ArgumentOutOfRangeException, which the general Exception
                        // catch handles. Any tunes added before the throw stay, and the flag stays
                        // false.
                        GetBase.AddTrackEnd(m_tunes[0]);
                        GetBase.AddTrackEnd(m_tunes[1]);
                        GetBase.AddTrackEnd(m_tunes[2]);
                        // The playlist is refreshed only after all three adds, and the flag is set
                        // last.
                        GetBase.RefreshMusic();
                        SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.SetEsportsTracksInjected(true);
                    }
                }
                catch (NullReferenceException e)
                {
                    Debug.LogError($"Failed to add Esports tunes to MusicManager: {e.Message}");
                }
                catch (IndexOutOfRangeException e)
                {
                    Debug.LogError($"Failed to add Esports tunes to MusicManager: {e.Message}");
                }
                catch (Exception e)
                {
                    Debug.LogError($"Failed to add Esports tunes to MusicManager: {e.Message}");
                }
            }
        }

        /// <summary>
        /// <para>Resets the music in the base MusicManager, undoing AssignTunesToBaseMusicManager().</para>
        /// </summary>
        public void RemoveTunesToBaseMusicManager()
        {
            if (CheckIfDisabled() == false)
            {
                try
                {
                    if (SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.isEsportsTracksInjected())
                    {
                        // Only RefreshMusic is called here, and the flag is then cleared so the
                        // next assign adds the tracks again.
                        GetBase.RefreshMusic();
                        SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.SetEsportsTracksInjected(false);
                    }
                }
                catch (NullReferenceException e)
                {
                    Debug.LogError($"Failed to remove Esports tunes from MusicManager: {e.Message}");
                }
                catch (IndexOutOfRangeException e)
                {
                    Debug.LogError($"FailedFailed to remove Esports tunes from MusicManager: {e.Message}");
                }
                catch (Exception e)
                {
                    Debug.LogError($"Failed to remove Esports tunes from MusicManager: {e.Message}");
                }
            }
        }

        /// <summary>
        /// <para>Resets the music back when quitting.</para>
        /// </summary>
        public void Shutdown()
        {
            // Shutdown does the same as a remove, so quitting leaves the flag false.
            RemoveTunesToBaseMusicManager();
        }
    }
}
