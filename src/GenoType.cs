/*
 * Closed set of three hero genotypes with ids 1 to 3. The private constructor blocks new values,
 * so getGenotype returns one of the shared instances and throws for any other id, e.g. 4.
 */
using System;
using UnityEngine;

[Serializable]
public class GenoType
{
    public static readonly GenoType ARMSTRONG = new GenoType(1);
    public static readonly GenoType BALDRICK = new GenoType(2);
    public static readonly GenoType CARL = new GenoType(3);

    /// <summary>
    /// Unity does not serialize this field, because it is private and has no SerializeField.
    /// </summary>
    private int id;

    private GenoType(int id)
    {
        this.id = id;
    }

    public int getId()
    {
        return id;
    }

    public static GenoType getGenotype(int id)
    {
        if (id == ARMSTRONG.getId())
        {
            return ARMSTRONG;
        }
        if (id == BALDRICK.getId())
        {
            return BALDRICK;
        }
        if (id == CARL.getId())
        {
            return CARL;
        }
        throw new Exception("Takovyho heroje nemam vole");
    }
}
