using UnityEngine;

public class EnemyDamageEffect : MonoBehaviour
{
    public ParticleSystem fire;
    private float startingHealth = 100;
    public float currentHealth;

    void Awake()
    {
        currentHealth = startingHealth;
    }

    public void Burn(float amount, Vector3 hitpoint)
    {
        currentHealth -= amount;
        fire.transform.position = hitpoint;
        fire.Play();
        if (currentHealth <= 0)
        {
            GetComponent<Renderer>().material.color = Color.black;
            GetComponent<Collider>().enabled = false;
        }
    }
}
