/// <summary>
/// What a round counts: hits on the aniform, kills, and hits the aniform lands.
/// </summary>
public enum ScoreType
{
    Hit,
    Kill,
    BeHit,
}
