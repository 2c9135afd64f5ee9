/// <summary>
/// Lets other code set an aim on the implementer as one float.
/// </summary>
public interface Aimable
{
    void setAim(float value);
}
