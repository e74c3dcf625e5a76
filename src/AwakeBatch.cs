using UnityEngine;

public class AwakeBatch : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        // Runs in Awake so the children are merged before the first frame; combined meshes can no
        // longer move separately.
        StaticBatchingUtility.Combine(gameObject);
	}
	
}
