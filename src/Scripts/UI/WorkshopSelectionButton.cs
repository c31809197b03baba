/*
 * Represents one workshop in the selection menu. Init looks up the workshop data by the serialized
 * id, loads the image and logo sprites from Resources, tints the frame with the workshop colour,
 * and shows the lock with a faded look when the data is not valid. Pointer enter and exit scale
 * the button up and back and forward the event to callbacks supplied by the owning page. A click
 * first simulates a pointer exit and then calls the click callback. Each Init adds a click
 * listener and loads sprites, which Terminate removes and unloads again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace PCBS
{
	/// <summary>
	/// WorkshopSelectionButton class.
	/// 
	/// Manages the UI element which represents individual workshops in the workshop selection menu.
	/// </summary>
	public class WorkshopSelectionButton : MonoBehaviour,
	IPointerEnterHandler, IPointerExitHandler
	{
		[SerializeField]
		private Button m_button;
		[SerializeField]
		private Image m_image;
		[SerializeField]
		private Image m_frame;
		[SerializeField]
		private Image m_lock;
		[SerializeField]
		private Image m_logo;

		/// <summary>
		/// Init does nothing when the manager finds no workshop with this id.
		/// </summary>
		[SerializeField]
		private int m_workshopId = -1;

		[SerializeField]
		private float m_mouseOverScaleFactor = 1.1f;

		/// <summary>
		/// One alpha is shared by the image, the logo and the frame while the button is faded.
		/// </summary>
		[Range(0, 1)]
		[SerializeField]
		private float m_fadeAlpha = 0.73f;

		private WorkshopManager.WorkshopData m_workshopData;

		/// <summary>
		/// Zero marks the scale as not yet captured; later Init calls restore from it instead,
		/// which undoes any hover enlargement still on the transform when the menu was closed.
		/// </summary>
		private Vector3 m_originalScale = Vector3.zero;	//This value will be loaded only once at the beginning of the game

		private Color m_originalFrameColor;

		private Action<WorkshopSelectionButton> m_onPointerEnter;
		private Action<WorkshopSelectionButton> m_onPointerExit;
		private CanvasGroup m_canvasGroup;
		
		// Public Properties-----------------------------------
		public WorkshopManager.WorkshopData WorkshopData { get { return m_workshopData; } }
		public Sprite ImageSprite { get { return m_image.sprite; } }
		/// <summary>
		/// A locked button also refuses to unfade, so it stays faded whatever the pointer does.
		/// </summary>
		public bool IsLocked { get { return m_workshopData.isValid == false; } }

		/// <summary>
		/// Goes through the CanvasGroup taken in Awake; the menu sets it to 0 to hide the button
		/// while its preview is open.
		/// </summary>
		public float Alpha
		{
			get { return m_canvasGroup.alpha; }
			set { m_canvasGroup.alpha = value; }
		}


		// Unity's Methods-------------------------------------
		public void Awake()
		{
			m_canvasGroup = GetComponent<CanvasGroup>();
		}

		public void Init(Action<WorkshopSelectionButton> onClick,
					     Action<WorkshopSelectionButton> onPointerEnter,
						 Action<WorkshopSelectionButton> onPointerExit)
		{
			// The out parameter fills m_workshopData; on failure none of the setup below runs.
			if (Singleton<WorkshopManager>.Instance.GetWorkshopByID(m_workshopId, out m_workshopData))
			{
				if (m_originalScale == Vector3.zero)
				{
					m_originalScale = transform.localScale;
				}
				else
				{
					transform.localScale = m_originalScale;
				}

				m_onPointerEnter = onPointerEnter;
				m_onPointerExit = onPointerExit;
				// The lambda captures this call's onClick; the listener is only removed by
				// RemoveAllListeners in Terminate.
				m_button.onClick.AddListener(() => OnClicked(onClick));
				
				m_image.sprite = Resources.Load<Sprite>(m_workshopData.imagePath);
				m_logo.sprite = Resources.Load<Sprite>(m_workshopData.logoPath);
				m_logo.gameObject.SetActive(m_logo.sprite != null);	// activate m_logo only if it has a sprite.

				// The colour is kept so Fade can keep its hue with a lower alpha and UnFade can
				// restore it exactly.
				m_originalFrameColor = m_workshopData.color;
				m_frame.color = m_workshopData.color;

				m_lock.gameObject.SetActive(IsLocked);
				if (IsLocked) { Fade(); }
				else { UnFade(); }
			}
		}

		public void Terminate()
		{
			m_button.onClick.RemoveAllListeners();
			// Unloads the sprites loaded in Init, then clears the references so the images no
			// longer point at them.
			Resources.UnloadAsset(m_image.sprite);
			Resources.UnloadAsset(m_logo.sprite);
			m_image.sprite = null;
			m_logo.sprite = null;
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			// Scaling from the saved original rather than the current scale keeps repeated enters
			// from compounding: 1.0 becomes 1.1 each time, never 1.21.
			transform.localScale = m_originalScale * m_mouseOverScaleFactor;
			m_onPointerEnter(this);
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			transform.localScale = m_originalScale;
			m_onPointerExit(this);
		}

		public void Fade()
		{
			m_image.color = new Color(1, 1, 1, m_fadeAlpha);
			m_logo.color = new Color(1, 1, 1, m_fadeAlpha);
			m_frame.color = new Color(m_originalFrameColor.r,
									  m_originalFrameColor.g,
									  m_originalFrameColor.b,
									  m_fadeAlpha);
		}

		public void UnFade()
		{
			// Locked buttons are skipped so their faded look set in Init is kept.
			if (IsLocked == false)
			{
				m_image.color = Color.white;
				m_logo.color = Color.white;
				m_frame.color = m_originalFrameColor;
			}
		}


		// Private methods-------------------------------------
		void OnClicked(Action<WorkshopSelectionButton> callback)
		{
			OnPointerExit(null);	// When a button is clicked, the pointer doesn't exit the button. This simulates a pointer exit.
			callback(this);
		}
	}
}
