/// <summary>
/// The scene an effect plays in; All stands for any scene.
/// </summary>
public enum EffectScene
{
    All,
    Fight,
}
