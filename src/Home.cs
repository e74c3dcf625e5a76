using UnityEngine;

/// <summary>
/// The place a child runs around.
/// </summary>
public class Home : MonoBehaviour
{
}
