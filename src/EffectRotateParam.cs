/*
 * Serializable rotation settings for an effect, plus a factory that turns a slope-like direction
 * modifier into a rotation about the forward axis.
 */
using UnityEngine;

/// <summary>
/// Effect旋转参数.
/// </summary>
[System.Serializable]
public class EffectRotateParam
{
    /// <summary>
    /// 旋转轴坐标.
    /// </summary>
    public Vector3 axis;

    /// <summary>
    /// 旋转角度.
    /// </summary>
    public float degrees;

    /// <summary>
    /// 基于父节点(RelativeTo)旋转.默认基于本身坐标(self)旋转.
    /// </summary>
    public Space relativeTo;

    public void Set(Vector3 axis, float degrees, Space relativeTo = Space.Self)
    {
        this.axis = axis;
        this.degrees = degrees;
        this.relativeTo = relativeTo;
    }

    //方向旋转
    public static EffectRotateParam CreateEffectRotateParam(float directionModifier)
    {
        // The modifier is treated as a tangent: 1 gives atan(1) = 45 degrees and -1 gives -45, so
        // results stay between -90 and 90. A modifier near zero yields null, so callers must
        // handle having no rotation.
        float degrees = AtanToDegrees(directionModifier);
        if (Mathf.Approximately(degrees, 0))
            return null;

        EffectRotateParam param = new EffectRotateParam();
        param.Set(Vector3.forward, degrees);
        return param;
    }

    private static float AtanToDegrees(float atan)
    {
        if (Mathf.Approximately(atan, 0))
            return 0;

        float rad = Mathf.Atan(atan);
        float degree = rad * Mathf.Rad2Deg;

        return degree;
    }
}
