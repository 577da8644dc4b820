/*
 * Holds a two-number addition or subtraction with its given result, and prints it as "3+4=7", or
 * as "3+4" when the result is left out.
 */
using UnityEngine;

public class Calculation
{
    public int nr1;
    public int nr2;
    public int nr3;
    public bool isAddition;

    public Calculation(int nr1, int nr2, int nr3, bool isAddition)
    {
        this.nr1 = nr1;
        this.nr2 = nr2;
        this.nr3 = nr3;

        this.isAddition = isAddition;
    }

    public override string ToString()
    {
        return ToString(true);
    }

    public string ToString(bool includeEqual)
    {
        string operatie = isAddition ? "+":"-";

        string s = nr1 + operatie + nr2;

        // The result is appended exactly as stored in nr3 and is never checked against the
        // operands.
        s += includeEqual ? "="+ nr3 : string.Empty;

        return s;
    }
}
