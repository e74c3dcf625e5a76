/*
 * Tracks the player's distance travelled, kills and allies, and pushes them to the UI every frame.
 * Start zeroes the counters, stores the player's position and subscribes to the super attack's
 * Kill event. Update then adds the distance moved since the previous frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RecordsCounter : MonoBehaviour
{
    private static RecordsCounter instance;
    public float meters;
    public int killedAnimals;
    public float killedReward;
    public int allies;
    public int spawnedAnimals;

    private Vector3 prevPlayerPos;

    public static RecordsCounter Instance
    {
        get
        {
            // Looked up lazily on first access; stays null if no RecordsCounter exists in the
            // scene.
            if (instance == null)
            {
                instance = FindObjectOfType<RecordsCounter>();
            }
            return instance;
        }
    }

    private void Start()
    {
        meters = 0;
        killedAnimals = 0;
        allies = 0;
        prevPlayerPos = Player.Instance.transform.position;
        // Counts each kill that the player's super attack reports.
        var superAttack = Player.Instance.GetAbility<SuperAttackAbility>();
        if (superAttack != null)
        {
            superAttack.Kill += animal => killedAnimals++;
        }
    }

    private void Update()
    {
        float distance = Vector3.Distance(Player.Instance.transform.position, prevPlayerPos);

        meters += distance;

        prevPlayerPos = Player.Instance.transform.position;

        // Meters are truncated for display, so 12.9 shows as 12.
        UIController.Instance.UpdateRecords((int)meters, killedAnimals, allies);
    }
}
