/*
 * Enemy turret behaviour. Each frame it finds the object tagged ShootPoint. When that target is
 * within 81 units and active, the fire interval has passed and the game is not paused, it turns to
 * face the target and fires a hitscan shot. A shot resets the timer, plays sound, light and
 * particles, and raycasts only against the Hero layer. It then damages the hit collider through
 * whichever of the three damage components that collider has. An Invoke hides the line and the
 * light after effectsDisplayTime.
 */
using UnityEngine;

public class HeliShoot : MonoBehaviour {

	public GameObject Megatron;
	float timer;
	Ray shootRay = new Ray();
	RaycastHit shootHit;
	int shootableMask;
	public LineRenderer gunLine;
	Light gunLight;
	ParticleSystem gunParticles;
	AudioSource gunAudio;
	public float damagePerShot = 1f;
	public float timeBetweenBullets = 0.15f;
	public float range = 100f;
	float distance;
	float effectsDisplayTime = 0.2f;
	public UnityEngine.AI.NavMeshAgent nav;
	void Awake ()
	{
		shootableMask = LayerMask.GetMask ("Hero");
		gunLine = GetComponent <LineRenderer> ();
		gunLight = GetComponent<Light> ();
		gunParticles = GetComponent<ParticleSystem> ();
		gunAudio = GetComponent<AudioSource> ();
		


	}

	void Start () {



	
	}
	
	// Update is called once per frame
	public void Update () {

		timer += Time.deltaTime;

		Megatron = GameObject.FindGameObjectWithTag("ShootPoint");

		distance = Vector3.Distance (transform.position, Megatron.transform.position);

		EnemyAttackCar ();
	}

	void EnemyAttackCar() {



		

		// The timer gate limits the fire rate; with the default 0.15 s that is about 6.7 shots per
		// second.
		if (distance < 81 && Megatron.activeInHierarchy == true && timer >= timeBetweenBullets && Time.timeScale != 0) {
			transform.LookAt (Megatron.transform);

			ShootSettings ();


		} 

	}

	

	public void ShootSettings ()
	{
	
		Shoot();


	
		Invoke ("DisableEffects", effectsDisplayTime);



	}

	public void Shoot ()
	{
		
		timer = 0f;


		gunAudio.Play ();


		gunLight.enabled = true;

		// Stopping first makes the particle burst restart on every shot.
		gunParticles.Stop ();
		gunParticles.Play ();

		gunLine.enabled = true;
		gunLine.SetPosition (0, transform.position);


		shootRay.origin = transform.position;
		shootRay.direction = transform.forward;

		if(Physics.Raycast (shootRay, out shootHit, range, shootableMask))
		{
			CharacterScript ch = shootHit.collider.GetComponent<CharacterScript> ();
			CarDamage carDamage = shootHit.collider.GetComponent<CarDamage> ();
			TronCharacterScript ch2 = shootHit.collider.GetComponent<TronCharacterScript> ();
			if (ch != null) {

				ch.TakeDamage (damagePerShot, shootHit.normal);
            }
			if(carDamage != null)
			{

			
				carDamage.TakeDamage (damagePerShot, shootHit.point);
            }
			if (ch2 != null) {

				ch2.TakeDamage (damagePerShot, shootHit.point);

			}


			gunLine.SetPosition (1, shootHit.point);
		}
		else
		{
			// On a miss, the line is drawn to full range along the aim direction.
			gunLine.SetPosition (1, shootRay.origin + shootRay.direction * range);
		}
	}


	public void DisableEffects ()
	{
		gunLight.enabled = false;
		gunLine.enabled =false;
	}
}
