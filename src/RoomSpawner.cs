/*
 * Marks an opening in a room and, 0.1 s after it appears, instantiates a random prefab from the
 * RoomTamplates pool for openingDirection, unless an overlap already claimed the spot. Two
 * unspawned spawners that overlap are replaced by one closed room, and every spawner destroys
 * itself after waitTime seconds.
 */
using UnityEngine;

public class RoomSpawner : MonoBehaviour
{
    public int openingDirection;
    private RoomTamplates templates;
    private int rand;
    private bool spawned = false;
    public float waitTime = 4f;
    void Start()
    {
        //1 = Bottom
        //2 = Top
        //3 = Left
        //4 = Right

        Destroy(gameObject, waitTime);
        templates = GameObject.FindGameObjectWithTag("Rooms").GetComponent<RoomTamplates>();
        // The delay gives overlapping spawners time to meet in OnTriggerEnter2D and set spawned
        // before any room is placed.
        Invoke("Spawn", 0.1f);
    }
    void Spawn()
    {
        if (spawned == false)
        {
            if (openingDirection == 1)
            {

                rand = Random.Range(0, templates.bottomRooms.Length);
                Instantiate(templates.bottomRooms[rand], transform.position, templates.bottomRooms[rand].transform.rotation);
            }
            else if (openingDirection == 2)
            {

                rand = Random.Range(0, templates.topRooms.Length);
                Instantiate(templates.topRooms[rand], transform.position, templates.topRooms[rand].transform.rotation);

            }
            else if (openingDirection == 3)
            {

                rand = Random.Range(0, templates.leftRooms.Length);
                Instantiate(templates.leftRooms[rand], transform.position, templates.leftRooms[rand].transform.rotation);

            }
            else if (openingDirection == 4)
            {

                rand = Random.Range(0, templates.rightRooms.Length);
                Instantiate(templates.rightRooms[rand], transform.position, templates.rightRooms[rand].transform.rotation);

            }
            spawned = true;
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.CompareTag("Spawnpoint"))
        {
            // Destroy takes effect at the end of the frame, so the next line still sets spawned;
            // the partner handling the same contact afterwards finds it true and adds no second
            // closed room.
            if (other.GetComponent<RoomSpawner>().spawned == false && spawned == false)
            {
                Instantiate(templates.closedRoom, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
            spawned = true;
            

        }
    }

}
