/// <summary>
/// Three stage values: the prolog stage, then two mission stages.
/// </summary>
public enum ButtonLockType
{
    PROLOG_STAGE,
    FIRST_MISSION_STAGE,
    SECOND_MISSION_STAGE
}
