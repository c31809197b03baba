/*
 * A tool's shop listing is one localised entry, keyed as "ShopProp/" plus its id.
 */
using System.Collections.Generic;
public class PartDescTool : PartDesc
{
    public PartDescTool()
    {
    }

    public override void GetShopProps(List<string> props, ShopPropsPurpose purpose)
    {
        props.Add(("ShopProp/" + m_id).Localized());
    }
}
