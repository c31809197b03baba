/*
 * Draws a row of evenly spaced notch images across a container and marks one of them as selected
 * by enlarging and tinting it. Initialize takes the prefab's own colour and scale as the
 * unselected look and then rebuilds the notches. SelectedNotch puts the old notch back to that
 * look before marking the new one, with -1 meaning none.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PCBS
{
    public class MultiNotchIndicator : MonoBehaviour
    {
		#region Public Properties

		public int SelectedNotch
		{
			get { return m_selectedNotch; }
			set
			{
				// Restore the previous notch first, so that at most one notch shows the selected
				// look.
				if( m_selectedNotch != NoNotchSelected )
				{
					SetNotchSelected( m_selectedNotch, false );
				}

				m_selectedNotch = value;

				if( value != NoNotchSelected )
				{
					SetNotchSelected( value, true );
				}
			}
		}

		#endregion Public Properties




		#region Private Methods

		/// <summary>
		/// Call this before setting SelectedNotch, because selection indexes into the list built
		/// here.
		/// </summary>
		public void Initialize( int notchCount )
		{
			m_normalNotchColor = m_notchPrefab.color;
			m_normalNotchScale = m_notchPrefab.transform.localScale;

			CreateNotches( notchCount );
		}

		private void CreateNotches( int notchCount )
		{
			// Notches from an earlier call are destroyed, so Initialize can be called again with a
			// different count.
			if( m_notches != null )
			{
				foreach( var notch in m_notches )
				{
					Destroy( notch.gameObject );
				}
			}

			m_notches = new List< Image >( notchCount );

			// With a container 200 wide and 5 notches, the spacing is 200 / 4 = 50, so the notches
			// sit at x = -100, -50, 0, 50 and 100. A single notch sits at the centre, and a count
			// of 0 creates none.
			var notchContainerWidth = m_notchContainer.rect.width;

			for( int notchIndex = 0; notchIndex < notchCount; notchIndex++ )
			{
				var currentNotch = Instantiate( m_notchPrefab, m_notchContainer.transform );

				// Position the notch
				currentNotch.transform.localPosition = notchCount < 2 
					? Vector3.zero 
					: new Vector3( ( notchContainerWidth / ( notchCount - 1 ) ) * notchIndex - notchContainerWidth * 0.5f, 0, 0 );
				
				m_notches.Add( currentNotch );
				SetNotchSelected( notchIndex, false );
			}
		}

		private void SetNotchSelected( int notchIndex, bool selected )
		{
			if( selected )
			{
				// The selected scale applies to x and y only; z stays at 1.
				m_notches[ notchIndex ].transform.localScale = new Vector3( m_selectedNotchScale, m_selectedNotchScale, 1 );
				m_notches[ notchIndex ].color = m_selectedNotchColor;
			}
			else
			{
				m_notches[ notchIndex ].transform.localScale = m_normalNotchScale;
				m_notches[ notchIndex ].color = m_normalNotchColor;
			}
		}

		#endregion Private Methods




		#region Inspector Properties

		[SerializeField]
		private RectTransform m_notchContainer;
		[SerializeField]
		private Image m_notchPrefab;
		[SerializeField]
		private Color m_selectedNotchColor = Color.red;
		[SerializeField]
		private float m_selectedNotchScale = 1.3f;

		#endregion Inspector Properties




		#region Private Properties

		List< Image > m_notches;

		Color m_normalNotchColor;
		Vector3 m_normalNotchScale;

		private int m_selectedNotch = NoNotchSelected;
		private const int NoNotchSelected = -1;

		#endregion Private Properties
	}
}
