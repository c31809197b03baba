/// <summary>
/// Returns a string on demand, such as the location text added to a logged error.
/// </summary>
public delegate string GetString();
