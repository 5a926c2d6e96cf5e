/// <summary>
/// Loads each aniform's skeleton, effect table and animation-to-effect table as the setup lists them.
/// </summary>
public class FXLoader
{
    /// <summary>
    /// Rows are loaded in file order; an empty column skips its part.
    /// </summary>
    public static void LoadFX(AniformFXCfg cfg)
    {
        for (int i = 0; i < cfg.Count; i++)
        {
            AniformFXPrototype row = cfg.GetByIndex(i);
            if (!string.IsNullOrEmpty(row.skeletonAsset))
            {
                SkeletonDataMgr.Instance.Add(row.aniformIndex, SkeletonDataMgr.Load(row.skeletonAsset));
            }
            if (!string.IsNullOrEmpty(row.fxPrefab))
            {
                EffectDataCfgMgr.Instance.Add(row.aniformIndex, EffectDataCfgMgr.Load(row.fxPrefab));
            }
            if (!string.IsNullOrEmpty(row.afCfg))
            {
                AFCfgMgr.Instance.Add(row.aniformIndex, AFCfgMgr.Load(row.afCfg));
            }
        }
    }
}
