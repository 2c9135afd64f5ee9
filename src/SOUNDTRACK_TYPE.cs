/// <summary>
/// Kind of soundtrack to play: DEFAULT or METAL.
/// </summary>
public enum SOUNDTRACK_TYPE
{
    DEFAULT,
    METAL
}
