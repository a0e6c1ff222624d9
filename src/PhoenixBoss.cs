/*
 * Runs a boss that alternates between a grounded phase and an airborne jump, both driven by
 * countdown timers decremented in Update. While grounded it keeps a distance band around the
 * Player-tagged object, fires single projectiles at intervals and takes damage from player shots;
 * while jumping it does none of these. Take-off arms a jump timer and a three-second blast timer,
 * and an eight-way ring of impulse-launched projectiles goes out if the blast expires before the
 * jump ends. Health at or below minPhoenixHealth destroys the object.
 */
using UnityEngine;

public class PhoenixBoss : MonoBehaviour
{
    public float maxOnGroudTime = 10f;
    public float currentOnGroudTime;
    public float maxPhoenixhealth = 1000f;
    public float currentPhoenixHealth;
    public float minPhoenixHealth;
    public float minPhoenixJumpTime;
    public float maxPhoenixJumpTime;
    /// <summary>
    /// Counts down only while airborne; the ground timer runs only once this is at or below
    /// minPhoenixJumpTime.
    /// </summary>
    public float currentPhoenixJumpTime;
    
    public bool jumping;
    


    public float speed;
    public float stoppingDistance;
    public float retreatDistance;
    public float fireBallForce = 20f;

    public Transform FireBalls1;
    public Transform FireBalls2;
    public Transform FireBalls3;
    public Transform FireBalls4;
    public Transform FireBalls5;
    public Transform FireBalls6;
    public Transform FireBalls7;
    public Transform FireBalls8;

    public GameObject enemyProjectile;
    public GameObject enemryFireBall;
    public Transform player;

    public float currentTimeBTWShoots;
    public float maxTimeBTWShoots;
    public float minTimeBTWShoots;
    private float maxBlastTime = 3f;
    public float currentBlastTime;
    private float minBlastTime;
    public bool countingBlastTime;


    // Start is called before the first frame update
    void Start()
    {
        jumping = false;
        currentPhoenixHealth = maxPhoenixhealth;
        currentOnGroudTime = maxOnGroudTime;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        countingBlastTime = false;

    }

    // Update is called once per frame
    void Update()
    {
        #region blasttime 
        // The flag is cleared on the frame after the countdown reaches zero, so the ring check
        // below, which runs in the frame where the decrement crosses zero, still sees it set.
        if (currentBlastTime <= minBlastTime)
        {
            countingBlastTime = false;
        }
        else
        {
            currentBlastTime -= Time.deltaTime;
        }
        #endregion
        #region TakingHits
        if (currentPhoenixHealth <= minPhoenixHealth)
        {
            Destroy(gameObject);
        }
        #endregion

        
        #region flying
        if(currentOnGroudTime <= maxOnGroudTime && currentPhoenixJumpTime <= minPhoenixJumpTime)
        {
            currentOnGroudTime -= Time.deltaTime;

        }
        if (currentOnGroudTime <= 0.001)
        {
            // Passes only on the first frame after the ground timer expires, because the jump-time
            // check below sets jumping in that same frame.
            if (!jumping)
            {
                countingBlastTime = true;
                currentBlastTime = maxBlastTime;
                currentPhoenixJumpTime = maxPhoenixJumpTime;
            }
            // If the jump timer reaches minPhoenixJumpTime first, the ground timer resets and this
            // block is skipped, so no ring fires; e.g. maxPhoenixJumpTime 5 with
            // minPhoenixJumpTime 0 fires it about 3 s into the jump.
            if (currentBlastTime <= minBlastTime && countingBlastTime == true)
            {
                GameObject FireBallInstant1 = Instantiate(enemyProjectile, FireBalls1.position, FireBalls1.rotation);
                GameObject FireBallInstant2 = Instantiate(enemyProjectile, FireBalls2.position, FireBalls2.rotation);
                GameObject FireBallInstant3 = Instantiate(enemyProjectile, FireBalls3.position, FireBalls3.rotation);
                GameObject FireBallInstant4 = Instantiate(enemyProjectile, FireBalls4.position, FireBalls4.rotation);
                GameObject FireBallInstant5 = Instantiate(enemyProjectile, FireBalls5.position, FireBalls5.rotation);
                GameObject FireBallInstant6 = Instantiate(enemyProjectile, FireBalls6.position, FireBalls6.rotation);
                GameObject FireBallInstant7 = Instantiate(enemyProjectile, FireBalls7.position, FireBalls7.rotation);
                GameObject FireBallInstant8 = Instantiate(enemyProjectile, FireBalls8.position, FireBalls8.rotation);
                FireBallInstant1.GetComponent<Rigidbody2D>().AddForce(FireBalls1.up * fireBallForce, ForceMode2D.Impulse);
                FireBallInstant2.GetComponent<Rigidbody2D>().AddForce(FireBalls2.up * fireBallForce, ForceMode2D.Impulse);
                FireBallInstant3.GetComponent<Rigidbody2D>().AddForce(FireBalls3.up * fireBallForce, ForceMode2D.Impulse);
                FireBallInstant4.GetComponent<Rigidbody2D>().AddForce(FireBalls4.up * fireBallForce, ForceMode2D.Impulse);
                FireBallInstant5.GetComponent<Rigidbody2D>().AddForce(FireBalls5.up * fireBallForce, ForceMode2D.Impulse);
                FireBallInstant6.GetComponent<Rigidbody2D>().AddForce(FireBalls6.up * fireBallForce, ForceMode2D.Impulse);
                FireBallInstant7.GetComponent<Rigidbody2D>().AddForce(FireBalls7.up * fireBallForce, ForceMode2D.Impulse);
                FireBallInstant8.GetComponent<Rigidbody2D>().AddForce(FireBalls8.up * fireBallForce, ForceMode2D.Impulse);
                countingBlastTime = false;

            }
            
            if (currentPhoenixJumpTime >= maxPhoenixJumpTime)
            {

                jumping = true;
            }
            if (currentPhoenixJumpTime <= maxPhoenixJumpTime && currentOnGroudTime <= 0.1)
            {

                currentPhoenixJumpTime -= Time.deltaTime;


            }
            if (currentPhoenixJumpTime <= minPhoenixJumpTime)
            {
                jumping = false;
                currentOnGroudTime = maxOnGroudTime;
            }

        }
        
        #endregion
        #region move
        if (jumping == false)
        {

            // Beyond stoppingDistance the boss closes in at speed units per second, between
            // retreatDistance and stoppingDistance it stays put, and inside retreatDistance the
            // negative step makes MoveTowards carry it away.
            if (Vector2.Distance(transform.position, player.position) > stoppingDistance)
            {
                transform.position = Vector2.MoveTowards(this.transform.position, player.position, speed * Time.deltaTime);
            }
            else if (Vector2.Distance(transform.position, player.position) < stoppingDistance && Vector2.Distance(transform.position, player.position) > retreatDistance)
            {
                transform.position = this.transform.position;
            }
            else if (Vector2.Distance(transform.position, player.position) < retreatDistance)
            {

                transform.position = Vector2.MoveTowards(this.transform.position, player.position, -speed * Time.deltaTime);

            }
        }



        #endregion
        #region shoot
        // The timer must drop below minus minTimeBTWShoots: with maxTimeBTWShoots 2 and
        // minTimeBTWShoots 0.5 shots come about 2.5 s apart, and since the timer keeps falling
        // during a jump the boss can fire on landing.
        if (currentTimeBTWShoots < -minTimeBTWShoots && jumping == false)
        {
            Shoot();
        }
        else
        {
            currentTimeBTWShoots -= Time.deltaTime;
        }
        #endregion
    }
    #region spending hits from the player
    public void OnTriggerEnter2D(Collider2D other)
    {
        // Circle(Clone) is the name Unity gives an instance of a prefab called Circle; with the
        // defaults and minPhoenixHealth 0, 50 hits destroy the boss.
        if (other.name == "Circle(Clone)" && jumping == false)
        {
            TakeDamage(20);
        }
        

    }
    private void TakeDamage(int damage)
    {
        currentPhoenixHealth -= damage;
    }
    #endregion
    public void Shoot()
    {
        // No force is applied here, so any motion of this projectile comes from the enemryFireBall
        // prefab itself.
        Instantiate(enemryFireBall, transform.position, Quaternion.identity);
        currentTimeBTWShoots = maxTimeBTWShoots;
        
    }
}   
