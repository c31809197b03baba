/*
 * Summary saved ahead of a game: name, version, mode and scene. The optional fields let older
 * headers load with their default values.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
public class SaveGameHeader
{
    public string m_saveName;
    public int m_version;
    public GameMode m_gameMode;
    public string m_scene;
    [OptionalField()]
    public int m_cash;
    [OptionalField()]
    public int m_kudos;
    [OptionalField()]
    public string[] m_workbenchPCs;
    [OptionalField()]
    public bool m_hardMode;
    [OptionalField()]
    public int m_appVersionMajor;
    [OptionalField()]
    public int m_appVersionMinor;
}
