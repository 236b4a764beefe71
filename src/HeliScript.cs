/*
 * Drives an enemy helicopter that flies toward the object tagged "Player" until it is within 80
 * units, and handles its defeat. Defeat comes at once from a collision with a "BulletH" object, or
 * from laserHeli once health falls to zero or below. Both paths drop it with gravity, stop its
 * shooters and rotation, add scoreValue to ScoreManager.score and deactivate it eight seconds
 * later.
 */
using UnityEngine;

public class HeliScript : MonoBehaviour {

    public int scoreValue = 10; 
    public GameObject mat;
    public GameObject Megatron2;
    public float speed;
    public ParticleSystem par;
    Rigidbody rigi;
    public bool defeat;
    float distance;
    public GameObject Surrender;
    /// <summary>
    /// Needs at least four entries, since indices 0 to 3 are disabled on defeat.
    /// </summary>
    public HeliShoot[] helishoot;
    public HeliRotation helirotate;
    private float startingHealth = 200;     
    public float enemyHealth;               
    private bool saw;
    // Use this for initialization
    void Start ()
    {
        enemyHealth = startingHealth;
        par = GetComponent<ParticleSystem>();
        rigi = GetComponent<Rigidbody>();

    }
	
	// Update is called once per frame
	void Update () {

        // Looked up by tag every frame, so the distance below needs a tagged object to exist.
        Megatron2 = GameObject.FindGameObjectWithTag("Player");

        distance = Vector3.Distance(transform.position, Megatron2.transform.position);

        if (defeat == true)
        {
            // Once defeated it spins at 90 degrees per second about the vertical axis while it
            // falls.
            transform.Rotate(new Vector3(0, 90, 0) * Time.deltaTime);
        }
        // Approach stops inside 80 units, e.g. at distance 100 with speed 20 it moves 20 ×
        // deltaTime units this frame.
        if (defeat == false && distance > 80)
        {
            transform.LookAt(Megatron2.transform);
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, Megatron2.transform.position, step);
        }
	    
	}

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "BulletH")
        {
            rigi.useGravity = true;
            par.Play();
            defeat = true;
            helishoot[0].enabled = false;
            helishoot[1].enabled = false;
            helishoot[2].enabled = false;
            helishoot[3].enabled = false;
            helirotate.enabled = false;
            mat.GetComponent<Renderer>().material.color = Color.black;
            Surrender.SetActive(false);
            GetComponent<bl_MiniMapItem>().DestroyItem(saw);
            GetComponent<BoxCollider>().enabled = false;

            ScoreManager.score += scoreValue;
            // Delays deactivation so the fall and particles can play for 8 seconds.
            Invoke("falsing", 8);
        }
    }

	public void laserHeli (float amount, Vector3 hitpoint)
    {
        // Health starts at 200, so four hits of 50 reach 0 and trigger defeat.
        enemyHealth -= amount;

        if (enemyHealth <= 0)
        {
			GetComponent<BoxCollider> ().enabled = false;
			rigi.useGravity = true;

			par.Play ();
			defeat = true;
			helishoot [0].enabled = false;
			helishoot [1].enabled = false;
			helishoot [2].enabled = false;
			helishoot [3].enabled = false;
			helirotate.enabled = false;
			mat.GetComponent<Renderer> ().material.color = Color.black;
			Surrender.SetActive (false);
			GetComponent<bl_MiniMapItem> ().DestroyItem (saw);



			ScoreManager.score += scoreValue;
			Invoke ("falsing", 8);
		}
	}
    /// <summary>
    /// Reached only through Invoke by name.
    /// </summary>
    void falsing()
    {
        gameObject.SetActive(false);
    }
}
