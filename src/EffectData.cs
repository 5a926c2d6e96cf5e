/*
 * Defines the serializable settings of one effect kind, plus EffectPlayData, which holds the
 * options given for a single playing. Effect.Init reads both: the prefab, anchor position, offset
 * and rotate flag come from EffectData; speed rate, rotation and layer come from EffectPlayData.
 */
using System;
using UnityEngine;

[Serializable]
public class EffectData
{
    public string name;							//特效名称
    public GameObject prefab;					//特效预设
    public SkeletonAnchorPosition position;		//特效在骨骼上的位置
    public EffectType type;						//特效播放类型
    public EffectPlayType playType;             //特效播放方式
    public float duration;						//特效持续时间
    public int count = 1;                       //特效播放次数(positove:次数  -1：PER_DURATION   -2:PER_ANI)
    public Vector3 offset;						//偏移
    public EffectRotation rotation = EffectRotation.Character;//角度
    public Vector3 scale = Vector3.one;					//缩放
    public bool isFollow;						//跟随
    public EffectCategory category;			//特效类型

    public bool enableGameRotate;    //是否允许程序来设置角度

    public EffectData()
	{
	}

    /// <summary>
    /// Copies every field. The prefab is copied as a reference, so both entries point at the same
    /// GameObject.
    /// </summary>
    public void Set(EffectData data)
    {
        name = data.name;
        prefab = data.prefab;
        position = data.position;
        type = data.type;
        playType = data.playType;
        duration = data.duration;
        count = data.count;
        offset = new Vector3(data.offset.x, data.offset.y, data.offset.z);
        isFollow = data.isFollow;
        rotation = data.rotation;
        scale = new Vector3(data.scale.x, data.scale.y, data.scale.z);
        category = data.category;
        enableGameRotate = data.enableGameRotate;
    }
}

public class EffectPlayData
{
    public float speedRate;           //速度
    public EffectRotateParam rotateParam;   //旋转参数
    public EffectScene scene;               //特效位置
    /// <summary>
    /// Effect.CreateRoot treats -1 as unset and falls back to the target's layer.
    /// </summary>
    public int layer = -1;
}
