/*
 * Cycles through a fixed list of prototypes, wrapping the index at both ends so stepping forward
 * or back stays inside the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class AFPool
{
    List<AFPrototype> m_fxList;
    int m_index;

    public AFPool(List<AFPrototype> fxList)
    {
        m_fxList = fxList;
        m_index = 0;
    }

    public void ToNext()
    {
        m_index++;
        if (m_index >= m_fxList.Count)
        {
            m_index = 0;
        }
    }

    public void ToPrev()
    {
        m_index--;
        if (m_index < 0)
        {
            m_index = m_fxList.Count - 1;
        }
    }

    public AFPrototype Current()
    {
        // Handles an empty list: ToNext leaves the index at 0 and ToPrev sets it to -1, so both
        // cases return null here.
        if (m_index < 0 || m_index >= m_fxList.Count)
        {
            return null;
        }
        return m_fxList[m_index];
    }

    public int Index { get { return m_index; } }
    public int Count { get { return m_fxList.Count; } }
}
