/*
 * Two-page compatibility app. The menu lists each distinct program name once, sorted
 * alphabetically. Choosing a name switches to the result page, builds a tab per requirement entry
 * with that name and shows the first one. ShowIndividualResult highlights the matching tab and
 * rebuilds five result columns for the parent VirtualComputer's computer. Start opens on the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class WillItRunApp: MonoBehaviour
{
    public GameObject m_menuPage;
    public GameObject m_resultPage;

    public ScrollRect m_programs;
    public ProgramRow m_programPrefab;

    public Transform m_results;
    public ResultColumn m_resultPrefab;

    public Transform m_tabContainer;
    public WillItRunTab m_tabPrefab;

    public Text m_gameName;

    private readonly List<WillItRunTab> m_tabs = new List<WillItRunTab>();

    void Start()
    {
        ShowPrograms();
    }

    private void SetResultMode(bool result)
    {
        m_menuPage.SetActive(!result);
        m_resultPage.SetActive(result);
    }

    public void ShowResults(string uiName)
    {
        SetResultMode(true);

        // Destroy takes effect at the end of the frame, so the list is cleared as well, which
        // keeps highlight updates limited to the new tabs.
        foreach (Transform row in m_tabContainer)
        {
            Destroy(row.gameObject);
        }
        m_tabs.Clear();

        // This lazy query is enumerated twice, once to build the tabs and again for
        // FirstOrDefault.
        var tabs = CareerDesc.GetProgramRequirements().Where(x => x.Value.m_uiName == uiName);
        foreach (var tab in tabs)
        {
            var wirtab = Instantiate(m_tabPrefab, m_tabContainer);
            wirtab.Init(tab.Value);
            m_tabs.Add(wirtab);
        }
        // With no match, the default pair's Value is null, and ShowIndividualResult then only
        // clears the tab highlights.
        ShowIndividualResult(tabs.FirstOrDefault().Value);
    }

    public void ShowIndividualResult(ProgramRequirementsDesc desc)
    {
        foreach (var tab in m_tabs)
        {
            tab.SetActive(desc);
        }

        if (desc != null)
        {
            m_gameName.text = desc.m_uiName;

            foreach (Transform row in m_results)
            {
                Destroy(row.gameObject);
            }

            var computer = GetComponentInParent<VirtualComputer>().GetComputer();
            // One column is built for each Category value from 0 to 4.
            for (int i = 0; i < 5; i++)
            {
                var rc = Instantiate(m_resultPrefab, m_results);
                rc.Init(computer, desc, (ProgramRequirementsDesc.Category)i);
            }
        }
    }

    public void ShowPrograms()
    {
        SetResultMode(false);
        foreach (Transform row in m_programs.content)
        {
            Destroy(row.gameObject);
        }

        foreach (var program in CareerDesc.GetProgramRequirements().Select(x =>x.Value.m_uiName).Distinct().OrderBy(x => x))
        {

            var row = Instantiate(m_programPrefab, m_programs.content);
            row.Init(program);
        }
    }
}
