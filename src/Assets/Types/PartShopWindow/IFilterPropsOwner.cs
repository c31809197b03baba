/*
 * Supplies the list of filter property strings that an implementer owns.
 */
using System.Collections.Generic;

public interface IFilterPropsOwner
{
	List<string> GetFilterProps();
}
