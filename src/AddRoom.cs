using UnityEngine;

/// <summary>
/// Registers its room in RoomTamplates.rooms when the room starts, so the boss can go into the last one.
/// </summary>
public class AddRoom : MonoBehaviour
{
    private RoomTamplates templates;

    void Start()
    {
        templates = GameObject.FindGameObjectWithTag("Rooms").GetComponent<RoomTamplates>();
        templates.rooms.Add(this.gameObject);
    }
}
