/// <summary>
/// Voice set of a unit; JUGGERNAUT is its only value.
/// </summary>
public enum UnitVoiceType
{
    JUGGERNAUT
}
