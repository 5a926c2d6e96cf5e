/*
 * Defines a FileHelpers record for comma-separated rows, skipping the header and blank lines, and
 * a prototype built by copying each field from one entry.
 */
using FileHelpers;
using UnityEngine;


[DelimitedRecord(","), IgnoreFirst, IgnoreEmptyLines]
public class AniformFXEntry
{
    public string note;
    public int aniformIndex;
    public string skeletonAsset;
    public string fxPrefab;
    public string afCfg;
}

public class AniformFXPrototype
{
    public string note;
    public int aniformIndex;
    public string skeletonAsset;
    public string fxPrefab;
    public string afCfg;

    /// <summary>
    /// Copies the values, so later changes to the entry do not reach this prototype.
    /// </summary>
    public AniformFXPrototype(AniformFXEntry entry)
    {
        note = entry.note;
        aniformIndex = entry.aniformIndex;
        skeletonAsset = entry.skeletonAsset;
        fxPrefab = entry.fxPrefab;
        afCfg = entry.afCfg;
    }
}
