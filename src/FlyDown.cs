using UnityEngine;
using UnityEngine.EventSystems;

public class FlyDown : MonoBehaviour {

	public bool buttonpressed;
	public Transform tron;
	public float downSpeed = 100f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (buttonpressed == true)
		{

			// Moves tron down at downSpeed units per second while the button is held, in local
			// space.
			tron.Translate(0, -downSpeed * Time.deltaTime, 0);

		}

	}

	public void buttonpress(BaseEventData args)
	{

		buttonpressed = true;

	}

	public void buttonpressN(BaseEventData args)
	{
		buttonpressed = false;
	}


}
