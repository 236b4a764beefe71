/*
 * Switches the character between flying and ground modes on each click, with Shift recording which
 * mode is active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FlyingScript : MonoBehaviour {

	public GameObject Tron;
	public GameObject JoystickNormal; 
	public GameObject JoystickFly;
	public Rigidbody rigi;
	bool Shift;
	public GameObject FlyUp;
	public GameObject FlyDown;
	public ParticleSystem burner1;
	public ParticleSystem burner2;
	public Animator anim;
	public GameObject Punch;
	public GameObject Kick;
	public GameObject Jump;
	// Use this for initialization
	void Start () {	

}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick()
	{
		if (Shift == false) {
		

			burner1.Play ();
			burner2.Play ();
			// With gravity off and a drag of 20, the body slows to rest instead of falling, and
			// the fly up and fly down buttons then move it vertically.
			rigi.useGravity = false;
			rigi.drag = 20;
			FlyUp.SetActive (true);
			FlyDown.SetActive (true);
			anim.SetBool ("Flybool", true);
			Punch.SetActive (false);
			Kick.SetActive (false);
			Jump.SetActive (false);


			Shift = true;


		} else {
			// Undoes each step of the flying branch: the burners stop, gravity returns and the
			// punch, kick and jump buttons reappear.
			burner1.Stop ();
			burner2.Stop ();
			rigi.useGravity = true;
			rigi.drag = 0f;
			FlyUp.SetActive (false);
			FlyDown.SetActive (false);
			anim.SetBool ("Flybool", false );
			Punch.SetActive (true);
			Kick.SetActive (true);
			Jump.SetActive (true);

			Shift = false;
		}


	}

	public void  pressed(BaseEventData args)
	{

		



	}


}
