using System;
using UnityEngine;

/// <summary>
/// The animal the player moves with the on-screen joystick.
/// </summary>
public class Player : Animal
{
    /// <summary>
    /// Resolved lazily by scene search on first access and cached after that.
    /// </summary>
    private static Player instance;

    /// <summary>The input that the on-screen joystick sets.</summary>
    [NonSerialized] public Vector3 Joystick;

    public static Player Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Player>();
            }
            return instance;
        }
    }
}
