/*
 * Drives the whole game headlessly through static Engine and Input state. Each test builds a
 * Level, sets Input axes, pressed buttons or mouse position, advances frames with Engine.Step or
 * Engine.Run, then checks objects found by name in Engine.objects, their positions and velocities,
 * and fields on the game's components. Because Engine and Input are static and shared, parallel
 * runs are turned off for the assembly and every test starts with a new Level. Small helpers spawn
 * prefabs, hit targets with the player's projectile, fire from a chosen spot and capture console
 * input and output.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, each through the level and the frame loop.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Keeps the order of Engine.objects. Tests that index the result, such as matching shots to
    /// fire points or comparing trail pieces, rely on that order following spawn order.
    /// </summary>
    static GameObject[] Named(string name) => Engine.objects.Where(o => o.name == name).ToArray();

    /// <summary>
    /// A level whose room boss stays away, for tests that spawn their own enemy.
    /// </summary>
    static Level LevelWithoutBoss()
    {
        var level = new Level();
        // With the default wait the boss appears about one second in. 100 seconds is well past the
        // roughly eight seconds the longest test here runs.
        level.templates.waitTime = 100f;
        return level;
    }

    static Vector2 Velocity(GameObject obj) => obj.GetComponent<Rigidbody2D>().velocity;

    /// <summary>
    /// The tolerance is 0.05 units of distance, so values reached by stepping frames need not match
    /// exactly. On failure the message shows both vectors.
    /// </summary>
    static void Near(Vector2 expected, Vector2 actual) => Assert.True(Vector2.Distance(expected, actual) < 0.05f, $"{actual} is not near {expected}");

    static GameObject Spawn(GameObject prefab, Vector2 position) => UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);

    /// <summary>
    /// Puts the player's projectile onto the target; it hits on the next frame.
    /// </summary>
    static void Hit(Level level, GameObject target, int times)
    {
        // All copies land on the same spot before the single Step, so a times of 4 delivers four
        // hits in one frame.
        for (int i = 0; i < times; i++)
        {
            Spawn(level.circle, target.transform.position);
        }
        Engine.Step();
    }

    static string Console(string input, Action run)
    {
        // Saves the real streams and restores them in finally. A throwing run therefore cannot
        // leave later tests reading the fake input or writing into this buffer.
        TextReader stdin = System.Console.In;
        TextWriter stdout = System.Console.Out;
        var output = new StringWriter();
        System.Console.SetIn(new StringReader(input));
        System.Console.SetOut(output);
        try
        {
            run();
        }
        finally
        {
            System.Console.SetIn(stdin);
            System.Console.SetOut(stdout);
        }
        return output.ToString();
    }

    [Fact]
    public void StartPlaysEachInputLineAndPrintsItsStatusUntilTheLevelEnds()
    {
        // Each input line is a command and a duration. After one second moving right the player is
        // at x 4.90, the same 4.9 per second as the next test. RemoveEmptyEntries keeps the
        // trailing newline from adding a line.
        string[] lines = Console("right 1\nscene 1\nup 1\n", () => Program.Main(new string[0])).Split('\n', StringSplitOptions.RemoveEmptyEntries);

        // Only two lines come back. The scene command ends the level, so the third line, up 1, is
        // never played.
        Assert.Equal(2, lines.Length);
        Assert.StartsWith("t=1.00 player=(4.90, 0.00) health=100 weapon=", lines[0]);
        Assert.EndsWith("scene=1", lines[1]);
    }

    [Fact]
    public void PlayerMovesAtMoveSpeedAndTurnsToTheMouseSideWithTheGun()
    {
        var level = new Level();
        // The mouse at x -4 is to the player's left. That should flip the player by Euler(180, 0,
        // 180) and put the gun 0.3 left and 0.3 below the player, at (-0.3, 4.6).
        Input.axes["Vertical"] = 1f;
        Input.mousePosition = new Vector2(-4f, 0f);
        Engine.Run(1f);

        Near(new Vector2(0f, 4.9f), level.player.transform.position);
        Assert.Equal(Quaternion.Euler(180f, 0f, 180f), level.player.transform.rotation);
        Near(new Vector2(-0.3f, 4.6f), level.gun.transform.position);
    }

    [Fact]
    public void Fire1ShootsTheShotgunsFiveShotsAlongItsFirePoints()
    {
        var level = new Level();
        Shooting shooting = level.player.GetComponent<Shooting>();
        // Fire1 is pressed for a single frame. The player starts with the shotgun, as the five
        // clones show.
        Input.pressed.Add("Fire1");
        Engine.Step();

        GameObject[] shots = Named("Circle(Clone)");
        Transform[] points = { shooting.Shotgun1FirePoint, shooting.Shotgun2FirePoint, shooting.Shotgun3FirePoint, shooting.Shotgun4FirePoint, shooting.Shotgun5FirePoint };
        Assert.Equal(5, shots.Length);
        // Shots are matched to fire points by index. Each shot sits on its point and moves along
        // that point's up direction at bulletForce.
        for (int i = 0; i < 5; i++)
        {
            Near(points[i].position, shots[i].transform.position);
            Near(points[i].up * shooting.bulletForce, Velocity(shots[i]));
        }
    }

    /// <summary>
    /// Walks the player onto the spot, then presses Fire1; gives the shots fired.
    /// </summary>
    static GameObject[] FireAt(Level level, float x, float y)
    {
        level.player.transform.position = new Vector2(x, y);
        // This Step lets the player stand on the spot for a frame, so a pickup there takes effect
        // before Fire1 is pressed.
        Engine.Step();
        int before = Named("Circle(Clone)").Length;
        Input.pressed.Add("Fire1");
        Engine.Step();
        // Skip(before) keeps only the clones added by this press, as long as new ones follow the
        // existing ones.
        return Named("Circle(Clone)").Skip(before).ToArray();
    }

    [Fact]
    public void PickupsSwitchTheWeaponAndGunpowderAddsToBothForces()
    {
        var level = new Level();
        Shooting shooting = level.player.GetComponent<Shooting>();
        // From the start the shotgun fires five shots. At (-3, 0) a single shot leaves
        // PistolFirePoint moving up at 20. The spots at (0, -3) and (0, -6) raise that single shot
        // to 40 and then 50, and the shotgun's bulletForce ends at 30. At (-6, 0) the weapon is
        // the shotgun again.
        Assert.Equal(5, FireAt(level, 0f, 0f).Length);

        GameObject pistolShot = FireAt(level, -3f, 0f).Single();
        Near(shooting.PistolFirePoint.position, pistolShot.transform.position);
        Near(new Vector2(0f, 20f), Velocity(pistolShot));
        Near(new Vector2(0f, 40f), Velocity(FireAt(level, 0f, -3f).Single()));
        Near(new Vector2(0f, 50f), Velocity(FireAt(level, 0f, -6f).Single()));
        Assert.Equal(30f, shooting.bulletForce);
        Assert.Equal(5, FireAt(level, -6f, 0f).Length);
    }

    [Fact]
    public void EnemyShotsAndFireHurtPotionsHealRollsIgnoreHitsAndAKamakaziEndsTheGame()
    {
        var level = new Level();
        // This Step puts the player in place before enemy shots are spawned on it at the origin.
        // The slider starts at 100: the phoenix projectile takes 10 (to 90), the shotgun bullet
        // takes 15 (to 75), and standing at (3, -3) heals 20 (to 95).
        Engine.Step();
        Spawn(level.phoenix.GetComponent<PhoenixBoss>().enemyProjectile, new Vector2());
        Engine.Step();
        Assert.Equal(90f, level.slider.value);
        Spawn(level.shotgun.GetComponent<ShotgunEnemy>().enemyBullet, new Vector2());
        Engine.Step();
        Assert.Equal(75f, level.slider.value);
        level.player.transform.position = new Vector2(3f, -3f);
        Engine.Step();
        Assert.Equal(95f, level.slider.value);

        // Space starts a roll. Standing 0.9 seconds at (-3, -3) costs nothing, but after 0.2
        // seconds away the same spot takes 10. So the protection ends between 0.9 and 1.1 seconds.
        Input.pressed.Add("Space");
        Engine.Step();
        level.player.transform.position = new Vector2(-3f, -3f);
        Engine.Run(0.9f);
        Assert.Equal(95f, level.slider.value);
        level.player.transform.position = new Vector2(3f, 3f);
        Engine.Run(0.2f);
        level.player.transform.position = new Vector2(-3f, -3f);
        Engine.Step();
        Assert.Equal(85f, level.slider.value);

        // A second at (-6, -6) kills the player. The test expects one DieEffect clone, scene 2
        // asked for, and the engine stopped.
        level.player.transform.position = new Vector2(-6f, -6f);
        Engine.Run(1f);
        Assert.Single(Named("DieEffect(Clone)"));
        Assert.Equal(2, Engine.sceneAsked);
        Assert.False(Engine.running);
    }

    [Fact]
    public void SpawnPointsGrowTheDungeonAndAClosedRoomFillsWhereTwoMeet()
    {
        new Level();
        // After one second the four neighbours sit 10 units from the origin in each direction. The
        // Closed Room fills (10, 10), the corner two spawn points reach together.
        Engine.Run(1f);

        Near(new Vector2(0f, 10f), Named("Bottom-Right Room(Clone)").Single().transform.position);
        Near(new Vector2(0f, -10f), Named("Top Room(Clone)").Single().transform.position);
        Near(new Vector2(10f, 0f), Named("Left-Top Room(Clone)").Single().transform.position);
        Near(new Vector2(-10f, 0f), Named("Right Room(Clone)").Single().transform.position);
        Near(new Vector2(10f, 10f), Named("Closed Room(Clone)").Single().transform.position);
    }

    [Fact]
    public void BossAppearsOnceInTheLastRoomAfterWaitTime()
    {
        var level = new Level();
        // Steps at most 100 frames until the boss clone exists, so Time.time then shows when it
        // came: about one second in. By then six rooms exist and the boss stands on the last one.
        // A further second still shows one boss.
        for (int i = 0; i < 100 && Named("PhoenixBoss(Clone)").Length == 0; i++)
        {
            Engine.Step();
        }

        Assert.InRange(Time.time, 0.98f, 1.04f);
        Assert.Equal(6, level.templates.rooms.Count);
        Near(level.templates.rooms.Last().transform.position, Named("PhoenixBoss(Clone)").Single().transform.position);
        Engine.Run(1f);
        Assert.Single(Named("PhoenixBoss(Clone)"));
    }

    [Fact]
    public void PhoenixShootsFireballsThenJumpsImmuneBlastsEightWaysLandsAndDies()
    {
        Level level = LevelWithoutBoss();
        GameObject phoenix = Spawn(level.phoenix, new Vector2(0f, 4f));
        PhoenixBoss boss = phoenix.GetComponent<PhoenixBoss>();
        // After 1.1 seconds one fireball is out, and one hit cuts health to 80.
        Engine.Run(1.1f);
        Assert.Single(Named("FireBall(Clone)"));
        Hit(level, phoenix, 1);
        Assert.Equal(80f, boss.currentPhoenixHealth);

        // Three seconds on, the phoenix is jumping and a hit leaves health at 80. Its blast comes
        // 2.8 to 3.0 seconds later: eight projectiles at speed fireBallForce. Their angles,
        // rounded to two decimals, are all distinct.
        Engine.Run(3f);
        Assert.True(boss.jumping);
        Hit(level, phoenix, 1);
        Assert.Equal(80f, boss.currentPhoenixHealth);
        Engine.Run(2.8f);
        Assert.Empty(Named("EnemyPorjectile(Clone)"));
        Engine.Run(0.2f);
        Vector2[] blast = Named("EnemyPorjectile(Clone)").Select(Velocity).ToArray();
        Assert.Equal(8, blast.Select(v => Math.Round(Math.Atan2(v.y, v.x), 2)).Distinct().Count());
        Assert.All(blast, v => Assert.Equal(boss.fireBallForce, v.magnitude, 3));

        // One second later it has landed back at (0, 4). Four hits in one frame take the remaining
        // 80, and an extra Step passes before it is expected gone.
        Engine.Run(1f);
        Assert.False(boss.jumping);
        Near(new Vector2(0f, 4f), phoenix.transform.position);
        Hit(level, phoenix, 4);
        Engine.Step();
        Assert.DoesNotContain(phoenix, Engine.objects);
    }

    [Fact]
    public void FireballFliesAtWhereThePlayerWasAndIsGoneOnWallsTriggersAndThePlayer()
    {
        Level level = LevelWithoutBoss();
        GameObject prefab = level.phoenix.GetComponent<PhoenixBoss>().enemryFireBall;
        // The player stands at the origin, so the fireball spawned at (4, 3) should move at (-4,
        // -3). Clones placed on a RoomWall and a RoomTrigger are gone within 0.1 seconds, leaving
        // only the flying one.
        GameObject flying = Spawn(prefab, new Vector2(4f, 3f));
        Spawn(prefab, GameObject.FindGameObjectWithTag("RoomWall").transform.position);
        Spawn(prefab, GameObject.FindGameObjectWithTag("RoomTrigger").transform.position);
        Engine.Run(0.1f);

        Assert.Equal(new[] { flying }, Named("FireBall(Clone)"));
        Near(new Vector2(-4f, -3f), Velocity(flying));
        // The player moves only after the fireball has its velocity. Within the next second the
        // fireball is expected gone.
        level.player.transform.position = new Vector2(0f, 1f);
        Engine.Run(1f);
        Assert.Empty(Named("FireBall(Clone)"));
    }

    [Fact]
    public void ShotgunEnemyChasesFacingThePlayerShootsFiveWaysEveryThreeSecondsAndTntHitsForForty()
    {
        Level level = LevelWithoutBoss();
        GameObject enemy = Spawn(level.shotgun, new Vector2(10f, 0f));
        ShotgunEnemy boss = enemy.GetComponent<ShotgunEnemy>();
        // The first volley comes between 2.9 and 3.1 seconds: five shots in distinct directions.
        // The middle one goes left at bulletForce, straight at the player. By then the enemy has
        // closed from x 10 to about 6.92. Three more seconds bring a second volley.
        Engine.Run(2.9f);
        Assert.Empty(Named("Boss3Bullet(Clone)"));
        Engine.Run(0.2f);

        Vector2[] shots = Named("Boss3Bullet(Clone)").Select(Velocity).ToArray();
        Assert.Equal(5, shots.Length);
        Near(new Vector2(-boss.bulletForce, 0f), shots[2]);
        Assert.Equal(5, shots.Select(v => Math.Round(Math.Atan2(v.y, v.x), 2)).Distinct().Count());
        Near(new Vector2(6.92f, 0f), enemy.transform.position);
        Engine.Run(3f);
        Assert.Equal(10, Named("Boss3Bullet(Clone)").Length);

        // A plain hit leaves 80. The test sets Tnt on the prefab, relying on the clones Hit spawns
        // afterwards to carry it. Those hits take 40 each: 80 to 40, then 40 to 0. At 0 the enemy
        // remains; one more hit removes it.
        Hit(level, enemy, 1);
        Assert.Equal(80f, boss.currentShotgunHealth);
        level.circle.GetComponent<Bullet>().Tnt = true;
        Hit(level, enemy, 1);
        Assert.Equal(40f, boss.currentShotgunHealth);
        Hit(level, enemy, 1);
        Engine.Step();
        Assert.Contains(enemy, Engine.objects);
        Hit(level, enemy, 1);
        Engine.Step();
        Assert.DoesNotContain(enemy, Engine.objects);
    }

    [Fact]
    public void SnakeBossChasesFacingThePlayerAndDiesOnlyBelowItsMinimum()
    {
        Level level = LevelWithoutBoss();
        GameObject snake = Spawn(level.snake, new Vector2(8f, 0f));
        Engine.Run(1f);

        // In one second the snake moves from x 8 to about 7.02 toward the player. Its rotation is
        // 180 degrees of either sign, so it faces left. Five hits in one frame bring health to
        // exactly 0 without removing it; only the sixth hit does.
        Near(new Vector2(7.02f, 0f), snake.transform.position);
        Assert.Equal(180f, Math.Abs(snake.GetComponent<Rigidbody2D>().rotation), 2);
        Hit(level, snake, 5);
        Engine.Step();
        Assert.Equal(0f, snake.GetComponent<SnakeBoss>().currentSnakeHealth);
        Assert.Contains(snake, Engine.objects);
        Hit(level, snake, 1);
        Engine.Step();
        Assert.DoesNotContain(snake, Engine.objects);
    }

    [Fact]
    public void SnakeLeavesATrailObjectEveryStartTimeBtwSpawns()
    {
        Level level = LevelWithoutBoss();
        Spawn(level.snake, new Vector2(8f, 0f));
        // One trail piece exists at 0.5 seconds and three at 1.1 seconds. As the snake moves left,
        // the first piece lies further right than the second.
        Engine.Run(0.5f);
        Assert.Single(Named("SnakeTrail(Clone)"));
        Engine.Run(0.6f);

        GameObject[] trail = Named("SnakeTrail(Clone)");
        Assert.Equal(3, trail.Length);
        Assert.True(trail[0].transform.position.x > trail[1].transform.position.x);
    }

    [Fact]
    public void MenuButtonsAskForTheirSceneOrLogQuitAndQuit()
    {
        // ChangeToScene records the scene number in Engine.sceneAsked and stops the engine.
        // QuitGame writes Quit to the console, records -1 and stops the engine too.
        new Level().sceneSwicher.ChangeToScene(3);
        Assert.Equal(3, Engine.sceneAsked);
        Assert.False(Engine.running);

        Assert.Equal("Quit", Console("", () => new Level().sceneSwicher.QuitGame()).Trim());
        Assert.Equal(-1, Engine.sceneAsked);
        Assert.False(Engine.running);
    }
}
