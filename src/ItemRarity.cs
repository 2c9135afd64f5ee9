/// <summary>
/// Rarity grade of an item, ordered COMMON, RARE, EPIC (values 0 to 2).
/// </summary>
public enum ItemRarity
{
    COMMON,
    RARE,
    EPIC
}
