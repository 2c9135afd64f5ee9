// The animation ids a hero weapon records; the clone replays them by these ids.
public enum AnimationType
{
    AimingAngle = UnitFloatAnimationRecord.AIMING,
    Shooting = UnitTriggerAnimationRecord.SHOOTING
}
