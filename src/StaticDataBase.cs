/*
 * Holds the comma-splitting and number-parsing helpers that the table classes use to turn JSON
 * cell text into ints, floats, strings, arrays and vectors.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System;

public class StaticDataBase {
    private static char splitMark = ',';

    public StaticDataBase()
	{		
	}
	
	public StaticDataBase(List<string> objs)
	{
	}

    public static int GetInt(string value)
    {
        return int.Parse(value);
    }

    public static float GetFloat(string value)
    {
        // Invariant culture makes "0.5" parse the same on every device; GetInt and GetIntArray use
        // the current culture instead.
        return Convert.ToSingle(value, CultureInfo.InvariantCulture);
    }

    public static float[] GetFloatArray(string value)
    {
        string[] strArray = value.Split(splitMark);
        float[] floatarray = new float[strArray.Length];
        for (int i = 0; i < strArray.Length; i++)
        {
            floatarray[i] = float.Parse(strArray[i], CultureInfo.InvariantCulture);
        }
        return floatarray;
    }

    public static string GetString(string value)
    {
        return value;
    }

    public static int[] GetIntArray(string value)
    {
        // Split does not drop empty parts, so "1,,2" gives an empty element and int.Parse throws
        // FormatException.
        string[] strArray = value.Split(splitMark);
        int[] intarray = new int[strArray.Length];
        for (int i = 0; i < strArray.Length; i++)
        {
            intarray[i] = int.Parse(strArray[i]);
        }
        return intarray;
    }

    public static string[] GetStringArray(string value)
    {
        return value.Split(splitMark);
    }

    public static Vector3 GetVecror3(string value)
    {
        string[] str = value.Split(splitMark);
        // Needs at least three parts, or str[2] throws IndexOutOfRangeException; extra parts are
        // ignored, and "1,2.5,0" gives (1, 2.5, 0).
        return new Vector3(GetFloat(str[0]), GetFloat(str[1]), GetFloat(str[2]));
    }

    public static Vector2 GetVecror2(string value)
    {
        string[] str = value.Split(splitMark);
        return new Vector2(GetFloat(str[0]), GetFloat(str[1]));
    }
}
