using UnityEngine;

/// <summary>
/// The player's projectile; a Tnt bullet makes the enemies that read it take double damage.
/// </summary>
public class Bullet : MonoBehaviour
{
    public bool Tnt;
}
