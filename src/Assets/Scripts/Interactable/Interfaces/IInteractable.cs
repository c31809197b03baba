/*
 * Contract for objects that list interactions, take selection and receive mouse-wheel input.
 */
using System.Collections.Generic;

public interface IInteractable
{
    List<WorldInteraction> GetInteractions();
    void SetSelected(bool selected);
    bool WhileSelected();
    void OnMouseWheel(float dir);
}
