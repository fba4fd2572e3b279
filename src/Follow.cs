using UnityEngine;

public class Follow : MonoBehaviour {

	public GameObject toFollow;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Tracks only the x of the target; y is kept and z is pinned to -10 so a camera stays in
		// front of the 2D scene.
		GetComponent<Transform> ().position = new Vector3 (toFollow.GetComponent<Transform> ().position.x, GetComponent<Transform> ().position.y, -10);

	}
}
