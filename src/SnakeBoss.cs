/*
 * Chases the Player-tagged object head-on, turning its Rigidbody2D to face it each frame, and
 * loses 20 health per player shot named Circle(Clone), or 40 when the assigned Bullet has Tnt set.
 * It is destroyed once health drops strictly below minSnakeHealth.
 */
using UnityEngine;

public class SnakeBoss : MonoBehaviour
{
    public float moveSpeed = 5f;
    public Transform player;
    private Rigidbody2D rb;
    private Vector2 movement;

    public Bullet myBullet;
    public float maxSnakeHealth = 1000f;
    public float currentSnakeHealth;
    public float minSnakeHealth;



    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        rb = GetComponent<Rigidbody2D>();
        currentSnakeHealth = maxSnakeHealth;
       

    }
    // Update is called once per frame
    void Update()
    {
        
        if (currentSnakeHealth < minSnakeHealth)
        {
            Destroy(gameObject);
        }

        Vector3 difference = player.position - transform.position;
        float rotZ = Mathf.Atan2(difference.y, difference.x)* Mathf.Rad2Deg;
        rb.rotation = rotZ;

        difference.Normalize();

        movement = difference;
        
    }
    void FixedUpdate()
    {
        moveCharacter(movement);
    }

    void moveCharacter(Vector2 direction)
    {
        // Called from FixedUpdate, where Time.deltaTime returns the fixed step, so the body moves
        // moveSpeed units per second.
        rb.MovePosition((Vector2)transform.position + (direction * moveSpeed * Time.deltaTime));
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Circle(Clone)")
        {
            takeDamage(20);
            // Reads the Tnt flag of the Bullet in myBullet rather than anything on the colliding
            // object.
            if(myBullet.Tnt!= false)
            {
                takeDamage(20);
            }
        }

    }

    void takeDamage(int damage)
    {
        currentSnakeHealth -= damage;
    }
   

   }
