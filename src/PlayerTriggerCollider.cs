using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the objects inside the animal's trigger and tells its item checkers of each one that enters
/// or leaves.
/// </summary>
public class PlayerTriggerCollider : MonoBehaviour
{
    [NonSerialized] public List<IItemChecker> itemCheckers = new List<IItemChecker>();
    [NonSerialized] public List<GameObject> collidedObjects = new List<GameObject>();

    void OnTriggerEnter(Collider other)
    {
        if (collidedObjects.Contains(other.gameObject))
            return;
        collidedObjects.Add(other.gameObject);
        foreach (var checker in itemCheckers.ToArray())
            checker.CheckItem(other.gameObject);
    }

    void OnTriggerExit(Collider other)
    {
        collidedObjects.Remove(other.gameObject);
        foreach (var checker in itemCheckers.ToArray())
            checker.UncheckItem(other.gameObject);
    }
}
