using UnityEngine;
using System.Collections.Generic;
using FileHelpers;

public class AniformFXCfg
{
    private List<AniformFXPrototype> m_prototypeList = new List<AniformFXPrototype>();			// 전체 프로타입 리스트

    /// <summary>
    /// 이펙트 정보 프로타입을 로딩한다.
    /// </summary>
    public bool Load(string assetName)
	{
		// Cleared first, so a failed load leaves an empty list.
		m_prototypeList.Clear();
		
		TextAsset asset = Resources.Load(assetName, typeof(TextAsset)) as TextAsset;
		if (asset == null)
		{
			return false;
		}
		
		FileHelperEngine fhe = new FileHelperEngine(typeof(AniformFXEntry));
        AniformFXEntry[] array = fhe.ReadString(asset.text) as AniformFXEntry[];
		// Rows are kept in file order with no duplicate check, so GetByIndex follows file order.
		foreach (AniformFXEntry entry in array)
		{
            AniformFXPrototype prototype = new AniformFXPrototype(entry);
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
	/// 아이템의 인덱스값으로 아이템 지정한다.
	/// </summary>
	public AniformFXPrototype GetByIndex(int index)
	{
		if (index < 0 || index >= Count)
		{
			return null;
		}
		return m_prototypeList[index];
	}
}
