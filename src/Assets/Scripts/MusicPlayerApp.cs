/*
 * Drives a music player window on top of the shared music manager. It lists the selected source's
 * tracks and folder links as rows, mirrors the manager's playing, shuffle, loop, mute and volume
 * state in its controls, and scrolls long titles. Awake builds the list, subscribes to the
 * manager's play and track-list events and syncs the controls, and OnDestroy unsubscribes.
 * Handlers forward to the manager, then read back its playing state so that only the matching play
 * or pause button shows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class MusicPlayerApp : MonoBehaviour
{
    public ScrollRect m_trackList;
    public MusicPlayerTrackRow m_rowPrefab;

    public Text m_trackName;
    public Button m_play;
    public Button m_pause;
    public Toggle m_shuffle;
    public Toggle m_loop;
    public Toggle m_mute;
    public Slider m_volume;

    MusicManager m_musicManager;
    MusicManager.MusicSource m_source;
    string m_currentTrack;
    /// <summary>
    /// m_cursor is the character offset the shown title starts at, m_cursorDir is +1 or -1, and
    /// m_timeToCursor counts down the seconds until the next step.
    /// </summary>
    int m_cursor;
    int m_cursorDir;
    float m_timeToCursor;
    private const int VISIBLE_TRACK_LENGTH = 30;

    bool m_suppressVolumeChangeEvent;
    List<MusicPlayerTrackRow> m_rows = new List<MusicPlayerTrackRow>();

    private void Awake()
    {
        m_musicManager = MusicManager.Get();

        if (m_musicManager)
        {
            m_source = m_musicManager.m_musicSource;

            Populate();

            m_musicManager.m_onPlay += new Action<int, string>(PlayTrack);
            m_musicManager.m_onTrackListChange += new Action(Populate);

            //sync with player
            PlayTrack(m_musicManager.GetPlayhead(), m_musicManager.GetTrackName(m_musicManager.m_musicSource, m_musicManager.GetPlayhead()));
            SetPlaying(m_musicManager.IsPlaying());
            m_shuffle.isOn = m_musicManager.IsShuffle();
            m_loop.isOn = m_musicManager.IsLoop();

            m_suppressVolumeChangeEvent = true; //some kind of disgusting hack preventing m_mute conflict
            m_volume.value = m_musicManager.m_volume;
            m_suppressVolumeChangeEvent = false;

            m_mute.isOn = m_musicManager.m_mute;
            Mute();
        }
    }

    private void Update()
    {
        if (m_musicManager)
        {
            if (m_timeToCursor > 0)
                m_timeToCursor -= Time.deltaTime;
            else
            {
                // Only titles longer than 31 characters scroll, and the text is shown from the
                // offset to the end. Each step waits 0.5 s. At offset 0 the direction turns
                // forward and 1.5 s is added; at Length - 30 it turns back. For a 40-character
                // title the offset goes 1 to 10, back down to 0, then up again.
                if (m_currentTrack.Length > VISIBLE_TRACK_LENGTH + 1)
                {
                    m_timeToCursor += 0.5f;

                    m_cursor += m_cursorDir;

                    if (m_cursor == 0)
                    {
                        m_cursorDir = 1;
                        m_timeToCursor += 1.5f;
                    }

                    if (m_cursor >= m_currentTrack.Length - VISIBLE_TRACK_LENGTH)
                        m_cursorDir = -1;

                    m_trackName.text = m_currentTrack.Substring(m_cursor);
                }
            }
        }
    }

    void OnDestroy()
    {
        if (m_musicManager)
        {
            m_musicManager.m_onPlay -= new Action<int, string>(PlayTrack);
            m_musicManager.m_onTrackListChange -= new Action(Populate);
        }
    }

    void PlayTrack(int i, string name)
    {
        // Index -1 clears the stored title, which stops the scrolling, but it leaves the shown
        // text and the button state as they were.
        if (i == -1)
        {
            m_currentTrack = string.Empty;
        }
        else
        {
            // The title is the localized format filled with the 1-based track number and the name.
            // Scrolling restarts from offset 0 after a 2 second pause.
            m_currentTrack = string.Format(I2.Loc.ScriptLocalization.MusicPlayerApp.TRACK_FORMAT_NAME, ((i + 1).ToString()), name);
            m_trackName.text = m_currentTrack;

            m_cursor = 0;
            m_cursorDir = 1;
            m_timeToCursor = 2;

            // Tracks from the Internet source report false to achievements and user files report
            // true; soundtrack tracks report nothing.
            if (m_musicManager.m_musicSource  == MusicManager.MusicSource.Internet)
            {
                Achievements.OnPlayMusic(false);
            }
            else if (m_musicManager.m_musicSource == MusicManager.MusicSource.UserFiles)
            {
                Achievements.OnPlayMusic(true);
            }

            SetPlaying(m_musicManager.IsPlaying());
        }
    }

    void SetPlaying(bool play)
    {
        m_pause.gameObject.SetActive(play);
        m_play.gameObject.SetActive(!play);
    }

    public void OnPrev()
    {
        if (m_musicManager)
        {
            m_musicManager.Prev();
            SetPlaying(m_musicManager.IsPlaying());
        }
    }

    public void OnNext()
    {
        if (m_musicManager)
        {
            m_musicManager.Next();
            SetPlaying(m_musicManager.IsPlaying());
        }
    }

    public void OnPlayPause()
    {
        if (m_musicManager)
        {
            m_musicManager.SetPlaying(!m_musicManager.IsPlaying());
            SetPlaying(m_musicManager.IsPlaying());
        }
    }

    public void Shuffle()
    {
        if (m_musicManager)
            m_musicManager.SetShuffle(m_shuffle.isOn);
    }

    public void Loop()
    {
        if (m_musicManager)
            m_musicManager.SetLoop(m_loop.isOn);
    }

    /// <summary>
    /// Passes the toggle state to the manager, then shows 0 on the slider while muted or the
    /// manager's stored volume otherwise. The suppress flag makes SetVolume ignore these slider
    /// changes.
    /// </summary>
    public void Mute()
    {
        m_musicManager.SetMute(m_mute.isOn);

        //some kind of disgusting hack preventing m_mute conflict
        m_suppressVolumeChangeEvent = true;

        if (m_mute.isOn)
            m_volume.value = 0;
        else
            m_volume.value = m_musicManager.m_volume;

        m_suppressVolumeChangeEvent = false;

    }

    /// <summary>
    /// Handles user slider moves: it stores the new volume in the manager and switches the mute
    /// toggle off.
    /// </summary>
    public void SetVolume()
    {
        if (m_suppressVolumeChangeEvent)
            return;

        m_musicManager.SetVolume(m_volume.value);
        m_mute.isOn = false;
    }

    public void SetTab(int i)
    {
        m_source = (MusicManager.MusicSource)i;
        Populate();
    }

    /// <summary>
    /// Link text is a drive or root (contains ':' or equals '/'), '..', or a folder name starting
    /// with '/'. '..' at a drive root such as C:\ sets an empty path, which Populate lists as
    /// drives. Any other name is combined with the current path and normalised by GetFullPath; the
    /// leading '/' is trimmed so Combine does not treat the name as rooted.
    /// </summary>
    public void FollowLink(string dir)
    {
        string currentDir = m_musicManager.m_userPath;

        if (dir.Contains(":") || dir.Equals("/")) //drive or root
        {
            m_musicManager.SetUserPath(dir);
        }
        else if (dir == ".." && currentDir.EndsWith(":\\")) //goto drives
        {
            m_musicManager.SetUserPath(string.Empty);
        }
        else
        {
            m_musicManager.SetUserPath(Path.GetFullPath(Path.Combine(currentDir, dir.TrimStart(new char[] { '/' }))));
        }

        Populate();
    }

    /// <summary>
    /// Destroys the current rows and rebuilds them for the selected source. Track ordinals from j
    /// start at 1. Folder links carry no ordinal, so user files are numbered from 1 after the
    /// links.
    /// </summary>
    public void Populate()
    {
        foreach (Transform t in m_trackList.content)
        {
            Destroy(t.gameObject);
        }

        int j = 1;

        switch (m_source)
        {
            case MusicManager.MusicSource.SoundTrack:
                for (int i = 0; i < m_musicManager.m_tunes.Length; i++)
                    m_rows.Add(m_rowPrefab.Instantiate(j++, m_musicManager.GetTrackName(m_source, i), m_source, m_trackList.content));
                break;

            case MusicManager.MusicSource.UserFiles:
                {
                    string userDirectory = m_musicManager.m_userPath;

                    // An empty user path means the drive level, where each logical drive becomes a
                    // link. Otherwise a '..' link comes first, then one link for each subfolder
                    // whose name does not begin with '.'.
                    if (userDirectory == string.Empty) //drives
                    {
                        string[] drives = Directory.GetLogicalDrives();
                        foreach(string drive in drives)
                        {
                            m_rows.Add(m_rowPrefab.InstantiateLink(drive, m_trackList.content));
                        }
                    }
                    else
                    {
                        m_rows.Add(m_rowPrefab.InstantiateLink("..", m_trackList.content));
                        string[] directories = Directory.GetDirectories(userDirectory);
                        foreach (string directory in directories)
                        {
                            string dir = Path.GetFileName(directory);
                            bool isHidden = dir[0] == '.';

                            if(!isHidden)
                            {
                                m_rows.Add(m_rowPrefab.InstantiateLink("/" + dir, m_trackList.content));
                            }
                        }
                    }

                    //tunes
                    for (int i = 0; i < m_musicManager.m_userFiles.Length; i++)
                        m_rows.Add(m_rowPrefab.Instantiate(j++, m_musicManager.GetTrackName(m_source, i), m_source, m_trackList.content));

                    break;
                }
                

            case MusicManager.MusicSource.Internet:
                for (int i = 0; i < m_musicManager.m_internetSources.Length; i++)
                    m_rows.Add(m_rowPrefab.Instantiate(j++, m_musicManager.GetTrackName(m_source, i), m_source, m_trackList.content));
                break;
        }
    }

}
