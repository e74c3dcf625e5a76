using System.Collections.Generic;
using UnityEngine;

public static class ArrayExtensions
{
    public static T RandomItem<T>(this T[] array)
    {
        return array[Random.Range(0, array.Length)];
    }
    /// <summary>
    /// When count is below the array length the picks are distinct, retried until unused; otherwise
    /// repeats are allowed. Duplicate entries in the source can make the retry loop spin forever.
    /// </summary>
    public static T[] RandomArray<T>(this T[] array, int count)
    {
        return array.RandomArray(count, false);
    }
    public static T[] RandomArray<T>(this T[] array, int count,bool canRepeat)
    {
        T[] result = new T[count];
        for (int i = 0; i < count; i++)
        {
            if (count < array.Length)
            {
                T item = array.RandomItem();
                if (!canRepeat)
                {
                    while (System.Array.IndexOf(result, item, 0, i) >= 0)
                    {
                        item = array.RandomItem();
                    }
                }
                result[i] = item;
            }
            else
            {
                result[i] = array.RandomItem();
            }
        }
        return result;
    }
    /// <summary>
    /// Null entries never match, so searching for null returns false.
    /// </summary>
    public static bool Contains<T>(this T[] array, T obj)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] != null && array[i].Equals(obj))
            {
                return true;
            }
        }
        return false;
    }
    public static Transform[] Childs(this Transform transform)
    {
        Transform[] result = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            result[i] = transform.GetChild(i);
        }
        return result;
    }
    public static T LastItem<T>(this List<T> list)
    {
        return list[list.Count - 1];
    }
    /// <summary>
    /// Takes the target's position and rotation, local or world, and its scale when asked.
    /// </summary>
    public static void Set(this Transform transform, Transform target, bool local, bool scale)
    {
        if (local)
        {
            transform.localPosition = target.localPosition;
            transform.localRotation = target.localRotation;
        }
        else
        {
            transform.position = target.position;
            transform.rotation = target.rotation;
        }
        if (scale)
        {
            transform.localScale = target.localScale;
        }
    }
}
