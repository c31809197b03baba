/*
 * Creates one row of the music player list, either a numbered track with an enable tick box or a
 * folder link. Selecting a track asks the music manager to play it; selecting a link passes its
 * text to the enclosing player app.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicPlayerTrackRow : MonoBehaviour
{
    public Text m_trackName;
    public Toggle m_toggle;
    public GameObject m_tickBox;

    int m_index;
    MusicManager.MusicSource m_source;

    public MusicPlayerTrackRow Instantiate(int ord, string track, MusicManager.MusicSource source, Transform parent)
    {
        return InternalInstantiate(ord, string.Format(I2.Loc.ScriptLocalization.MusicPlayerApp.TRACK_FORMAT_NAME, ord.ToString(), track), source, parent);
    }

    public MusicPlayerTrackRow InstantiateLink(string directory, Transform parent)
    {
        return InternalInstantiate(0, directory, MusicManager.MusicSource.SoundTrack, parent);
    }

    /// <summary>
    /// Ordinal 0 marks a link: its index becomes -1, which OnSelect checks, and its tick box and
    /// toggle are turned off. Track ordinals are 1-based, so the stored index is ord - 1.
    /// </summary>
    private MusicPlayerTrackRow InternalInstantiate(int ord, string text, MusicManager.MusicSource source, Transform parent)
    {
        MusicPlayerTrackRow row = Instantiate<MusicPlayerTrackRow>(this, parent);
        row.m_index = ord - 1;
        row.m_trackName.text = text;
        row.m_source = source;

        //links
        if (ord == 0)
        {
            row.m_tickBox.SetActive(false);
            row.m_toggle.enabled = false;
        }
        else
        {
            row.m_toggle.isOn = MusicManager.Get().IsTrackEnabled(row.m_source, ord - 1);
        }

        return row;
    }

    public void OnToggle()
    {
        MusicManager.Get().SetTrackEnabled(m_source, m_index, m_toggle.isOn);
    }

    public void OnSelect()
    {
        if(m_index == -1)
        {
            GetComponentInParent<MusicPlayerApp>().FollowLink(m_trackName.text);
        }
        else
        {
            MusicManager.Get().PlayTrack(m_source, m_index);
        }
    }
}
