/*
 * A lazily created singleton that stores loaded AFCfg objects keyed by an integer aniform index.
 * The static Load builds a config but does not register it, so callers pass the result to Add.
 * Get(index, name) chains the index lookup with GetByAnimationName.
 */
using System.Collections.Generic;

public class AFCfgMgr
{
	private static AFCfgMgr m_instance;
	
	public static AFCfgMgr Instance
	{
		get
		{
			if(m_instance == null)
			{
				m_instance = new AFCfgMgr();
			}

			return m_instance;
		}
	}
	
	/// <summary>
	/// The bool from AFCfg.Load is ignored, so a missing asset still returns an empty config (Count
	/// 0) rather than null.
	/// </summary>
	public static AFCfg Load(string assetName)
    {
    	AFCfg data = new AFCfg();
        data.Load(assetName);
        return data;
    }
	
	private Dictionary<int, AFCfg> m_datas = new Dictionary<int, AFCfg>();
	private AFCfgMgr()
	{

	}

    /// <summary>
    /// 전체 데이터들을 회수한다.
    /// </summary>
    public void Clean()
    {
    	m_datas.Clear();
    }

    public void Add(int aniformIndex, AFCfg data)
    {
    	// Adding under an index that is already present replaces the earlier config.
    	m_datas[aniformIndex] = data;
    }
    
    /// <summary>
    /// 지정된 인덱스의 데이터를 제거한다.
    /// </summary>
    public void Remove(int aniformIndex)
    {
    	if (!Contains(aniformIndex))
    	{
    		return;
    	}
    	m_datas.Remove(aniformIndex);
    }
    
    /// <summary>
    /// 전체 데이터들 중에서 지정된 인덱스의 데이터를 찾는다.
    /// </summary>
    public AFCfg Get(int aniformIndex)
    {
    	if (!Contains(aniformIndex))
    	{
    		return null;
    	}
    	return m_datas[aniformIndex];
    }
    
    public bool Contains(int aniformIndex)
    {
    	if (m_datas.ContainsKey(aniformIndex))
    	{
    		return true;
    	}
    	return false;
    }
    
    public AFPrototype Get(int aniformIndex, string animationName)
    {
    	AFCfg data = Instance.Get(aniformIndex);
    	if (data == null)
    	{
    		return null;
    	}
    	AFPrototype info = data.GetByAnimationName(animationName);
    	
    	return info;
    }
}
