/// <summary>
/// Where an effect's root takes its rotation from.
/// </summary>
public enum EffectRotation
{
    None,
    Character,
    TargetPoint,
    TargetPointYAxis,
}
