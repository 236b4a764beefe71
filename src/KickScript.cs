using UnityEngine;

public class KickScript : MonoBehaviour {

	 public Animator  anim;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick()
	{
		// Jumps straight to the strike state without a transition.
		anim.Play ("strike");

	
	}
}
