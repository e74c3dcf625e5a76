using System;
using UnityEngine;

/// <summary>
/// Something to eat: it is eaten bit by bit and destroys itself when nothing is left.
/// </summary>
public class Food : MonoBehaviour
{
    public float size = 1;
    public float healthRestore = 10;
    public float satietyRestore = 10;

    float eaten;

    public event Action<Food> Destroyed;

    /// <summary>How much is eaten, from 0 to 1.</summary>
    public float progress
    {
        get { return eaten / size; }
    }

    public static Food Check(GameObject item)
    {
        return item.GetComponent<Food>();
    }

    /// <summary>
    /// Eats up to what is left and returns what was eaten.
    /// </summary>
    public float Eat(EatAbility eater, float amount)
    {
        float left = size - eaten;
        float bite = Mathf.Min(amount, left);
        eaten += bite;
        if (bite == left)
        {
            eater.Ate(this);
            Destroy(gameObject);
        }
        return bite;
    }

    void OnDestroy()
    {
        if (Destroyed != null)
            Destroyed(this);
    }
}
