/*
 * Launches a projectile straight at the Player-tagged object's position at spawn time with a
 * constant speed, then destroys it on touching a room wall, a room trigger or the player.
 */
using UnityEngine;

public class fireBall : MonoBehaviour
{
    public GameObject target;
    public float speed; 
    public Rigidbody2D bulletRB;
    // Start is called before the first frame update
    void Start()
    {
        bulletRB = GetComponent<Rigidbody2D>();
        target = GameObject.FindGameObjectWithTag("Player");

        Vector2 moveDir = (target.transform.position - transform.position).normalized * speed;

        // Velocity is set once, so the shot keeps that heading and does not follow a player who
        // moves.
        bulletRB.velocity = new Vector2(moveDir.x, moveDir.y);

    }
    public void OnTriggerEnter2D(Collider2D other)
        {
       
        
        
        if (other.tag == "RoomWall")
        {
            Destroy(gameObject);
        }
        if (other.tag == "Player")
        {
            Destroy(gameObject);
        }
        if (other.tag == "RoomTrigger")
        {
            Destroy(gameObject);
        }

    }

}
