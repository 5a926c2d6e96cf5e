/// <summary>
/// Effect groups; All stands for every group.
/// </summary>
public enum EffectCategory
{
    All,
    UI,
    Pet,
}
