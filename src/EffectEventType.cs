/// <summary>
/// What a queued EffectEvent asks EffectMgr to do.
/// </summary>
public enum EffectEventType
{
    CREATE_FX,
    DELETE_FX_BY_FXID,
    DELETE_FX_BY_OBJ_FXNAME,
}
