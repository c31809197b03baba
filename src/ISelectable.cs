/// <summary>
/// Takes selection, with optional blocking display, and highlight states, as ComponentPC does.
/// </summary>
public interface ISelectable
{
    void SetSelected(bool selected, bool showBlockingState);
    void SetHighlighted(bool highlighted);
}
