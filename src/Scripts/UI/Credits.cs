/*
 * Plays the credits: text entries are built from the localisation terms of the Credits category, a
 * video is rendered into a 1920x1080 texture, and the text container scrolls upwards in step with
 * the video's playback time. Holding the action input plays at four times speed, and the screen
 * returns to the previous state when the video ends or back is pressed. The list is rebuilt
 * whenever the language changes.
 */
using System;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
using I2.Loc;
using ElraTor;

public class Credits : MonoBehaviour
{
    [SerializeField] private Text m_title;
    [SerializeField] private Text m_names;
    [SerializeField] private Transform m_creditsContainer;
    [SerializeField] private VideoPlayer m_videoPlayer;
    [SerializeField] private VerticalLayoutGroup m_verticalLayoutGroup;
    [SerializeField] private float m_textPositionUpAndBottomOffset;

    private RectTransform m_creditsContainerRT;
    private float m_totalTextHeight;
    private float m_scrollSpeed;
    private float m_initialTextPosition;

    private void Init()
    {
        // DestroyImmediate removes the previous entries at once, so a rebuild after a language
        // change measures only the new ones.
        foreach (var text in m_verticalLayoutGroup.GetComponentsInChildren<Text>())
        {
            DestroyImmediate(text.gameObject);
        }

        m_creditsContainerRT = m_creditsContainer as RectTransform;

        RenderTexture renderTexture = new RenderTexture(1920, 1080, 0);
        renderTexture.Create();
        m_videoPlayer.targetTexture = renderTexture;
        RawImage rawImg = m_videoPlayer.GetComponent<RawImage>();
        rawImg.texture = renderTexture;

        m_totalTextHeight = 0.0f;
        m_totalTextHeight += m_title.preferredHeight;
        m_totalTextHeight += m_names.preferredHeight;
        foreach (string term in LocalizationManager.GetTermsList("Credits"))
        {
            Text text = null;

            bool title = false;
            if (term.StartsWith("Credits/TITLE"))
            {
                text = Instantiate(m_title, m_creditsContainer);
            }
            else
            {
                title = true;

                text = Instantiate(m_names, m_creditsContainer);
            }
            text.text = term.Localized();

            if (title)
            {
                text.text += "\n\n\n";
            }
            text.gameObject.SetActive(true);

            m_totalTextHeight += text.preferredHeight;
            m_totalTextHeight += m_verticalLayoutGroup.spacing;
        }

        // Spacing was added after every entry, but n entries have only n - 1 gaps.
        m_totalTextHeight -= m_verticalLayoutGroup.spacing;
    }

    public void Awake()
    {
        LocalizationManager.OnLocalizeEvent += OnLocalize;
        Init();
    }

    public void OnEnable()
    {
        m_videoPlayer.frame = 0;
        m_videoPlayer.Prepare();
        m_videoPlayer.playbackSpeed = 1.0f;
        m_videoPlayer.Play();

        // Starts the text a full screen height plus the offset below its anchor.
        m_initialTextPosition = -Screen.height - m_textPositionUpAndBottomOffset;
        m_creditsContainerRT.anchoredPosition = m_creditsContainerRT.anchoredPosition.WithY(m_initialTextPosition);

        float height = m_totalTextHeight + Screen.height + m_textPositionUpAndBottomOffset * 2;
        // Total travel over clip length: 3000 units of text on a 1080-pixel screen with offset 100
        // travel 4280 units, which over a 214-second clip is 20 units per second.
        m_scrollSpeed = height / (float)m_videoPlayer.clip.length;
    }

    void Update()
    {
        m_videoPlayer.playbackSpeed = PCBSInput.m_action.IsHeld() ? 4.0f : 1.0f;
        // Position comes from the video time rather than accumulated frame time, so fast-forward
        // keeps text and video in step.
        m_creditsContainerRT.anchoredPosition = m_creditsContainerRT.anchoredPosition.WithY(m_initialTextPosition + (float)m_videoPlayer.time * m_scrollSpeed);

        // The time check stops a player that has not started yet from counting as finished.
        if ((m_videoPlayer.time > 0 && !m_videoPlayer.isPlaying) ||
            PCBSInput.m_menuBack.IsDown())
        {
            GameController.Get().GoToPreviousState();
        }
    }

    void OnLocalize()
    {
        Init();
    }

    void OnDestroy()
    {
        LocalizationManager.OnLocalizeEvent -= OnLocalize;
    }
}
