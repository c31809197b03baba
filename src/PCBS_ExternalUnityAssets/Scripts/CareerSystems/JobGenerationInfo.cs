/*
 * Records, when built, the application version from the GameController (left null if there is
 * none) and the Git commit from VersionInfo; both can be set only inside the class.
 */
using UnityEngine;
using System;
using PCBS;

[Serializable]
public class JobGenerationInfo
{
    public JobGenerationInfo()
    {
        GenerateInfo();
    }

    public string m_gameVersion { get; private set; }
    public string m_commit { get; private set; }

    //------------INTERNAL METHODS------------

    private void GenerateInfo()
    {
        if (GameController.Get())
        {
            m_gameVersion = GameController.Get().m_applicationVersion;
        }

        m_commit = VersionInfo.GitCommit;
    }
}
