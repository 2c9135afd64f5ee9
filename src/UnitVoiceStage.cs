/// <summary>
/// Moment of a unit's voice line: RESSURECTION, DEATH or JUMP.
/// </summary>
public enum UnitVoiceStage
{
    RESSURECTION,
    DEATH,
    JUMP
}
