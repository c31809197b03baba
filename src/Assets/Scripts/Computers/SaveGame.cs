/*
 * Serializable snapshot of workshop state for a save: stored and bench computers with their
 * peripherals and power state, player position and view rotation, built furniture, carried items,
 * career state, post-its, decoration, video wall, notes and flags.
 */
using System;
using System.Collections.Generic;
using PCBS;
using UnityEngine;
using I2.Loc;
using System.Runtime.Serialization;

[Serializable]
public class SaveGame
{
    #region Public fields

    public List<ComputerSave> computersInStorage = new List<ComputerSave>();
    public List<ComputerSave> computersOnBenches = new List<ComputerSave>();
    public Dictionary<int, PerifSaveData[]> perifsOnBenches = new Dictionary<int, PerifSaveData[]>();
    public List<bool> computersPoweredOn = new List<bool>();
    public float posX;
    public float posY;
    public float posZ;
    /// <summary>
    /// The optional fields let saves written before version 2 load, with the rotation left at 0.
    /// </summary>
    [OptionalField(VersionAdded = 2)]
    public float rotX;
    [OptionalField(VersionAdded = 2)]
    public float rotY;
    public List<bool> builtFurniture = new List<bool>();

    public ComputerSave carryingComputer;
    public int carryingPostIt;

    public CareerStatus.State careerState;

    public List<int> postItsOnBoard = new List<int>();

    public DecorationID m_activeDecoration;

    public int m_videoWallWallpaper;

    public List<NotesAppNote> m_notes;

    public SaveGameFlags m_flags;

    #endregion

    #region Private methods and functions

    /// <summary>
    /// Runs before the stored fields are filled, so saves without this field keep -1 while newer
    /// saves overwrite it.
    /// </summary>
    [OnDeserializing]
    private void SetDefaultValues(StreamingContext sc)
    {
        m_videoWallWallpaper = -1;
    }

    #endregion
}
