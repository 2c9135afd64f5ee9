/// <summary>
/// Something that can jump: jumpUp turns jumping on or off, and enabled is read-only.
/// </summary>
public interface Jumpable
{
    bool enabled { get; }

    void jumpUp(bool on);
}
