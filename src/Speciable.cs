/// <summary>
/// Something that performs a special ability when doSpecialAbility is called.
/// </summary>
public interface Speciable
{
    void doSpecialAbility();
}
