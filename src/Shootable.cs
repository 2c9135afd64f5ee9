/// <summary>
/// Something whose shooting is switched on or off through shoot.
/// </summary>
public interface Shootable
{
    void shoot(bool on);
}
