/*
 * Tracks the player's health, mirrors each change into a HealthBar, and once health reaches
 * minHealth spawns a death effect and loads the scene at build index 2. Pressing Space starts a
 * roll of maxRollTime seconds during which damaging triggers are ignored, while health potions
 * still heal.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    public int maxHealth = 100;
    public float maxRollTime = 10f;
    public int minHealth;
    public int currentHealth;
    private bool Rolling;
    public float currentRollTime;
    public HealthBar healthBar;
    public GameObject dieEffect;
    // Start is called before the first frame update
    void Start()
    {
        currentHealth = maxHealth;
        healthBar.SetMaxHealth(maxHealth);
        

    }

    // Update is called once per frame
    void Update()
    {
        // The timer runs every frame but only ends a roll; each Space press restarts the full
        // maxRollTime.
        currentRollTime -= 1 * Time.deltaTime;
        if (Rolling == true & currentRollTime < 0)
        {
            Rolling = false;
            currentRollTime = maxRollTime;
        }
        
        if (currentHealth <= minHealth)
        {
            Instantiate(dieEffect, transform.position, Quaternion.identity);
            SceneManager.LoadScene(2);
        }

        

        if (Input.GetKeyDown(KeyCode.Space))
        {
            Rolling = true;
            currentRollTime = maxRollTime;
        }
    }

    void TakeDamage(int damage)
    {

        currentHealth -= damage;
        healthBar.SetHealth(currentHealth);

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (Rolling == false)
        {
            if (other.name == "EnemyPorjectile(Clone)")
            {
                TakeDamage(10);
            }
            if (other.name == "Boss3Bullet(Clone)")
            {
                TakeDamage(15);
            }

            if (other.tag == "Kamakazi")
            {
                // Skips TakeDamage and sets health straight to minHealth, so the death branch in
                // Update fires on the next frame.
                currentHealth = minHealth;

            }
            if (other.tag == "FireBall")
            {
                TakeDamage(10);
            }
            if (other.tag == "NoAtachmentsFire")
            {
                TakeDamage(10);
            }
        }
        
        if (other.tag == "HealthPotion")
        {
            // A negative damage value heals, up to maxHealth.
            TakeDamage(-Mathf.Min(20, maxHealth - currentHealth));
        }
       
    }
}
