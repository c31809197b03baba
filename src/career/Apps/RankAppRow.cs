/*
 * One ranked part row, made by cloning a prefab, that shows its rank, name, score and a bar filled
 * in proportion to the top score. It keeps its part so callers can find and highlight it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankAppRow : MonoBehaviour
{
	public Text m_rank;
	public Text m_name;
	public Text m_score;
	public Image m_scoreBar;
	public GameObject m_highlight;

	private PartDesc m_part;

	/// <summary>
	/// This is called on the prefab: it clones itself under the parent and fills in the clone, not
	/// itself.
	/// </summary>
	public RankAppRow Instantiate(Transform parent, PartDesc desc, int score, int rank, int maxScore)
	{
		var row = Instantiate(this, parent);
		row.m_rank.text = rank.ToString();
		row.m_name.text = desc.m_uiName;
		row.m_score.text = score.ToString();
		// The float cast avoids integer division: a score of 30 against a top of 120 fills the bar
		// to 0.25.
		row.m_scoreBar.fillAmount = (float)score / maxScore;
		row.m_part = desc;
		return row;
	}

	public PartDesc GetPart()
	{
		return m_part;
	}

	public void SetHighlighted(bool highlight)
	{
		m_highlight.SetActive(highlight);
	}
}
