using UnityEngine;

/// <summary>
/// Holds the prefabs and points that the abilities spawn and use.
/// </summary>
public class GamePrefabs : MonoBehaviour
{
    /// <summary>
    /// Resolved lazily by scene search on first access and cached after that.
    /// </summary>
    private static GamePrefabs instance;

    public Transform[] carPoints;
    public Canvas canvasHealthBar;
    public bool useBlood = true;
    public GameObject[] bloodParticles;
    public Bot[] allys;

    public static GamePrefabs Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GamePrefabs>();
            }
            return instance;
        }
    }
}
