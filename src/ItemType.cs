/// <summary>
/// Closed set of four item slots (head, body, weapon and legs), each tagged with one character. The
/// private constructor allows no other values, and ToString returns that character as a string.
/// </summary>
public class ItemType
{
    public static readonly ItemType HEAD = new ItemType('H');
    public static readonly ItemType BODY = new ItemType('B');
    public static readonly ItemType WEAPON = new ItemType('W');
    public static readonly ItemType LEGS = new ItemType('L');

    private char code;

    private ItemType(char code)
    {
        this.code = code;
    }

    public char getCode()
    {
        return code;
    }

    public override string ToString()
    {
        return string.Empty + getCode();
    }
}
