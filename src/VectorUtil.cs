using UnityEngine;

public static class VectorUtil
{
	/// <summary>
	/// point와 target을 연결하는 벡터를 기준으로 y축을 중심으로 degrees도 만큼 회전시킨 후  target 에서 length 만큼 
	/// 떨어진 점을 구한다.
	/// </summary>
    public static Vector3 RotateAround(Vector3 point, Vector3 target, float degrees, float length)
    {
		// Only the XZ direction of this vector is used; a point straight above target normalizes
		// to zero, so the horizontal offset becomes zero.
		Vector3 pointToTarget = point - target;
		if (degrees != 0)
		{
			pointToTarget = Quaternion.AngleAxis(degrees, Vector3.up) * pointToTarget;
		}

		Vector2 v2 = new Vector2(pointToTarget.x, pointToTarget.z);
		v2.Normalize();
		v2 *= length;
	
		// The result keeps point's height, not target's, though its XZ offset is measured from
		// target.
		Vector3 returnPoint = new Vector3(v2.x, point.y, v2.y);
		returnPoint += new Vector3(target.x, 0, target.z);
		return returnPoint;
    }
    
	/// <summary>
	/// y축이 target.y와 같은 조건하에 point target을 연결하는 직선과 target.y 를 갖는 수직 평면상에서 
	/// target과 point와의 거리가 distanceOfPointAndReturnPoint 만큼 떨어진 점을 구한다.
	/// </summary>
     public static Vector3 CalculatePoint(Vector3 point, Vector3 target, float distanceOfPointAndReturnPoint, out float distanceOfTargetAndReturnPoint)
     {
     		Vector3 pointToTarget = point - target;
     		
     		Vector2 v2 = new Vector2(pointToTarget.x, pointToTarget.z);
     		// A negative result (distance above the horizontal gap) flips the point to the far
     		// side of target. E.g. gap 5, distance 2 gives 3.
     		distanceOfTargetAndReturnPoint = v2.magnitude - distanceOfPointAndReturnPoint;
     		v2.Normalize();
     		v2 *= distanceOfTargetAndReturnPoint;
     		
     		// Y is 0 before adding target, so the returned y equals target.y.
     		Vector3 returnPoint = new Vector3(v2.x, 0, v2.y);
			returnPoint += target;
			return returnPoint;
     }

	/// <summary>
	/// 벡터를 문자열로 바꾼다.
	/// </summary>
	public static string Vector3ToString(Vector3 v)
	{
		string str = string.Format("({0},{1},{2})", v.x, v.y, v.z);
		return str;
	}
}
