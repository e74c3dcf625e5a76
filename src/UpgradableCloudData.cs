/*
 * Serializable price table for an upgrade with up to ten levels, each kept in its own field.
 * Prices reads the fields in order and stops at the first value that is zero or negative, so only
 * the leading run of positive prices counts as available levels.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UpgradableCloudData
{
    public string name;
    public int level1;
    public int level2;
    public int level3;
    public int level4;
    public int level5;
    public int level6;
    public int level7;
    public int level8;
    public int level9;
    public int level10;

    /// <summary>
    /// Example: level1=100, level2=250, level3=0 and level4=500 yield [100, 250], because the gap
    /// ends the list. A zero level1 yields an empty array.
    /// </summary>
    public int[] Prices()
    {
        List<int> list = new List<int>();
        if (level1 > 0)
        {
            list.Add(level1);
        }
        else
        {
            return list.ToArray();
        }
        if (level2 > 0)
        {
            list.Add(level2);
        }
        else
        {
            return list.ToArray();
        }
        if (level3 > 0)
        {
            list.Add(level3);
        }
        else
        {
            return list.ToArray();
        }
        if (level4 > 0)
        {
            list.Add(level4);
        }
        else
        {
            return list.ToArray();
        }
        if (level5 > 0)
        {
            list.Add(level5);
        }
        else
        {
            return list.ToArray();
        }
        if (level6 > 0)
        {
            list.Add(level6);
        }
        else
        {
            return list.ToArray();
        }
        if (level7 > 0)
        {
            list.Add(level7);
        }
        else
        {
            return list.ToArray();
        }
        if (level8 > 0)
        {
            list.Add(level8);
        }
        else
        {
            return list.ToArray();
        }
        if (level9 > 0)
        {
            list.Add(level9);
        }
        else
        {
            return list.ToArray();
        }
        // The tenth level needs no early return, since the list is returned either way.
        if (level10 > 0)
        {
            list.Add(level10);
        }
        return list.ToArray();
    }

}
