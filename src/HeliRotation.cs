using UnityEngine;

public class HeliRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {

		// Turns 90 degrees per frame, so spin speed follows frame rate.
		transform.Rotate (0, 90, 0);

	}

	}
