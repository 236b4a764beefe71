/*
 * Runs a timed jump while the player is grounded. The jump animation starts at once, Megatron2
 * moves up after 0.6 s, a downward force is added at 0.9 s, and counter is set to 1 at 1 s so that
 * GroundChecker can detect the landing and reset it.
 */
using UnityEngine;

public class JumpScript : MonoBehaviour {

	 
	public Rigidbody player;
	public Animator anim;
	public int jumpForce = 3000;
	bool jumping = true;
	Vector3 movedirection = Vector3.zero;
	public Vector3 force;
	public float downforce = 1000f;
	public bool testing;
	public CharacterScript ch;
	public GroundChecker gc;
	public Vector3 position;
	public ParticleSystem booster1;
	public ParticleSystem booster2;
	public float counter;
	public GameObject groundImpact;
	public Transform Megatron2;
	// Use this for initialization
	void Start () 
	{
		force = Physics.gravity;

		



		
	}
	
	// Update is called once per frame
	void Update () 
	{

				
	}



	public void OnClick()
	{
		 if (gc.isGrounded) {

			testing = true;
			anim.SetBool ("JumpBool", true);

			Invoke ("jump", 0.6f);
			Invoke ("counteraddition", 1);

			Invoke ("gravity", 0.9f);
		}
	

	}
	void jump()
	{

		// Translate moves the transform directly, outside physics, by jumpForce times the
		// deltaTime of the frame the Invoke runs in.
		Megatron2.transform.Translate (Vector3.up * jumpForce * Time.deltaTime);

	}



	void gravity()
	{
		

		player.AddForce (-Vector3.up * downforce);


	}

	void stop()
	{
		groundImpact.SetActive (false);


	}



	void Jump2()
	{

		anim.SetTrigger ("Jump2");

	}
	void StopJump()
		{

			anim.SetBool ("JumpBool", false);
		}
		
	void counteraddition()
	{
	

		counter = 1;


	}


	public void playerJump()
	{

		anim.Play ("Jump 1");

	}



}
