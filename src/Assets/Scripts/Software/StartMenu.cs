/*
 * Builds the start menu's list of program items and handles its shutdown and restart buttons
 * through the parent VirtualComputer.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartMenu : MonoBehaviour
{
    public StartMenuItem m_itemPrefab;

    public void AddItem(OSProgramDesc desc)
    {
        StartMenuItem item = Instantiate<StartMenuItem>(m_itemPrefab);
        item.SetProg(desc);
        item.transform.SetParent(transform,false);
        // Each item after the first is placed at the previous sibling's offsetMax.y, so items
        // stack one after another in the order they are added.
        if (transform.childCount > 1)
            item.transform.localPosition = new Vector2(item.transform.localPosition.x, (transform.GetChild(transform.childCount - 2) as RectTransform).offsetMax.y);
    }

    public void OnShutdown()
    {
        OS os = GetComponentInParent<OS>();
        GetComponentInParent<VirtualComputer>().Shutdown(true);

        Motherboard board = os.GetMotherboard();
        //If we are a workstation, turn the board off
        if (board != null)
        {
            board.TurnOff();
        }
    }

    public void OnRestart()
    {
        GetComponentInParent<VirtualComputer>().Restart();
    }
}
