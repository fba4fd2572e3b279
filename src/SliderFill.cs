using UnityEngine;

/// <summary>
/// Marker component used to find the slider's fill object.
/// </summary>
public class SliderFill : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
