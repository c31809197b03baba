/*
 * Review screen that shows the business name, its star rating and the latest reviews. It rebuilds
 * the list on Awake and again each time CareerStatus raises its new-review event.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviewApp : MonoBehaviour
{
    public Text m_companyName;
    public Text m_path;
    public Text m_nReviews;
    public StarRating m_starRating;
    public Transform m_reviewContainer;
    public ReviewEntry m_reviewPrefab;

    void Awake()
    {
        // A static event outlives this object, so OnDestroy removes the handler to stop calls into
        // a destroyed app.
        CareerStatus.s_onNewReview += this.UpdateReviews;

        UpdateReviews();

        m_companyName.text = CareerStatus.Get().GetBusinessName();
        m_path.text = string.Format(I2.Loc.ScriptLocalization.ReviewApp.PATH, CareerStatus.Get().GetBusinessName());
        m_nReviews.text = string.Format(I2.Loc.ScriptLocalization.ReviewApp.BASED_ON_LAST_N_REVIEWS, CareerConstants.s_numberReviewsForStarRating);
    }

    void OnDestroy()
    {
        CareerStatus.s_onNewReview -= this.UpdateReviews;
    }

    private void UpdateReviews()
    {
        m_starRating.SetRating(CareerStatus.Get().GetStarRating());

        // The loop starts at index 1, so the container's first child is kept and every other child
        // is destroyed.
        for (var i = 1; i < m_reviewContainer.childCount; i++)
        {
            Destroy(m_reviewContainer.GetChild(i).gameObject);
        }
        var reviews = CareerStatus.Get().GetReviews();
        // At most 20 reviews are shown, in the order GetReviews returns them; an empty list leaves
        // only the kept first child.
        for (var i = 0; i < Mathf.Min(20, reviews.Count); i++)
        {
            m_reviewPrefab.Instantiate(reviews[i], m_reviewContainer);
        }

    }
}
