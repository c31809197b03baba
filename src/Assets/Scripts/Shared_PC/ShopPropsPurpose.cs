/// <summary>
/// Shop prop purposes; Complete, being first, is the default 0.
/// </summary>
public enum ShopPropsPurpose
{
	Complete,
	Filters,
	PartSpecs
}
