/*
 * Maps a generic effect name to a variant for a given index. The first item whose fxName equals
 * the input decides the result. Within that item, the first part whose enum value equals the index
 * wins. With no matching item or part, the input name comes back unchanged.
 */
using UnityEngine;
using System;

public class FXDNS : MonoBehaviour
{
    public FXDNSItem[] items;

    void Awake()
    {

    }

    public string GetRealFXName(string fxName, int aniformIndex)
    {
        foreach(FXDNSItem item in items)
        {
            if(item.fxName.Equals(fxName))
            {
                return item.GetRealFXName(aniformIndex);
            }
        }
        return fxName;
    }
}

[Serializable]
public class FXDNSItem
{
    public string fxName;
    public FXDNSItemPart[] parts;

    public string GetRealFXName(int monsterTypeIndex)
    {
        for (int index=0;index<parts.Length;index++)
        {
            FXDNSItemPart item = parts[index];
            // Compares the enum's integer value: index 6 selects a part set to Frosty.
            if (item.GetAniformIndex() == monsterTypeIndex)
            {
                return item.fxRealName;
            }
        }
        return fxName;
    }

    [Serializable]
    public class FXDNSItemPart
    {
        public string fxRealName;
        /// <summary>
        /// A part left at its default maps index 4.
        /// </summary>
        public AniformIndex aniformIndex = AniformIndex.Andy;

        public int GetAniformIndex()
        {
            return (int)aniformIndex;
        }
    }

    public enum AniformIndex
    {
        Andy = 4,
        Frosty = 6,
        Clatter1 = 1,
        Panda = 2, 
        Red = 3,
        Clatter2=5,
        Hammersmash1=7,
        Hammersmash2=8,
        Rockster=9,
        Seorse=10,
    }
}
