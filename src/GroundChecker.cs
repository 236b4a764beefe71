/*
 * Detects the landing of a jump. The collision callbacks keep isGrounded current. Once JumpScript
 * sets its counter to 1, a downward raycast that hits a ground-like tag ends the jump, plays the
 * landing animation and particles, and pushes nearby bodies away.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroundChecker : MonoBehaviour {

	public bool isGrounded;
	public Animator anim;
	public JumpScript jumpscript;
	public float rayheight;
	public GameObject explosion;
	public ParticleSystem par1;
	public ParticleSystem par2;
	public ParticleSystem par3;
	public float explosionForce = 4;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		RaycastHit hit;
		Ray downRay = new Ray (transform.position, -Vector3.up);
		Debug.DrawRay (transform.position, -Vector3.up * rayheight);
		if (isGrounded == false && jumpscript.counter == 1)
		{
				if (Physics.Raycast (downRay, out hit, rayheight) ) {
				if (hit.collider.tag == "Ground" || hit.collider.tag == "Env" || hit.collider.tag == "Enemy" || hit.collider.tag =="Water") {
					// Clearing the counter makes a landing trigger only once for each jump.
					jumpscript.counter = 0;
					anim.SetTrigger ("Jump2");
					anim.SetBool ("JumpBool", false);
					GroundExplosion ();
					par1.Play ();
					par2.Play ();
					par3.Play ();


				} 
			}  
		}
	
	}

	void GroundExplosion()
	{
		float radius = 10;
		Collider[] cols = Physics.OverlapSphere (transform.position, radius);
		List<Rigidbody> rigis = new List<Rigidbody> ();
		foreach (Collider c in cols) {
			// A rigidbody with several colliders appears in cols once per collider, so duplicates
			// are skipped and each body gets the force once.
			if (c.attachedRigidbody != null && !rigis.Contains (c.attachedRigidbody)) {
				rigis.Add (c.attachedRigidbody);


			}
			}
		foreach (Rigidbody r in rigis) {
			r.AddExplosionForce (explosionForce, transform.position, radius, 1.0f, ForceMode.Impulse);


		}

		}

	/// <summary>
	/// isGrounded follows the latest collision callback, so touching a collider of any tag counts
	/// as grounded.
	/// </summary>
	void OnCollisionStay(Collision col)
	{
		isGrounded = true;
	}


	void OnCollisionExit (Collision col)
	{
		isGrounded = false;
	}
}
