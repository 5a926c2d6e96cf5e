/// <summary>
/// Normal effects, and the buff and debuff effects that stay on a target.
/// </summary>
public enum EffectType
{
    Normal,
    Buff,
    Debuff,
}
