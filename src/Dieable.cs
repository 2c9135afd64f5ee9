/// <summary>
/// Two death callbacks with no arguments: onDie and onDieFinal.
/// </summary>
public interface Dieable
{
    void onDie();
    void onDieFinal();
}
