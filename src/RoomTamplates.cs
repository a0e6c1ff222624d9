/*
 * Holds the room prefab pools per opening side and, after waitTime counts down, spawns the boss
 * once at the last entry in rooms.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomTamplates : MonoBehaviour
{
    public GameObject[] bottomRooms;
    public GameObject[] topRooms;
    public GameObject[] leftRooms;
    public GameObject[] rightRooms;

    public GameObject closedRoom;

    public List<GameObject> rooms;

    public float waitTime;
    private bool spawndBoss;
    public GameObject boss;

    private void Update()
    {
        if (waitTime <= 0 && spawndBoss == false)
        {
            // The loop acts only on the last index; with an empty list spawndBoss stays false and
            // the check repeats every frame.
            for (int a = 0; a < rooms.Count; a++)
            {
                if (a == rooms.Count - 1 )
                {
                    Instantiate(boss, rooms[a].transform.position, Quaternion.identity);
                    spawndBoss = true;
                }
            }
        }
        else
        {
            waitTime -= Time.deltaTime;
        }
    }

}
