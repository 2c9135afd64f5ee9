/// <summary>
/// Lets an implementing class receive a new mShootingTarget through newTarget.
/// </summary>
public interface mNewShootTargetListener
{
    void newTarget(mShootingTarget target);
}
