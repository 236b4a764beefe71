using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    public int scoreValue = 10;
    private float startingHealth = 100;
    public float enemyHealth;

    void Awake()
    {
        enemyHealth = startingHealth;
    }

    public void DieEnemy(float amount, Vector3 hitpoint)
    {
        enemyHealth -= amount;
        if (enemyHealth <= 0)
        {
            GetComponent<Collider>().enabled = false;
            ScoreManager.score += scoreValue;
            gameObject.SetActive(false);
        }
    }
}
