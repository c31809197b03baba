/// <summary>
/// A table row type that takes one named cell at a time; implementations return false for a column
/// name they don't know.
/// </summary>
public interface HTMLTableReadable {
	bool ImportProp(string name, string value, GetString errorStack);
}
