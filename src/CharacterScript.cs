using UnityEngine;
using UnityEngine.UI;

public class CharacterScript : MonoBehaviour
{
    private float startingHealth = 1f;
    private float currentHealth;
    public Image HealthBar;
    public GameObject Controls;
    public GameObject Youlose;
    private Animator anim;

    void Awake()
    {
        currentHealth = startingHealth;
    }

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void TakeDamage(float amount, Vector3 hitpoint)
    {
        currentHealth -= amount;
        HealthBar.fillAmount -= amount;
        if (currentHealth <= 0 && currentHealth + amount > 0)
        {
            anim.Play("Die1");
            Controls.SetActive(false);
            Invoke("StopTime", 3f);
        }
    }

    void StopTime()
    {
        Time.timeScale = 0f;
        Youlose.SetActive(true);
    }
}
