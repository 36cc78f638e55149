/*
 * Static helpers that wrap the C# integer bitwise operators as plain method calls.
 */
using UnityEngine;
public static class LuaBit
{
    public static int And (int a, int b)
    {
        return a & b;
    }
    
    public static int Or (int a, int b)
    {
        return a | b;
    }

    /// <summary>
    /// Parses the string form of each argument as an int and ORs them together. No arguments gives
    /// 0, and a non-numeric argument makes int.Parse throw.
    /// </summary>
    public static int OrParams(params object[] param)
    {
        int val = 0;
        for (var i = 0; i < param.Length; i++)
        {
            if (i == 0)
            {
                    val = int.Parse(param[i].ToString());
            }
            else
            {
                    val |= int.Parse(param[i].ToString());
            }
        }
        return val;
    }
    public static int LeftMove(int a, int b)
	{
		return a << b;
	}
    
    public static int RightMove(int a, int b)
	{
		return a >> b;
	}    

    public static int Not (int a)
	{
		return ~a;
	}

    public static int SelectBit(int a, int index)
    {
        // The index is 1-based: index 3 tests mask 4, so SelectBit(6, 3) returns 1.
        int tb = 1 << (index - 1);
        int val = (a & tb);
        if (val == 0) return 0;
        return 1;
    }
}
