/*
 * Tracks the car's health, lowering it and a UI health bar when triggers tagged "EFoot" or
 * "Bullet" enter. On the hit that first drops health to zero or below, it plays a death animation,
 * hides the controls, and three seconds later freezes time and shows the lose screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarDamage : MonoBehaviour
{
    public AudioSource audi;
    /// <summary>
    /// Health starts at 1 to match the health bar's 0 to 1 fill range, so a 0.01 hit removes one
    /// hundredth of both.
    /// </summary>
    private float startingHealth = 1f;
    public GameObject Youlose;
    public GameObject Controls;
    private float attackDamage = 0.1f;
    public Image HealthBar;
    private Vector3 hitpoint;
    public float forward=100000f;
    public float up=200000f;
    public float TechnicalThrowTime = 2f;
    private float currentHealth;

    private Rigidbody rigi;
    public Transform target;
    private EnemyScript enemy;
    public Megatron2AnimationStates robo;
    public EnemyAnimationScript enem;
    private Animator roboAnim;
    bool damaged;
    private ParticleSystem par;
    public Animator anim1;
    void Awake()
    {
        currentHealth = startingHealth;
    }

    // Use this for initialization
    void Start()
    {
        anim1 = gameObject.GetComponentInChildren<Animator>();
        rigi = GetComponent<Rigidbody>();
        par = GetComponent<ParticleSystem>();
        audi = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "EFoot")
        {
            TakeDamage(0.01f, hitpoint);
        }
        if (col.gameObject.tag == "Bullet")
        {
            TakeDamage(0.01f, hitpoint);
        }
    }

    public void TakeDamage(float amount, Vector3 hitpoint)
    {
        damaged = true;

        currentHealth -= amount;

        HealthBar.fillAmount -= amount;

        // The second test limits this branch to the hit that crosses zero: with 0.005 health, a
        // 0.01 hit leaves -0.005, and -0.005 + 0.01 > 0, but later hits fail it.
        if (currentHealth <= 0 && currentHealth + amount > 0)
        {

            anim1.Play("Die1");

            Controls.SetActive(false);
            // Invoke finds StopTime by name, so renaming that method would break this call.
            Invoke("StopTime", 3f);
        }

    }
    void StopTime()
    {
        Time.timeScale = 0f;
        Youlose.SetActive(true);
    }



}
