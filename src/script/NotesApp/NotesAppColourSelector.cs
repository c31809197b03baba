/*
 * A dropdown colour picker. Initialize creates one sample per named colour under the dropdown
 * root, hides the dropdown and checks the sample at the given index. The open button toggles the
 * dropdown and blocker together. Picking a sample moves the checkmark, hides the dropdown and
 * raises OnColourChanged with that sample's colour. Sample indices are child indices of
 * m_dropdownRoot, so they match the colour list order when the root holds only the created
 * samples.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class NotesAppColourSelector : MonoBehaviour
{
  public RectTransform  m_dropdownRoot;
  public RectTransform  m_blocker;

  public NotesAppColourSample m_colourSamplePrefab;

  // methods

  public void Initialize(List<NotesAppCloud.NamedColour> namedColours, int selectedIndex)
  {
    DropdownVisible = false;

    foreach (NotesAppCloud.NamedColour namedColour in namedColours)
    {
      NotesAppColourSample colourSample = Instantiate(m_colourSamplePrefab, m_dropdownRoot);
      colourSample.NamedColour = namedColour;
      colourSample.CheckmarkVisible = false;
      // colourSample is declared inside the loop body, so each listener captures its own sample.
      colourSample.OnClick.AddListener(() => OnDropdownItemClicked(colourSample));
    }

    // An index outside the child range, such as -1, selects nothing, so every checkmark stays off.
    NotesAppColourSample selectedColourSample = (selectedIndex >= 0 && selectedIndex < m_dropdownRoot.childCount) ? m_dropdownRoot.GetChild(selectedIndex).GetComponent<NotesAppColourSample>() : null;
    if (selectedColourSample != null)
    {
      SelectColourSample(selectedColourSample);
    }
  }

  bool DropdownVisible
  {
    get
    {
      return m_dropdownRoot.gameObject.activeSelf;
    }
    set
    {
      // The blocker and dropdown are always switched together, while the getter reads only the
      // dropdown root.
      m_blocker.gameObject.SetActive(value);
      m_dropdownRoot.gameObject.SetActive(value);
    }
  }

  void SelectColourSample(NotesAppColourSample colourSample)
  {
    // Passing true includes inactive samples, so those in the hidden dropdown are found. Only the
    // chosen sample keeps its checkmark.
    NotesAppColourSample[] allColourSamples = GetComponentsInChildren<NotesAppColourSample>(true);
    foreach (NotesAppColourSample otherColourSample in allColourSamples)
    {
      otherColourSample.CheckmarkVisible = (otherColourSample == colourSample);
    }
  }

  public void SelectColourByIndex(int colourIndex)
  {
    NotesAppColourSample selectedColourSample = (colourIndex >= 0 && colourIndex < m_dropdownRoot.childCount) ? m_dropdownRoot.GetChild(colourIndex).GetComponent<NotesAppColourSample>() : null;
    if (selectedColourSample != null)
    {
      SelectColourSample(selectedColourSample);
    }
  }

  public delegate void ColourChangedDelegate(NotesAppCloud.NamedColour namedColour);
  public event ColourChangedDelegate OnColourChanged;

  public void OnOpenButtonClicked()
  {
    DropdownVisible = !DropdownVisible;
  }

  void OnDropdownItemClicked(NotesAppColourSample colourSample)
  {
    SelectColourSample(colourSample);
    DropdownVisible = false;

    // The event is null when nothing has subscribed.
    if (OnColourChanged != null)
      OnColourChanged(colourSample.NamedColour);
  }

  public void OnBlockerClicked()
  {
    DropdownVisible = false;
  }
}
