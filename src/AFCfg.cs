/*
 * Loads effect configuration rows from a text resource with FileHelpers, turns each AFEntry row
 * into an AFPrototype, and indexes the results. AFPrototype parses the raw strings of a row: the
 * trigger type, the semicolon-separated effect names and delays, and the layer name. AFCfg.Load
 * must run before its getters. It clears and rebuilds a list in file order and a dictionary keyed
 * by animation name, and both hold the same prototype objects. AFCfg2 takes such a list, for
 * example from GetAll, and groups the prototypes by category.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FileHelpers;

public class AFPrototype
{
    public enum TrigType
    {
        Invalid = 0,
        AnimTrigFX = 1,		// 애니메이션이 시작되면 이펙트도 시작됨
        FX = 2,				// 이펙트 단독으로 나오는 경우
    }
    public TrigType trigType;
	
	public string category;
	public string note;
	public string animationName;
	public List<string> fxNames;
	public List<float> fxDelays;
	public int layer;
	
	/// <summary>
	/// The names are parsed before the delays because ParseDelays sizes its result from
	/// fxNames.Count.
	/// </summary>
	public AFPrototype(AFEntry entry)
	{
		this.trigType = StringToFXTrigType(entry.trigType);
		this.category = entry.category;
		this.note = entry.note;
        this.animationName = entry.animationName;
		this.fxNames = ParseNames(entry.fxNames);
		this.fxDelays = ParseDelays(entry.fxDelays, this.fxNames.Count);
		this.layer = ParseLayer(entry.layer);
	}
	
	private static int ParseLayer(string s)
	{
		if (string.IsNullOrEmpty(s))
		{
			// An empty layer string gives -1, which is also what LayerMask.NameToLayer returns for
			// a name it does not know.
			return -1;
		}
		int layer = LayerMask.NameToLayer(s);
		return layer;
	}
	
	private static List<string> ParseNames(string s)
	{
		if (string.IsNullOrEmpty(s))
		{
			return new List<string>();
		}		
		// Split keeps empty pieces, so "a;;b" yields three names and one of them is empty.
		string[] array = s.Split(';');
		List<string> list = new List<string>();
		list.AddRange(array);
		return list;
	}
	
	/// <summary>
	/// The result always has exactly segCount entries, one per effect name, and each defaults to 0.
	/// Extra delays are ignored and missing ones stay 0. For example, names "a;b;c" with delays
	/// "0.5;1" give [0.5, 1, 0]. float.Parse throws on a non-numeric piece.
	/// </summary>
	private static List<float> ParseDelays(string s, int segCount)
	{
		List<float> result = new List<float>();
		for (int i = 0; i < segCount; i++)
		{
			result.Add(0);
		}
		if (string.IsNullOrEmpty(s))
		{
			return result;
		}		
		string[] array = s.Split(';');
		for (int i = 0, end = Mathf.Min(array.Length, segCount); i < end; i++)
		{
			result[i] = float.Parse(array[i]);
		}		
		return result;
	}
	
	public bool IsTapAttack()
	{
		// This is a case-sensitive exact match against the category column.
		if(category.Equals("TapAttack"))
		{	
			return true;
		}
		return false;
	}
    
    /// <summary>
    /// Parsing ignores case and also accepts numeric strings, so "fx" and "2" both give FX. An
    /// empty or unparsable string is logged and yields Invalid.
    /// </summary>
    public static TrigType StringToFXTrigType(string typeStr)
    {
        TrigType trigType = TrigType.Invalid;
        if (string.IsNullOrEmpty(typeStr))
        {
            CLog.LogError("StringToFXTrigType[" + typeStr +  "] is null or empty.");
            return trigType;
        }
        
        try
        {
            trigType = (TrigType)Enum.Parse(typeof(TrigType), typeStr, true);
            return trigType;
        }
        catch(Exception ex)
        {
            CLog.LogError("StringToFXTrigType[" + typeStr +  "] exception: " + ex.Message);
            return trigType;
        }
    }
}

public class AFCfg
{
    /// <summary>
    /// Holds the same objects as the dictionary, in file order; Count and GetByIndex read from it.
    /// </summary>
    private List<AFPrototype> m_prototypeList = new List<AFPrototype>();			// 전체 프로타입 리스트
    private Dictionary<string, AFPrototype> m_prototypeDict = new Dictionary<string, AFPrototype>();		// 전체 프로타입 Dictionary
    /// <summary>
    /// 이펙트 정보 프로타입을 로딩한다.
    /// </summary>
    public bool Load(string assetName)
	{
		// Clearing first means a missing asset leaves the config empty and returns false.
		m_prototypeList.Clear();
		m_prototypeDict.Clear();
		
		TextAsset asset = Resources.Load(assetName, typeof(TextAsset)) as TextAsset;
		if (asset == null)
		{
			return false;
		}
		
		FileHelperEngine fhe = new FileHelperEngine(typeof(AFEntry));
        AFEntry[] array = fhe.ReadString(asset.text) as AFEntry[];
		foreach (AFEntry entry in array)
		{
            AFPrototype prototype = new AFPrototype(entry);
			string animationName = prototype.animationName;
			// The first row with a given animation name wins. Later duplicates are logged and
			// skipped, so the list and the dictionary stay the same size.
			if (m_prototypeDict.ContainsKey(animationName))
			{
				CLog.LogError(string.Format("{0}.csv has the same animation name: {1}", assetName, animationName));
				continue;
			}
			m_prototypeDict[animationName] = prototype;
			m_prototypeList.Add(prototype);
		}
		return true;
	}

	/// <summary>
	/// 전체 아이템의 수량을 구한다.
	/// </summary>
	public int Count
	{
		get
		{
			return m_prototypeList.Count;
		}
	}

	/// <summary>
	/// 전체 컬렉션을 구한다.
	/// </summary>
	public List<AFPrototype> GetAll()
	{
		// Returns the internal list itself, so changes made by the caller alter this config.
		return m_prototypeList;
	}

	/// <summary>
	/// 아이템의 인덱스값으로 아이템 지정한다.
	/// </summary>
	public AFPrototype GetByIndex(int index)
	{
		// An out-of-range index returns null instead of throwing.
		if (index < 0 || index >= Count)
		{
			return null;
		}
		return m_prototypeList[index];
	}
	
	/// <summary>
	/// 애니메이션 이름으로 얻음
	/// </summary>
	public AFPrototype GetByAnimationName(string animationName)
	{
		if (!m_prototypeDict.ContainsKey(animationName))
		{
			return null;
		}
		return m_prototypeDict[animationName];
	}
}

/// <summary>
/// Groups prototypes by category. Each category list keeps the order of the input list.
/// </summary>
public class AFCfg2
{
    // 그룹으로 묶음
    private Dictionary<string, List<AFPrototype>> m_fxDict = new Dictionary<string, List<AFPrototype>>();
    
    public AFCfg2(List<AFPrototype> fxList)
    {
    	// The first prototype seen in a category creates that category's list.
    	foreach (var item in fxList)
    	{
    		string category = item.category;
    		if (m_fxDict.ContainsKey(category))
    		{
    			List<AFPrototype> list = m_fxDict[category];
    			list.Add(item);
    		}
    		else
    		{
    			List<AFPrototype> list = new List<AFPrototype>();
    			list.Add(item);
    			
    			m_fxDict.Add(category, list);
    			
    		}
    	}
    }
    
    /// <summary>
    /// 종류들의 이름
    /// </summary>
    public List<string> GetCategories()
    {
    	// Keys come out in the dictionary's enumeration order.
    	List<string> result = new List<string>();
		foreach (KeyValuePair<string, List<AFPrototype>> p in m_fxDict)
		{
			string category = p.Key;
			result.Add(category);
		}
		return result;
    }
    
    public List<AFPrototype> GetByCategory(string category)
    {
    	if (!m_fxDict.ContainsKey(category))
    	{
    		return null;
    	}
    	// Returns the internal list, so the caller shares it; an unknown category gives null.
    	return m_fxDict[category];
    }
    
}
