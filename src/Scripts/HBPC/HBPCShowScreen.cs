/*
 * Shows the screen object only while the workstation's motherboard exists and reports the computer
 * running, re-checked every frame.
 */
using UnityEngine;

using PCBS;

public class HBPCShowScreen : MonoBehaviour {
    public GameObject m_screen;

    private WorkStation m_workStation;

    void Awake() {
        m_workStation = GetComponentInParent<WorkStation>();
    }
    void Update() {
        var mobo = m_workStation.GetMotherboard();
        m_screen.SetActive(mobo && mobo.GetComputerRunning());
    }
}
