/*
 * Reads raw movement axes and the cursor's world position in Update, then in FixedUpdate moves the
 * body, turns it toward the cursor's side, and places the gun body at an offset beside it.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    public float moveSpeed = 5f;

    public Rigidbody2D rb;
    public Rigidbody2D gun;

    Vector2 movment;
    Vector2 MousePOS;
    Vector2 offset;
   
    public Camera cam;

    // Update is called once per frame
    void Update()
    {
        
        movment.x = Input.GetAxisRaw("Horizontal");
        movment.y = Input.GetAxisRaw("Vertical");

        MousePOS = cam.ScreenToWorldPoint(Input.mousePosition);

    }

    private void FixedUpdate()
    {
        rb.MovePosition(rb.position + movment * moveSpeed * Time.fixedDeltaTime);

        
        // A cursor left of the body mirrors it with the 180° X and Z rotation and puts the gun on
        // the left.
        if((MousePOS - rb.position).x < 0)
        {
            offset.x = -0.3f;
            offset.y = -0.3f;
            transform.rotation = Quaternion.Euler(180, 0, 180);
            
        }
        else 
        {
            offset.x =  0.3f;
            offset.y = -0.3f;
            transform.rotation = Quaternion.Euler(0, 0, 0);
            
        }

        gun.MovePosition(rb.position + offset);
    }
}
