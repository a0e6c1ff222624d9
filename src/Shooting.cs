/*
 * Fires the weapon selected by three bool flags on each Fire1 press: one pistol shot, a five-shot
 * shotgun spread, or a sniper shot, falling back to a logging knife stub when no flag is set.
 * Trigger contacts with tagged pickups switch the flags or permanently raise projectile impulse.
 */
using UnityEngine;

public class Shooting : MonoBehaviour
{   
    public GameObject CirclePrefab;
    /// <summary>
    /// Impulse for sniper shots; pistol and shotgun shots share bulletForce.
    /// </summary>
    public float sniperForce = 40f;
    public float bulletForce = 20f;
    public float gunpowderForce = 10f;
    
    public bool Pistol;
    public bool Shotgun;
    public bool Sniper;


    public Transform PistolFirePoint;
    public Transform SniperFirePiont;

    public Transform Shotgun1FirePoint;
    public Transform Shotgun2FirePoint;
    public Transform Shotgun3FirePoint;
    public Transform Shotgun4FirePoint;
    public Transform Shotgun5FirePoint;

    public GameObject Player;


    /// <summary>
    /// The shotgun is in hand until a pickup switches weapons.
    /// </summary>
    void Start()
    {
        Pistol = false;
        Shotgun = true;
        Sniper = false;

        Player = GameObject.FindGameObjectWithTag("Player");
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.tag == "Gunpowder")
        {
            // Gunpowder pickups stack: with the defaults, two raise bulletForce from 20 to 40 and
            // sniperForce from 40 to 60.
            bulletForce += gunpowderForce;
            sniperForce += gunpowderForce;
        }

        // Each weapon pickup leaves exactly one flag true, so one Fire1 press fires one weapon.
        if (other.tag == "Pistol")
        {
            Pistol = true;
            Shotgun = false;
            Sniper = false;
        }
        if (other.tag == "Shotgun")
        {
            Shotgun = true;
            Pistol = false;
            Sniper = false;
        }
        if (other.tag == "Sniper")
        {
            Shotgun = false;
            Pistol = false;
            Sniper = true;
        }
    }
    void Update()
    {
       // The checks are independent, so if more than one flag were set in the Inspector, a single
       // press would fire each of those weapons.
       if(Input.GetButtonDown("Fire1") && Pistol)
       {
            ShootPistol();
       }
       
       if(Input.GetButtonDown("Fire1") && Shotgun)
       {
            ShootShotgun();
       }

       if(Input.GetButtonDown("Fire1") && Sniper)
       {
            ShootSniper();
       }

       // Reached only when all three flags are false, which neither Start nor any pickup branch
       // produces.
       if(Input.GetButtonDown("Fire1") && (Shotgun == false && Pistol == false&& Sniper == false))
       {
            
            Knife();
       }

    }

    void Knife()
    {
        Debug.Log("Insert knife here");
    }

    void ShootPistol()
    {

            
            // If CirclePrefab is named Circle, each shot is named Circle(Clone), the name the
            // enemy trigger handlers compare against.
            GameObject circleInstantiate = Instantiate(CirclePrefab, PistolFirePoint.position, PistolFirePoint.rotation);
           
            circleInstantiate.GetComponent<Rigidbody2D>().AddForce(PistolFirePoint.up * bulletForce, ForceMode2D.Impulse);

    }
    void ShootShotgun()
    {
            // The spread comes entirely from the five fire points' rotations, since each shot is
            // pushed along its own point's up with the same bulletForce.
            GameObject circle1Instantiate = Instantiate(CirclePrefab, Shotgun1FirePoint.position, Shotgun1FirePoint.rotation);
            GameObject circle2Instantiate = Instantiate(CirclePrefab, Shotgun2FirePoint.position, Shotgun2FirePoint.rotation);
            GameObject circle3Instantiate = Instantiate(CirclePrefab, Shotgun3FirePoint.position, Shotgun3FirePoint.rotation);
            GameObject circle4Instantiate = Instantiate(CirclePrefab, Shotgun4FirePoint.position, Shotgun4FirePoint.rotation);
            GameObject circle5Instantiate = Instantiate(CirclePrefab, Shotgun5FirePoint.position, Shotgun5FirePoint.rotation);

            circle1Instantiate.GetComponent<Rigidbody2D>().AddForce(Shotgun1FirePoint.up * bulletForce, ForceMode2D.Impulse);
            circle2Instantiate.GetComponent<Rigidbody2D>().AddForce(Shotgun2FirePoint.up * bulletForce, ForceMode2D.Impulse);
            circle3Instantiate.GetComponent<Rigidbody2D>().AddForce(Shotgun3FirePoint.up * bulletForce, ForceMode2D.Impulse);
            circle4Instantiate.GetComponent<Rigidbody2D>().AddForce(Shotgun4FirePoint.up * bulletForce, ForceMode2D.Impulse);
            circle5Instantiate.GetComponent<Rigidbody2D>().AddForce(Shotgun5FirePoint.up * bulletForce, ForceMode2D.Impulse);
        
    }
    
    void ShootSniper()
    {
        GameObject circleInstantiate = Instantiate(CirclePrefab, SniperFirePiont.position, SniperFirePiont.rotation);
        
        circleInstantiate.GetComponent<Rigidbody2D>().AddForce( SniperFirePiont.up * sniperForce, ForceMode2D.Impulse);         
    }
   
}
