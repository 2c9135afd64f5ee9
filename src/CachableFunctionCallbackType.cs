// The record ids a unit records for its death and aim; the clone replays them by these ids.
public enum CachableFunctionCallbackType
{
    DIE = UnitBoolAnimationRecord.DEAD,
    SET_AIMING_ANGLE = UnitFloatAnimationRecord.AIMING
}
