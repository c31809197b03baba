/*
 * Landing-page tile for either a real part category or a faux category page. It keeps a
 * localisation key and re-reads its label whenever the language changes, through the handler added
 * in Awake and removed in OnDestroy. A real-category tile selects its category in the parent Shop.
 * A faux tile hides its new badge, activates the page and asks the Shop to show it.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShopLandingCategory : MonoBehaviour
{
	private void Awake()
	{
		LocalizationManager.OnLocalizeEvent += this.OnLocalize;
	}

	private void OnDestroy()
	{
		LocalizationManager.OnLocalizeEvent -= this.OnLocalize;
	}

	public void Init(PartDesc.ShopCategory category, PartDesc representative)
	{
		this.m_category = category;
		this.m_locKey = "ShopApp/" + this.m_category;
		this.OnLocalize();
		if (representative != null)
		{
			// The sprite is picked by the representative's category, which also replaces the
			// stored category for later clicks. The label keeps the key of the category passed in.
			this.m_categoryImage.sprite = this.m_categoryImages[(int)representative.m_shopCategory];
			this.m_category = representative.m_shopCategory;
		}
		else
		{
			// Without a representative, the tile shows no image and can't be clicked.
			this.m_categoryImage.enabled = false;
			this.m_button.interactable = false;
		}
		this.m_button.onClick.AddListener(new UnityAction(this.OnClick));
		this.m_newBadge.SetActive(false);
		this.m_categoryBackground.color = base.GetComponentInParent<ShopHeader>().ShopCategoriesColor;
	}

	public void Init(FauxCategoryPage category)
	{
		this.m_locKey = category.Name.mTerm;
		this.OnLocalize();
		this.m_categoryImage.sprite = category.Image;
		// Earlier listeners are removed so repeated Init calls don't stack page openings.
		this.m_button.onClick.RemoveAllListeners();
		this.m_button.onClick.AddListener(delegate()
		{
			this.m_newBadge.SetActive(false);
			category.OnActivated();
			base.GetComponentInParent<Shop>().ShowExtraPage(this.m_locKey, category.gameObject);
		});
		this.m_newBadge.SetActive(category.ShowNewBadge());
		this.m_categoryBackground.color = base.GetComponentInParent<ShopHeader>().ShopCategoriesColor;
	}

	public void OnClick()
	{
		base.GetComponentInParent<Shop>().OnSelectCategory(this.m_category);
	}

	private void OnLocalize()
	{
		this.m_name.text = this.m_locKey.Localized(true);
	}

	public Image m_categoryImage;

	public Image m_categoryBackground;

	public GameObject m_newBadge;

	public Text m_name;

	public Button m_button;

	public Sprite[] m_categoryImages;

	private PartDesc.ShopCategory m_category;

	private string m_locKey;
}
