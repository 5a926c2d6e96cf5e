/// <summary>
/// How an FXEffect ends: after a number of plays, after a duration, or never until stopped.
/// </summary>
public enum EffectPlayType
{
    COUNT,
    DURATION,
    LOOP,
}
