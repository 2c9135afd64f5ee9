/// <summary>
/// Receives each new ShootableTarget given to its newTarget method.
/// </summary>
public interface NewShootTargetListener
{
    void newTarget(ShootableTarget target);
}
