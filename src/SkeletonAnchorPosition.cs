/// <summary>
/// The skeleton parts an effect can be anchored to.
/// </summary>
public enum SkeletonAnchorPosition
{
    Root,
    Body,
    Head,
}
