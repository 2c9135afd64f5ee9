/*
 * Holds an integer beside a value derived from it. Every write through the constructors or
 * setValue recomputes that value, and every read swaps the integer for a fallback if the two
 * disagree.
 */
using UnityEngine;

public class ProInt  {

    private int val;
    private long hash;
	
	
    /// <summary>
    /// This is the fallback that checkHash restores. It stays 0 when the one-argument constructor
    /// is used.
    /// </summary>
    private int valueAfterHack;

    public ProInt(int val)
    {
        this.val = val;
        calculateHash();
    }

    public ProInt(int val, int valueAfterHack)
    {
        this.valueAfterHack = valueAfterHack;
        this.val = val;
        calculateHash();
    }

    private long getHash(int number)
    {
        // Example: 5 gives (5 + 7) * 113 + 3 = 1359.
        long a = number + 7;
        a *= 113;
        a += 3;
        return a;
    }

    private void calculateHash()
    {
        hash = getHash(val);
    }

    private void checkHash()
    {
        if (hash != getHash(val))
        {
            val = valueAfterHack;
        }
    }

    public void setValue(int val)
    {
        this.val = val;
        calculateHash();
    }

    public int getValue()
    {
        checkHash();
        return val;
    }
}
