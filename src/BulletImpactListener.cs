/// <summary>
/// Gets a parameterless impact() call, with no data passed along.
/// </summary>
public interface BulletImpactListener
{
    void impact();
}
