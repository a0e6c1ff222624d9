/*
 * Builds the level in the constructor. Engine.Reset clears any earlier run first. Each object is
 * then made with Thing or as a bare GameObject and wired to its scripts' fields. It is either
 * passed to Add, which puts it and the children it has at that moment into Engine.objects, or kept
 * aside for scripts to copy. Child hangs a turned transform under an owner, and Room builds a room
 * with one RoomSpawner point per opening.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lays out in code what the Unity scene would hold, with values that let each behaviour show
/// within seconds, and puts it into a new running scene. Rooms are 10 apart; the prefabs don't run.
/// </summary>
public class Level
{
    public GameObject player;
    public GameObject gun;
    public Slider slider;
    public GameObject circle;
    public RoomTamplates templates;
    public GameObject phoenix;
    public GameObject shotgun;
    public GameObject snake;
    public SceneSwicher sceneSwicher;

    /// <param name="boss">The boss RoomTamplates spawns: phoenix, shotgun or snake.</param>
    public Level(string boss = "phoenix")
    {
        // Must come before anything is added: it empties Engine.objects and pending Invoke and
        // Destroy calls, clears input and time, and sets running back to true, so a second Level
        // starts again from frame 0.
        Engine.Reset();
        Camera camera = Add(new GameObject("Main Camera")).AddComponent<Camera>();
        GameObject healthBar = Add(new GameObject("HealthBar"));
        slider = healthBar.AddComponent<Slider>();
        // HealthBar writes into this same Slider object, which Program reads as health in its
        // status line.
        healthBar.AddComponent<HealthBar>().slider = slider;

        // Kept out of the scene; Program counts its copies, named Circle(Clone), as shots.
        circle = Thing("Circle", "Untagged", 0f, 0f, 0.2f);
        circle.AddComponent<Rigidbody2D>();
        circle.AddComponent<Bullet>();

        // A radius of 0 makes Thing skip the collider, so Engine's overlap test never sees the
        // gun.
        gun = Add(Thing("Gun", "Untagged", 0.3f, -0.3f, 0f));
        Rigidbody2D gunBody = gun.AddComponent<Rigidbody2D>();

        player = Add(Thing("Player", "Player", 0f, 0f, 0.5f));
        PlayerMove move = player.AddComponent<PlayerMove>();
        move.rb = player.AddComponent<Rigidbody2D>();
        move.gun = gunBody;
        move.cam = camera;
        Shooting shooting = player.AddComponent<Shooting>();
        shooting.CirclePrefab = circle;
        // The gun was added before these points were attached, so they never enter Engine.objects,
        // yet they still follow it because Transform.position walks up the parent chain; with the
        // gun unturned at (0.3, -0.3), this point sits at (0.3, 0.2).
        shooting.PistolFirePoint = Child(gun, "PistolFirePoint", 0f, 0.5f, 0f);
        shooting.SniperFirePiont = Child(gun, "SniperFirePoint", 0f, 0.8f, 0f);
        shooting.Shotgun1FirePoint = Child(gun, "Shotgun1FirePoint", 0f, 0.5f, 30f);
        shooting.Shotgun2FirePoint = Child(gun, "Shotgun2FirePoint", 0f, 0.5f, 15f);
        shooting.Shotgun3FirePoint = Child(gun, "Shotgun3FirePoint", 0f, 0.5f, 0f);
        shooting.Shotgun4FirePoint = Child(gun, "Shotgun4FirePoint", 0f, 0.5f, -15f);
        shooting.Shotgun5FirePoint = Child(gun, "Shotgun5FirePoint", 0f, 0.5f, -30f);
        PlayerHealth health = player.AddComponent<PlayerHealth>();
        health.maxRollTime = 1f;
        health.healthBar = healthBar.GetComponent<HealthBar>();
        health.dieEffect = new GameObject("DieEffect");

        // Each of these has a 0.5 collider like the player's, and Engine sends OnTriggerEnter2D
        // once centres come under 0.5 + 0.5 = 1 apart; moving left from (0, 0), the player meets
        // the Pistol at (-3, 0) when x drops below -2.
        Add(Thing("Pistol", "Pistol", -3f, 0f, 0.5f));
        Add(Thing("Shotgun", "Shotgun", -6f, 0f, 0.5f));
        Add(Thing("Sniper", "Sniper", 0f, -3f, 0.5f));
        Add(Thing("Gunpowder", "Gunpowder", 0f, -6f, 0.5f));
        Add(Thing("HealthPotion", "HealthPotion", 3f, -3f, 0.5f));
        Add(Thing("Fire", "NoAtachmentsFire", -3f, -3f, 0.5f));
        Add(Thing("Kamakazi", "Kamakazi", -6f, -6f, 0.5f));
        Add(Thing("Wall", "RoomWall", -5f, 5f, 0.5f));
        Add(Thing("Trigger", "RoomTrigger", 5f, -5f, 0.5f));
        sceneSwicher = Add(new GameObject("SceneSwicher")).AddComponent<SceneSwicher>();

        phoenix = Thing("PhoenixBoss", "Untagged", 0f, 0f, 1f);
        PhoenixBoss phoenixBoss = phoenix.AddComponent<PhoenixBoss>();
        phoenixBoss.maxOnGroudTime = 4f;
        phoenixBoss.maxPhoenixJumpTime = 4f;
        phoenixBoss.maxPhoenixhealth = 100f;
        phoenixBoss.speed = 2f;
        phoenixBoss.stoppingDistance = 5f;
        phoenixBoss.retreatDistance = 3f;
        phoenixBoss.maxTimeBTWShoots = 2f;
        phoenixBoss.minTimeBTWShoots = 1f;
        // All eight points sit at the boss's centre and differ only in rotation, 45 degrees apart
        // round the full circle.
        phoenixBoss.FireBalls1 = Child(phoenix, "FireBalls1", 0f, 0f, 0f);
        phoenixBoss.FireBalls2 = Child(phoenix, "FireBalls2", 0f, 0f, 45f);
        phoenixBoss.FireBalls3 = Child(phoenix, "FireBalls3", 0f, 0f, 90f);
        phoenixBoss.FireBalls4 = Child(phoenix, "FireBalls4", 0f, 0f, 135f);
        phoenixBoss.FireBalls5 = Child(phoenix, "FireBalls5", 0f, 0f, 180f);
        phoenixBoss.FireBalls6 = Child(phoenix, "FireBalls6", 0f, 0f, 225f);
        phoenixBoss.FireBalls7 = Child(phoenix, "FireBalls7", 0f, 0f, 270f);
        phoenixBoss.FireBalls8 = Child(phoenix, "FireBalls8", 0f, 0f, 315f);
        phoenixBoss.enemyProjectile = Thing("EnemyPorjectile", "Untagged", 0f, 0f, 0.2f);
        phoenixBoss.enemyProjectile.AddComponent<Rigidbody2D>();
        phoenixBoss.enemryFireBall = Thing("FireBall", "FireBall", 0f, 0f, 0.3f);
        phoenixBoss.enemryFireBall.AddComponent<Rigidbody2D>();
        phoenixBoss.enemryFireBall.AddComponent<fireBall>().speed = 5f;

        shotgun = Thing("ShotgunEnemy", "Untagged", 0f, 0f, 1f);
        shotgun.AddComponent<Rigidbody2D>();
        ShotgunEnemy shotgunEnemy = shotgun.AddComponent<ShotgunEnemy>();
        shotgunEnemy.moveSpeed = 1f;
        shotgunEnemy.maxShotgunHealth = 100f;
        // This is the Bullet on the circle prefab; Instantiate remaps only references inside the
        // copied hierarchy, so every boss copy keeps this same Bullet.
        shotgunEnemy.myBullet = circle.GetComponent<Bullet>();
        shotgunEnemy.ShotgunSpawner1 = Child(shotgun, "ShotgunSpawner1", 0f, 0f, -120f);
        shotgunEnemy.ShotgunSpawner2 = Child(shotgun, "ShotgunSpawner2", 0f, 0f, -105f);
        shotgunEnemy.ShotgunSpawner3 = Child(shotgun, "ShotgunSpawner3", 0f, 0f, -90f);
        shotgunEnemy.ShotgunSpawner4 = Child(shotgun, "ShotgunSpawner4", 0f, 0f, -75f);
        shotgunEnemy.ShotgunSpawner5 = Child(shotgun, "ShotgunSpawner5", 0f, 0f, -60f);
        shotgunEnemy.enemyBullet = Thing("Boss3Bullet", "Untagged", 0f, 0f, 0.2f);
        shotgunEnemy.enemyBullet.AddComponent<Rigidbody2D>();

        snake = Thing("SnakeBoss", "Untagged", 0f, 0f, 1f);
        snake.AddComponent<Rigidbody2D>();
        SnakeBoss snakeBoss = snake.AddComponent<SnakeBoss>();
        snakeBoss.moveSpeed = 1f;
        snakeBoss.maxSnakeHealth = 100f;
        snakeBoss.myBullet = circle.GetComponent<Bullet>();
        SnakeEffect trail = snake.AddComponent<SnakeEffect>();
        trail.startTimeBtwSpawns = 0.5f;
        trail.snakeEffect = new GameObject("SnakeTrail");

        // The entry room opens on all four sides; the rooms above and to the right each open toward
        // (10, 10), where their two spawn points meet and a closed room fills the spot.
        GameObject rooms = Add(Thing("Rooms", "Rooms", 0f, 0f, 0f));
        templates = rooms.AddComponent<RoomTamplates>();
        templates.bottomRooms = new[] { Room("Bottom-Right Room", (3, 10f, 0f)) };
        templates.topRooms = new[] { Room("Top Room") };
        templates.leftRooms = new[] { Room("Left-Top Room", (1, 0f, 10f)) };
        templates.rightRooms = new[] { Room("Right Room") };
        templates.closedRoom = Room("Closed Room");
        // Starts empty; AddRoom adds each room in its first Start, so the entry room counts after
        // the first step, and each copied room counts once it starts.
        templates.rooms = new List<GameObject>();
        templates.waitTime = 1f;
        // Any word other than shotgun or snake, a misspelt one included, picks the phoenix.
        templates.boss = boss == "shotgun" ? shotgun : boss == "snake" ? snake : phoenix;
        // Its four points ask for a bottom opening above, a top one below, a left one to the right
        // and a right one to the left, matching the lists filled above.
        Add(Room("Entry Room", (1, 0f, 10f), (2, 0f, -10f), (3, 10f, 0f), (4, -10f, 0f)));
    }

    static GameObject Add(GameObject obj)
    {
        Engine.Add(obj);
        return obj;
    }

    static GameObject Thing(string name, string tag, float x, float y, float radius)
    {
        var thing = new GameObject(name) { tag = tag };
        thing.transform.position = new Vector2(x, y);
        if (radius > 0f)
        {
            thing.AddComponent<CircleCollider2D>().radius = radius;
        }
        return thing;
    }

    static Transform Child(GameObject owner, string name, float x, float y, float angle)
    {
        Transform child = new GameObject(name).transform;
        // The parent is set before localPosition, so the offset and angle are taken relative to
        // the owner and move and turn with it.
        child.parent = owner.transform;
        child.localPosition = new Vector2(x, y);
        child.localRotation = Quaternion.Euler(0f, 0f, angle);
        return child;
    }

    /// <summary>
    /// A room with a spawn point for each opening it leads on to; openingDirection is the
    /// opening the room there needs (1 bottom, 2 top, 3 left, 4 right).
    /// </summary>
    static GameObject Room(string name, params (int openingDirection, float x, float y)[] spawnPoints)
    {
        var room = new GameObject(name);
        room.AddComponent<AddRoom>();
        foreach (var (openingDirection, x, y) in spawnPoints)
        {
            GameObject point = Child(room, "SpawnPoint", x, y, 0f).gameObject;
            point.tag = "Spawnpoint";
            // Left at the default radius 0.5: where two rooms' points meet, as at (10, 10), they
            // are 0 apart, under 0.5 + 0.5, so Engine reports a trigger between them.
            point.AddComponent<CircleCollider2D>();
            point.AddComponent<RoomSpawner>().openingDirection = openingDirection;
        }
        return room;
    }
}
