/*
 * Builds the note cards shown for jobs and auctions by cloning this object and filling its texts.
 * Job notes get a shortened sender and a localized job type; esports jobs also get a sender
 * colour, a subject and a team logo. Auction notes show the logo on a white background. When an
 * auction is given, the note subscribes to each day's end to refresh the bid text and unsubscribes
 * on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class PostIt : MonoBehaviour
{
    public Text m_jobTitle;
    public Text m_from;
    public Text m_DLC1Subject;

    public GameObject m_pcBayLogo;
    public Image m_background;
    public RawImage m_DLC1Logo;

    Job m_job; // Job reference.
    bool m_isAuction; // Whether this is a stocks and clothes situation, and should thus not display as a poor peasant.
    Auction m_auction;

    // Instantiates job - overrides existing component.
    public PostIt Instantiate(Job job)
    {
        // Clones this object, so each job gets its own note and this one stays unchanged.
        var postIt = Instantiate(this);

        string from = job.GetFrom();
        from = FixUpNameDisplay(from);
        postIt.m_from.text = from;
        // The localization key is "JobType/" followed by the job type.
        postIt.m_jobTitle.text = ("JobType/" + job.GetJobType()).Localized();
        postIt.m_job = job;

        // m_pcBayLogo is hidden for jobs; SetAuction turns it on for auctions.
        postIt.m_pcBayLogo.SetActive(false);

        // Runs after the plain fields are set, so for esports jobs it overwrites the sender text.
        DoEsportsDLC(postIt, job);

        return postIt;
    }

    /// <summary>
    /// Drops everything from the first '@' and caps the result at 15 characters plus "..."; for
    /// example, a 20-character name becomes its first 15 characters followed by "...".
    /// </summary>
    static string FixUpNameDisplay(string name)
    {
        // Remove "@example.com" from the job offer.
        int atIndex = name.IndexOf('@');
        if (atIndex != -1)
        {
            name = name.Substring(0, atIndex);
        }

        if (name.Length > 15)
        {
            name = name.Substring(0, 15);
            name += "...";
        }

        return name;
    }

    public PostIt InstantiateAuction()
    {
        // Auction note without an auction object: the sender stays empty and no day-end refresh is
        // registered.
        var postIt = Instantiate(this);

        postIt.m_jobTitle.text = I2.Loc.ScriptLocalization.PCBayApp.OnPCBay;
        postIt.m_from.text = string.Empty;
        postIt.SetAuction();

        return postIt;
    }

    public PostIt InstantiateAuction(Auction auction)
    {
        var postIt = Instantiate(this);

        postIt.m_jobTitle.text = I2.Loc.ScriptLocalization.PCBayApp.OnPCBay;
        postIt.m_from.text = string.Empty;

        postIt.m_auction = auction;
        postIt.UpdateAuctionInfo();
        // The static event keeps a reference to this note; OnDestroy removes it, based on
        // m_auction being set.
        CareerStatus.s_onDayEnd += postIt.UpdateAuctionInfo;

        postIt.SetAuction();

        return postIt;
    }

    private void SetAuction()
    {
        m_isAuction = true;
        m_pcBayLogo.SetActive(true);
        // Auction notes always use a white background.
        m_background.color = Color.white;
    }

    //displaying props based on data from the esports job
    private static void DoEsportsDLC(PostIt _postIt, Job _job)
    {
        var _esportsJob = _job as ElraTor.EsportsJob;
        if (_esportsJob == null)
        {
            // Non-esports jobs keep the default look.
            return;
        }

        ElraTor.StoryScheduleEventDesc.StoryEventFrom _from = _esportsJob.GetFromType();
        switch (_from)
        {
            case ElraTor.StoryScheduleEventDesc.StoryEventFrom.COMPETITOR:
                _postIt.m_background.color = ElraTor.EsportsStoryDLC.Instance.PostItFromCompetitorColour;
                break;

            case ElraTor.StoryScheduleEventDesc.StoryEventFrom.MANAGER:
                _postIt.m_background.color = ElraTor.EsportsStoryDLC.Instance.PostItFromManagerColour;
                break;

            case ElraTor.StoryScheduleEventDesc.StoryEventFrom.CEO:
                _postIt.m_background.color = ElraTor.EsportsStoryDLC.Instance.PostItFromCEOColour;
                break;

            case ElraTor.StoryScheduleEventDesc.StoryEventFrom.SPONSOR:
                _postIt.m_background.color = ElraTor.EsportsStoryDLC.Instance.PostItFromSponsorColour;
                break;

            default:
                // Unknown sender types are logged and keep the existing background colour.
                Debug.LogWarning("PostIt:DoEsportsDLC:Unsupported From type: " + _esportsJob.GetDesc().m_id + _esportsJob.GetFromType());
                break;
        }

        string from = _esportsJob.GetPostItFrom();
        from = FixUpNameDisplay(from);
        // Overwrites the sender set by Instantiate with the esports sender, shortened first by
        // FixUpNameDisplay and then to the space in the text box.
        SetTextAndTruncateIfNecessary(ref _postIt.m_from, from);

        SetTextAndTruncateIfNecessary(ref _postIt.m_DLC1Subject, _job.GetSubject());

        //sets the team logo
        if (_postIt.m_DLC1Logo != null)
        {
            // Story jobs show the current team's small logo; side jobs hide the logo object.
            if (!_esportsJob.IsASideJob())
            {
                _postIt.m_DLC1Logo.texture = ElraTor.EsportsStoryDLC.Instance.Progression.CurrentTeam.LogoSmall;
            }
            else
            {
                _postIt.m_DLC1Logo.gameObject.SetActive(false);
            }
        }
    }

    private void OnDestroy()
    {
        // Only the overload taking an Auction subscribes, so only notes with m_auction set need to
        // unsubscribe.
        if (m_auction != null)
        {
            CareerStatus.s_onDayEnd -= UpdateAuctionInfo;
        }
    }

    private void UpdateAuctionInfo()
    {
        // Two lines: first the bid formatted as cash (final once no days remain, current
        // otherwise), then either the finished notice or the count of remaining days.
        m_from.text = string.Format(m_auction.m_daysToGo <= 0 ? I2.Loc.ScriptLocalization.PCBayApp.FinalBid : I2.Loc.ScriptLocalization.PCBayApp.CurrentBid, m_auction.m_bid.ToCash()) + "\n" +
        (m_auction.m_daysToGo <= 0 ? I2.Loc.ScriptLocalization.PCBayApp.AuctionFinished : string.Format(I2.Loc.ScriptLocalization.PCBayApp.RemainingDays, m_auction.m_daysToGo));
    }

    public Job GetJob()
    {
        return m_job;
    }

    public bool IsAuction()
    {
        return m_isAuction;
    }

    public Auction GetAuction()
    {
        return m_auction;
    }

    //this test seems quite extremely volatile, use with caution
    private static void SetTextAndTruncateIfNecessary(ref Text _textUI, string _message)
    {
        // Missing text boxes, such as an absent subject field, are skipped.
        if (_textUI == null)
        {
            return;
        }

        _textUI.text = _message;
        // The cached layout is cleared so the count below reflects the new text, not the previous
        // one.
        _textUI.cachedTextGenerator.Invalidate();

        Vector2 extents;
        Rect rect = _textUI.gameObject.GetComponent<RectTransform>().rect;
        extents = rect.size;
        // Lays out the message in the text box's rect size and reads how many characters fit.
        _textUI.cachedTextGenerator.Populate(_message, _textUI.GetGenerationSettings(extents));
        int n = _textUI.cachedTextGenerator.characterCountVisible;
        if (n < _textUI.text.Length)
        {
            // Keeps n-3 characters so the ellipsis fits in the visible space; for example, 12
            // visible out of 20 keeps 9 plus "...". Below 3 visible characters, only "..."
            // remains.
            _textUI.text = _message.Substring(0, Mathf.Max(0, n - 3));
            _textUI.text += "...";
        }
    }
}
