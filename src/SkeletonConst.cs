/// <summary>
/// Holds the project folder path for skeleton data assets.
/// </summary>
public class SkeletonConst
{
    public const string SKELETON_ASSET_FOLDER = "Assets/Game/GameRes/Skeleton/Resources";
}
