/*
 * Chases the Player-tagged object head-on, turning its Rigidbody2D to face it each frame, and
 * every three seconds fires five impulse-launched bullets from fixed spawn points. Each player
 * shot named Circle(Clone) costs 20 health, or 40 when the assigned Bullet has Tnt set, and the
 * enemy is destroyed once health drops below minShotgunHealth.
 */
using UnityEngine;

public class ShotgunEnemy : MonoBehaviour
{
 
    public float moveSpeed = 5f;
    public Transform player;
    private Rigidbody2D rb;
    private Vector2 movement;

    public Bullet myBullet;
    public float maxShotgunHealth = 1000f;
    public float currentShotgunHealth;
    public float minShotgunHealth;

    public float currentTimeBTWshots;
    public float bulletForce = 5f;
    /// <summary>
    /// Fixed 3 s volley interval; Start fills the timer to this value, so the first volley comes 3
    /// s after spawning.
    /// </summary>
    private float maxTimeBTWshots = 3f;
    private float minTimeBTWshots;



    public Transform ShotgunSpawner1;
    public Transform ShotgunSpawner2;
    public Transform ShotgunSpawner3;
    public Transform ShotgunSpawner4;
    public Transform ShotgunSpawner5;

    public GameObject enemyBullet;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        rb = GetComponent<Rigidbody2D>();
        currentShotgunHealth = maxShotgunHealth;
        currentTimeBTWshots = maxTimeBTWshots;

    }
    // Update is called once per frame
    void Update()
    {
        if (currentTimeBTWshots <= minTimeBTWshots)
        {
            Shoot();
            currentTimeBTWshots = maxTimeBTWshots;
        }
        else
        {
            currentTimeBTWshots -= Time.deltaTime;
        }

        // The comparison is strict: from 1000 with minShotgunHealth 0, 20-point hits reach exactly
        // 0 after 50 hits and destroy only on the 51st, while 40-point hits destroy on the 26th.
        if (currentShotgunHealth < minShotgunHealth)
        {
            Destroy(gameObject);
        }

        Vector3 difference = player.position - transform.position;
        // Atan2 gives the angle in degrees from the x-axis, e.g. a player straight above gives 90,
        // so the body's local x-axis points at the player.
        float rotZ = Mathf.Atan2(difference.y, difference.x)* Mathf.Rad2Deg;
        rb.rotation = rotZ;

        // A zero difference stays zero after Normalize, so the enemy does not move when its
        // position equals the player's.
        difference.Normalize();

        movement = difference;

        
    }
    void FixedUpdate()
    {
        moveCharacter(movement);
    }

    void moveCharacter(Vector2 direction)
    {
        rb.MovePosition((Vector2)transform.position + (direction * moveSpeed * Time.deltaTime));
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Circle(Clone)")
        {
            takeDamage(20);
            // Checks the Tnt flag of the Bullet assigned to myBullet, not a component of the
            // object that hit.
            if(myBullet.Tnt!= false)
            {
                takeDamage(20);
            }
        }

    }

    void takeDamage(int damage)
    {
        currentShotgunHealth -= damage;
    }
    public void Shoot()
    {
        GameObject FireBall1 = Instantiate(enemyBullet, ShotgunSpawner1.position, ShotgunSpawner1.rotation);
        GameObject FireBall2 = Instantiate(enemyBullet, ShotgunSpawner2.position, ShotgunSpawner2.rotation);
        GameObject FireBall3 = Instantiate(enemyBullet, ShotgunSpawner3.position, ShotgunSpawner3.rotation);
        GameObject FireBall4 = Instantiate(enemyBullet, ShotgunSpawner4.position, ShotgunSpawner4.rotation);
        GameObject FireBall5 = Instantiate(enemyBullet, ShotgunSpawner5.position, ShotgunSpawner5.rotation);

        FireBall1.GetComponent<Rigidbody2D>().AddForce(ShotgunSpawner1.up * bulletForce, ForceMode2D.Impulse);
        FireBall2.GetComponent<Rigidbody2D>().AddForce(ShotgunSpawner2.up * bulletForce, ForceMode2D.Impulse);
        FireBall3.GetComponent<Rigidbody2D>().AddForce(ShotgunSpawner3.up * bulletForce, ForceMode2D.Impulse);
        FireBall4.GetComponent<Rigidbody2D>().AddForce(ShotgunSpawner4.up * bulletForce, ForceMode2D.Impulse);
        FireBall5.GetComponent<Rigidbody2D>().AddForce(ShotgunSpawner5.up * bulletForce, ForceMode2D.Impulse);
    }

   }
