using UnityEngine;
/// <summary>
/// Включает блок ADS после запуска карты
/// </summary>
public class AdsActivator : MonoBehaviour {
    public bool destroy;
    public GameObject[] ads;
    // Use this for initialization
    void Awake () {
        // Null slots in the array are skipped.
        for (int i = 0; i < ads.Length; i++)
        {
            if (ads[i] != null)
            {
                ads[i].SetActive(true);
            }
        }
	}
}
