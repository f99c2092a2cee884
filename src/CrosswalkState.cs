/// <summary>
/// The light of a crossing. A light's sequence shows child (int)state, so its red child comes
/// first.
/// </summary>
public enum CrosswalkState
{
    RED,
    GREEN
}
