using UnityEngine;

/// <summary>
/// Swaps its model for the broken one when hit hard enough; the broken pieces fly with the force.
/// </summary>
public class Breakeable : MonoBehaviour
{
    public float strength = 10;
    public GameObject model;
    public GameObject brokenModel;

    public void Break(Vector3 force, float damage)
    {
        if (damage < strength)
            return;
        model.SetActive(false);
        brokenModel.SetActive(true);
        foreach (var piece in brokenModel.GetComponentsInChildren<Rigidbody>(true))
            piece.velocity = force;
    }
}
