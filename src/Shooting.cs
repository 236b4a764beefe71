/*
 * Fires one instant shot along this object's forward axis, with light, sound, particles and a line
 * drawn to where the shot ends. Shoot casts the same ray twice: first against the HeliZone layer,
 * then against the Testing layer, and it damages whatever matching component it finds.
 * ShootSettings fires the shot and turns off the light and line after effectsDisplayTime. Awake
 * caches this object's own components, so it must run before any shot.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shooting : MonoBehaviour
{
    public GameObject Particle;
    public int damagePerShot = 1;                 
    public Button button;
    public float timeBetweenBullets = 0.15f;
    public float range = 100f;

    float timer;                                   
    Ray shootRay;                                  
    RaycastHit shootHit;                           
    int heliZoneMask;                             
    int shootableMask;
    public LineRenderer gunLine;                         
    Light gunLight;                                
    float effectsDisplayTime = 0.2f;                  
    ParticleSystem gunParticles;                   
    AudioSource gunAudio;                           
    EnemyDamageEffect enemy;                          



    void Awake()
    {
        heliZoneMask = LayerMask.GetMask("HeliZone");
        shootableMask = LayerMask.GetMask("Testing");
        // This replaces any LineRenderer assigned to the public field in the Inspector with the
        // one on this GameObject.
        gunLine = GetComponent<LineRenderer>();
        gunLight = GetComponent<Light>();
        gunParticles = GetComponent<ParticleSystem>();
        gunAudio = GetComponent<AudioSource>();
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    public void Update()
    {

    }

    public void ShootSettings()
    {
        Shoot();
        // DisableEffects is looked up by name, so renaming that method silently stops the light
        // and line from turning off. Calling Shoot on its own leaves them on.
        Invoke("DisableEffects", effectsDisplayTime);
    }

    public void Shoot()
    {
        Particle.SetActive(true);
        timer = 0f;
        gunAudio.Play();
        gunLight.enabled = true;
        // Stopping before playing restarts the particles from the beginning even if a previous
        // burst is still running.
        gunParticles.Stop();
        gunParticles.Play();

        gunLine.enabled = true;
        gunLine.SetPosition(0, transform.position);

        shootRay.origin = transform.position;
        shootRay.direction = transform.forward;

        // The result is kept because the second raycast reuses shootHit. The else-if at the end
        // needs this flag so a missed second ray doesn't move the line end away from a helicopter
        // hit point.
        bool heliHit = Physics.Raycast(shootRay, out shootHit, range, heliZoneMask);
        if (heliHit)
        {
            HeliScript helicopterHealth = shootHit.collider.GetComponent<HeliScript>();
            if (helicopterHealth != null)
            {
                Debug.Log("HelliHealth");
                helicopterHealth.laserHeli(damagePerShot, shootHit.point);
                Debug.Log(helicopterHealth);
            }

            gunLine.SetPosition(1, shootHit.point);
        }


        else
        {
            gunLine.SetPosition(1, shootRay.origin + shootRay.direction * range);
        }


        // A hit here does not move the line end, so it stays at the helicopter hit point or at
        // full range.
        if (Physics.Raycast(shootRay, out shootHit, range, shootableMask))
        {
            EnemyScript enemyhealth = shootHit.collider.GetComponent<EnemyScript>();
            EnemyDamageEffect soldier = shootHit.collider.GetComponent<EnemyDamageEffect>();
            TankDamageEffect tank = shootHit.collider.GetComponent<TankDamageEffect>();
            if (enemyhealth != null)
            {
                enemyhealth.DieEnemy(damagePerShot, shootHit.point);
            }
            if(soldier != null)
            {
                soldier.Burn(damagePerShot, shootHit.point);
            }
            if (tank != null)
            {
                tank.Burn(damagePerShot, shootHit.point);
            }

        }

        else if (!heliHit)
        {
            gunLine.SetPosition(1, shootRay.origin + shootRay.direction * range);

        }

        // Each shot queues its own call, so with shots 0.15 s apart, the first pending call hides
        // Particle 1.8 s after the first shot, even while later shots are still firing.
        Invoke("test", 1.8f);
    }
    void test()
    {
        Particle.SetActive(false);
    }

    public void DisableEffects()
    {
        gunLight.enabled = false;

        gunLine.enabled = false;
    }
}
