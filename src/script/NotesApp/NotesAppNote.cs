/*
 * Plain data for one note: its title, its text and its colour name.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class NotesAppNote
{
  // properties (stored)
  public string Title { get; set; }
  public string Text { get; set; }
  public string ColourName { get; set; }
}
