using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Destroys objects after a time that can be started again, as eating a corpse does.
/// </summary>
public class DestroyManager : MonoBehaviour
{
    class Timer
    {
        public float seconds;
        public float endTime;
    }

    static private DestroyManager instance;

    readonly Dictionary<GameObject, Timer> timers = new Dictionary<GameObject, Timer>();

    static DestroyManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<DestroyManager>();
                if (instance == null) instance = new GameObject("DestroyManager", typeof(DestroyManager)).GetComponent<DestroyManager>();
            }
            return instance;
        }
    }

    public static void Destroy(GameObject target, float seconds)
    {
        Instance.timers[target] = new Timer { seconds = seconds, endTime = Time.time + seconds };
    }

    /// <summary>
    /// Starts the object's countdown again from its full time; an object not held is left alone.
    /// </summary>
    public static void RefreshTimer(GameObject target)
    {
        Timer timer;
        if (Instance.timers.TryGetValue(target, out timer))
            timer.endTime = Time.time + timer.seconds;
    }

    void Update()
    {
        foreach (var pair in timers.Where(pair => Time.time >= pair.Value.endTime).ToList())
        {
            timers.Remove(pair.Key);
            Object.Destroy(pair.Key);
        }
    }
}
