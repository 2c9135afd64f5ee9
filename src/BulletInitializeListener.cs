/// <summary>
/// Gets one parameterless initialize() call; nothing is passed or returned.
/// </summary>
public interface BulletInitializeListener
{
    void initialize();
}
