using UnityEngine;

/// <summary>
/// Told of each object that enters or leaves a PlayerTriggerCollider.
/// </summary>
public interface IItemChecker
{
    void CheckItem(GameObject item);
    void UncheckItem(GameObject item);
}
