using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the host's part: lays out the level, then plays the player's input from stdin, a line a
/// step, and prints a status line after each, until the input or the level ends.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        var level = new Level(args.Length > 0 ? args[0] : "phoenix");
        string line;
        while (Engine.running && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Play(level, line));
        }
    }

    /// <summary>
    /// Words: left, right, up, down (held for the step), fire, roll (Space), mouse X Y, scene N and
    /// quit (the SceneSwicher's buttons), and the step's length in seconds (one frame if none).
    /// </summary>
    static string Play(Level level, string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = Time.deltaTime;
        Input.axes["Horizontal"] = 0f;
        Input.axes["Vertical"] = 0f;
        for (int i = 0; i < words.Length; i++)
        {
            switch (words[i])
            {
                case "left": Input.axes["Horizontal"] = -1f; break;
                case "right": Input.axes["Horizontal"] = 1f; break;
                case "up": Input.axes["Vertical"] = 1f; break;
                case "down": Input.axes["Vertical"] = -1f; break;
                case "fire": Input.pressed.Add("Fire1"); break;
                case "roll": Input.pressed.Add(KeyCode.Space.ToString()); break;
                case "mouse": Input.mousePosition = new Vector2(Number(words[++i]), Number(words[++i])); break;
                case "scene": level.sceneSwicher.ChangeToScene(int.Parse(words[++i])); break;
                case "quit": level.sceneSwicher.QuitGame(); break;
                default: seconds = Number(words[i]); break;
            }
        }
        Engine.Run(seconds);
        return Status(level);
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static string Status(Level level)
    {
        Shooting shooting = level.player.GetComponent<Shooting>();
        string weapon = string.Join("+", new[] { shooting.Pistol ? "pistol" : "", shooting.Shotgun ? "shotgun" : "", shooting.Sniper ? "sniper" : "" }.Where(w => w != ""));
        GameObject boss = Engine.objects.Find(o => o.name == level.templates.boss.name + "(Clone)");
        string scene = Engine.running ? "-" : Engine.sceneAsked >= 0 ? Engine.sceneAsked.ToString() : "quit";
        return string.Format(CultureInfo.InvariantCulture, "t={0:F2} player={1} health={2} weapon={3} shots={4} rooms={5} boss={6} scene={7}",
            Time.time, (Vector2)level.player.transform.position, level.slider.value, weapon == "" ? "knife" : weapon,
            Engine.objects.Count(o => o.name == level.circle.name + "(Clone)"),
            level.templates.rooms.Count, boss == null ? "none" : $"{boss.name} at {(Vector2)boss.transform.position} health {BossHealth(boss)}", scene);
    }

    static float BossHealth(GameObject boss)
    {
        PhoenixBoss phoenix = boss.GetComponent<PhoenixBoss>();
        ShotgunEnemy shotgun = boss.GetComponent<ShotgunEnemy>();
        return phoenix != null ? phoenix.currentPhoenixHealth : shotgun != null ? shotgun.currentShotgunHealth : boss.GetComponent<SnakeBoss>().currentSnakeHealth;
    }
}
