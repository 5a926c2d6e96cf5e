using UnityEngine;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// Static helpers for walking, building and moving Transform hierarchies; none of them check a null
/// root unless the method says so.
/// </summary>
public class TransformUtil
{
	/// <summary>
	/// point에서 root까지의 상대경로를 구한다.
	/// point와 root가 같으면 빈 문자열을 반환한다. point,root값이 유효하지 않으면 null 문자를 반환한다.
	/// </summary>
	public static string CalRelativePath(Transform root, Transform point)
	{
		// CalRelativePathInArray gives names leaf-first, so the loop below reverses them into a
		// root-to-leaf path, e.g. ["c","b"] becomes "b/c".
		string[] nameList = CalRelativePathInArray(root, point);
		if (nameList == null)
		{
			return null;
		}
		
		if (nameList.Length == 0)
		{
			return string.Empty;
		}		
		StringBuilder sb = new StringBuilder();
		for(int i = nameList.Length - 1; i >= 0; i--)
		{
			if(sb.Length > 0)
			{
				sb.Append("/");
			}
			sb.Append(nameList[i]);
		}
		
		return sb.ToString();
	}
	/// <summary>
	/// point에서 root까지의 상대경로를 이름 배열로 구한다. (point 쪽 이름이 먼저 온다)
	/// point와 root가 같으면 빈 배열을 반환한다. point,root값이 유효하지 않으면 null을 반환한다.
	/// </summary>
	public static string[] CalRelativePathInArray(Transform root, Transform point)
	{
		if (root == null || point == null) {
			return null;
		}
		
		List<string> nameList = new List<string>();
		// If root is not an ancestor of point, the walk stops at the scene root and returns the
		// full chain instead of null.
		for(Transform t = point; t != root && t != null; t = t.parent)
		{
			nameList.Add(t.name);
		}
		
		return nameList.ToArray();	
	}
	
    /// <summary>
    /// root의 자녀 중 주어진 상대경로를 사용해 Transform을 찾는다.
    /// childPath에 ""(empty string)을 전달하면 자기자신을 반환하고, 경로가 잘못되면 null이 반환된다.
	/// null 값을 전달하면 무조건 null을 반환한다.
    /// </summary>
	public static Transform FindChildTransform(Transform root, string childPath)
	{
		if (childPath == null)
		{
			return null;
		}
		
		Transform result = null;
		if (childPath.Length == 0)
		{
			result = root;
		} else {
			// Transform.Find accepts a slash-separated path, so a multi-level childPath works here
			// without splitting.
			result = root.Find(childPath);
		}
		return result;
	}
	
	public static Transform FindChildTransform2(Transform root, string childPath)
	{
		if (childPath == null)
		{
			return null;
		}
		
		// An empty childPath splits into one empty name, and Find("") then decides the result,
		// unlike FindChildTransform which returns root.
		string[] names = childPath.Split(new char[] {'/'});
		Transform parent = root;
		for(int i = 0; i < names.Length; i++)
		{
			Transform child = parent.Find(names[i]);
			if (child == null)
			{
				return null;	
			}
			parent = child;
		}
		return parent;
	}
	
	/// <summary>
	/// Walks childPath level by level, creating only the missing nodes; existing nodes keep their
	/// transforms untouched.
	/// </summary>
	public static Transform CreateChildTransform(Transform root, string childPath, IDictionary<string, TransformAttribute> attributes)
	{
		string[] names = childPath.Split(new char[] {'/'});
		Transform parent = root;
		for(int i = 0; i < names.Length; i++)
		{
			string childName = names[i];
			Transform child = parent.Find(childName);
			if (child == null)
			{
				GameObject childObject = new GameObject(childName);
				child = childObject.transform;
				// A new node gets its local values only after parenting, so the attribute or reset
				// applies in the parent's space.
				child.parent = parent;

                // Attributes are looked up by the single segment name, so two levels with the same
                // name share one entry.
                if (attributes != null && attributes.ContainsKey(childName))
				{
					TransformAttribute ta = attributes[childName];
					ta.Restore(child);
				} else {
					ResetTransformLocal(child);
				}
			}
			
			
			parent = child;
		}
		
		return parent;
	}
	
	public static void CopyTransformLocal(Transform dst, Transform src)
	{
		dst.localPosition = Clone(src.localPosition);
		dst.localRotation = Clone(src.localRotation);
		dst.localScale = Clone(src.localScale);
	}
	public static Vector3 Clone(Vector3 v)
	{
		return new Vector3(v.x, v.y, v.z);	
	}
	public static Quaternion Clone(Quaternion q)
	{
		return new Quaternion(q.x,q.y,q.z,q.w);
	}
	
	public static void ResetTransformLocal(Transform trans)
	{
		ResetTransformLocal(trans, true, true, true);
	}
	
	public static void ResetTransformLocal(Transform trans, bool resetLocalPosition, bool resetLocalRotation, bool resetlocalScale)
	{
		if (resetLocalPosition)
		{
			trans.localPosition = Vector3.zero;
		}

		if (resetLocalRotation)
		{
			trans.localRotation = Quaternion.identity;
		}
		
		if (resetlocalScale)
		{
			trans.localScale = Vector3.one;
		}
	}
	
	/// <summary>
	/// 해당 객체의 Layer 속성을 변경한다. includeChild가 true이면 자녀 객체들도 함께 변경한다.
	/// </summary>
	public static void SetLayer(Transform trans, int layer, bool includeChild)
	{
		trans.gameObject.layer = layer;
	
		if(includeChild)
		{		
		   int children = trans.childCount;
		   for (int i = 0; i < children; i++)
		   {
		       Transform child = trans.GetChild(i);
		       // Recursion depth equals hierarchy depth; includeChild is passed on so every
		       // descendant changes.
		       SetLayer(child, layer, includeChild);	
		   }
		}
	}
     
    public static int SortByName(Transform a, Transform b)
    {
        return System.String.Compare(a.name, b.name);
    }
    
    /// <summary>
    /// 자녀 리스트를 구한다. 해당 비활성 자녀 객체를 포함하지 않을 수 있다. (excludeInactive = true)
    /// </summary>
    public static List<Transform> GetChildren(Transform trans, bool sorted, bool excludeInactive)
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < trans.childCount; i++)
        {
            Transform child = trans.GetChild(i);
            // With excludeInactive, a child whose parent is inactive is also dropped, because
            // activeInHierarchy is checked, not activeSelf.
            if (!excludeInactive || GetActive(child.gameObject))
            {
                children.Add(child);
            }
        }	
		
        // 이름순으로 정렬
        if (sorted)
        {
            children.Sort(SortByName);
        }
        return children;
    }
    
	/// <summary>
	/// src의 자식 노드들을 dst 아래로 이동시킨다.
	/// childKeepLocalTransform이 true이면 자식의 로컬 좌표가 유지되고, false이면 월드 좌표가 유지된다.
	/// </summary>
	public static void MoveChildrenTo(Transform dst, Transform src, bool childKeepLocalTransform)
	{
		// Children are copied into a list first because reparenting removes them from src and
		// would shift GetChild indices mid-loop.
		List<Transform> list = GetChildren(src, false, false);
		for(int i = 0; i < list.Count; i++)
		{
			Transform child = list[i];
			AttachChild(dst, child, childKeepLocalTransform);
		}
	}
	
    /// <summary>
    /// 주어진 parent gameObject의 모든 child gameObject의 active 상태를 설정한다.
    /// 예외 리스트는 설정에서 제외시킨다.
    /// </summary>
    public static void SetChildrenActive(GameObject parent, bool active, List<GameObject> excludeChildren)
    {
    	Transform t = parent.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject child = t.GetChild(i).gameObject;
            if (excludeChildren != null && excludeChildren.Contains(child))
            {
            	continue;
            }
			child.SetActive(active);
        }
    }
    
    /// <summary>
    /// localX 값을 변경시킨다.
    /// </summary>
    public static void SetLocalX(Transform t, float localX)
    {
        float y = t.localPosition.y;
        float z = t.localPosition.z;
        t.localPosition = new Vector3(localX, y, z);
    }

    /// <summary>
    /// localX 값을 주어진 차이 만큼 변경시킨다.
    /// </summary>
    public static void ChangeLocalX(Transform t, float dtLocalX)
    {
        float newX = t.localPosition.x + dtLocalX;
        SetLocalX(t, newX);

    }
    
    /// <summary>
    /// localY 값을 변경시킨다.
    /// </summary>
    public static void SetLocalY(Transform t, float localY)
    {
        float x = t.localPosition.x;
        float z = t.localPosition.z;
        t.localPosition = new Vector3(x, localY, z);
    }

    /// <summary>
    /// localY 값을 주어진 차이 만큼 변경시킨다.
    /// </summary>
    public static void ChangeLocalY(Transform t, float dtLocalY)
    {
        float newY = t.localPosition.y + dtLocalY;
        SetLocalY(t, newY);
    }
    
    /// <summary>
    /// localZ 값을 변경시킨다.
    /// </summary>
    public static void SetLocalZ(Transform t, float localZ)
    {
        float x = t.localPosition.x;
        float y = t.localPosition.y;
        t.localPosition = new Vector3(x, y, localZ);
    }

    /// <summary>
    /// localZ 값을 주어진 차이 만큼 변경시킨다.
    /// </summary>
    public static void ChangeLocalZ(Transform t, float dtLocalZ)
    {
        float newZ = t.localPosition.z + dtLocalZ;
        SetLocalZ(t, newZ);
    }
    
    /// <summary>
    /// localScaleX 값을 변경시킨다.
    /// </summary>
    public static void SetLocalScaleX(Transform t, float localScaleX)
    {
        Vector3 v = t.localScale;
        v.x = localScaleX;
        t.localScale = v;
    }
    /// <summary>
    /// localScaleY 값을 변경시킨다.
    /// </summary>
    public static void SetLocalScaleY(Transform t, float localScaleY)
    {
        Vector3 v = t.localScale;
        v.y = localScaleY;
        t.localScale = v;
    }
    /// <summary>
    /// localScaleZ 값을 변경시킨다.
    /// </summary>
    public static void SetLocalScaleZ(Transform t, float localScaleZ)
    {
        Vector3 v = t.localScale;
        v.z = localScaleZ;
        t.localScale = v;
    }
	/// <summary>
	/// Adds a new child to the parent.
	/// 주어진 부모 객체에 자식 객체를 추가한다.
	/// </summary>
	public static GameObject CopyTo(GameObject target, GameObject template)
	{
		if (target == null || template == null)
		{
			return null;
		}
		
		Transform p = target.transform;
		// Scale and rotation are saved before parenting so the prefab's own local values survive;
		// the position is forced to the parent's origin.
		GameObject child = GameObject.Instantiate(template);
		
		Transform ct = child.transform;
		Vector3 localScale = ct.localScale;
		Quaternion localRotation = ct.localRotation;
		
		// The layer is set before parenting, covering the whole cloned tree.
		SetLayer(ct, target.layer, true);
		ct.parent = p;

		ct.localScale = localScale;
		ct.localRotation = localRotation;
		ct.localPosition = Vector3.zero;
		return child;
	}
	/// <summary>
	/// spaceFrom에서 point 에 놓인 객체를 spaceTo에 대응되는 위치로 움직인다.
	/// </summary>
	public static Vector3 TransformPoint(Transform spaceFrom, Vector3 point, Transform spaceTo)
	{
		Vector3 v = spaceFrom.TransformPoint(point);				//v는 world에서의 좌표이다.
		Vector3 lv = spaceTo.InverseTransformPoint(v);

		return lv;					//lv는 spaceTo 영역에서의 좌표이다.
	}
	
    /* Parent 관련 메소드 */
    /// <summary>
    /// 자식을 분리시킨다. 그후 자식은 루트 노드에 속한다. 단 자식의 월드 좌표는 변하지 않는다.
    /// 인자 child는 부모가 이미 지정되어 있어야 한다. 그렇지 않으면 아무런 효과가 없다.
    /// </summary>
    public static void DetachParent(Transform child)
    {
        DetachParent(child, false);
    }
    
   /// <summary>
   /// 자식을 분리시킨다. 그후 자식은 루트 노드에 속한다. 단 keepLocalTransform값이 "true"이면
   /// 자식의 로컬 좌표가 유지되고, "false"로 전달되면 자식의 월드 좌표가 유지된다.
   /// 인자 child는 부모가 이미 지정되어 있어야 한다. 그렇지 않으면 아무런 효과가 없다.
   /// </summary>
	public static void DetachParent(Transform child, bool keepLocalTransform)
	{
		AttachChild(null, child, keepLocalTransform);
	}
	
    /// <summary>
    /// 자식을 부모에 결합시킨다. 단 자식의 월드 좌표는 변하지 않는다.
    /// </summary>
    public static void AttachChild(Transform parent, Transform child)
    {
        AttachChild(parent, child, false);
    }
    
   /// <summary>
   /// 자식을 부모에 결합시킨다. 단 "true"이면 자식의 로컬 좌표가 유지되고, "false"로 전달되면 
   /// 자식의 월드 좌표가 유지된다.
   /// </summary>
    public static void AttachChild(Transform parent, Transform child, bool keepLocalTransform)
    {
    		// TransformAttribute records local values before the parent changes and writes them
    		// back after, since setting parent alone keeps world values.
    		if (keepLocalTransform)
    		{
				TransformAttribute ta = new TransformAttribute();
    			ta.Record(child);
	    		child.parent = parent;
	    		ta.Restore(child);
    		} else {
    			child.parent = parent;
    		}
    }
    
	/// <summary>
	/// 해당 객체의 모든 자식 객체를 제거한다.
	/// </summary>
	public static void ClearChildren(Transform trans)
	{
		if (trans == null)
		{
			return;
		}
		
	    int children = trans.childCount;
	    // Destroys from the last child down so indices stay valid while the child count shrinks.
	    for (int i = children - 1; i >= 0; i--)
	    {
	        GameObject.DestroyImmediate(trans.GetChild(i).gameObject);
	    }
	    return;
	}
	
	/// <summary>
	/// Depth-first search on a substring match; a child's own subtree is searched before its next
	/// sibling.
	/// </summary>
	public static Transform FindChild(Transform trans, string partialName)
	{
		if (trans == null || string.IsNullOrEmpty(partialName))
		{
			return null;
		}
        for (int i = 0; i < trans.childCount; i++)
        {
            Transform child = trans.GetChild(i);
            if (child.name.Contains(partialName))
            {
            	return child;
            }
            
            Transform childChild = FindChild(child, partialName);
            if (childChild != null)
            {
            	return childChild;
            }
        }
        return null;
	}
	
    public static bool GetActive(GameObject go)
    {
        // The bool cast catches a destroyed GameObject as well as null.
        return (bool)go && go.activeInHierarchy;
    }

}
