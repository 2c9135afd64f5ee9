/// <summary>
/// Something that runs left or right, each direction toggled separately.
/// </summary>
public interface Runnable
{
    void runLeft(bool on);
    void runRight(bool on);
}
