using UnityEngine;

public class GunChanger : MonoBehaviour {

	public bool shift;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Each click flips shift between true and false.
	/// </summary>
	public void OnClick()
	{
		if (shift == false) {

			shift = true;
	
		

		} else {
			shift = false;
		}
	}
}
