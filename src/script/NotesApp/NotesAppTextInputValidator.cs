public static class NotesAppTextInputValidator
{
  // methods

  // prevent tabs from being used inside textfields
  public static char ValidateAllExceptTab(string text, int charIndex, char addedChar)
  {
    // Returning '\0' makes the input field drop the typed character, so a tab is never inserted.
    return addedChar != '\t' ? addedChar : '\0';
  }
}
