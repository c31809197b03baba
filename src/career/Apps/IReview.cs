/// <summary>
/// Read access to a review: day, sender, text, avatar and star rating.
/// </summary>
public interface IReview
{
    int GetDay();
    string GetFrom();
    string GetReview();
    int GetAvatarId();
    float GetStars();
}
