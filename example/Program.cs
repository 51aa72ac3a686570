// Does the engine's part for the game: it builds the scenes, runs the frames and turns the
// player's commands into the clicks that the buttons and enemies receive.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    // EnnemyContent counts 60 frames a second.
    public const float FrameTime = 1f / 60;

    /// <summary>
    /// Fills the build settings with the scenes that the scripts load, art being blank sprites,
    /// and has the score and the time shown after the enemies' kills of the same frame.
    /// </summary>
    public static void ProjectSettings()
    {
        // The indexer overwrites, so calling ProjectSettings again, as each test's Load does, adds
        // no duplicate key; Engine.Frame's stable sort keeps order-0 scripts in object order ahead
        // of these two.
        Engine.ExecutionOrder[typeof(ScoreManagement)] = 1;
        Engine.ExecutionOrder[typeof(Timer)] = 1;
        // Each builder runs in Engine.Frame after the previous scene's objects are cleared; each
        // new GameObject adds itself to Engine.Objects, so creation order here is object order.
        SceneManager.scenes["MainMenu"] = () =>
        {
            new GameObject("Menu").AddComponent<ChangeScene>();
            GameObject muteButton = new GameObject("MuteButton");
            muteButton.AddComponent<Image>();
            // AddComponent runs Awake at once, so fields set after it, here and in Template, are
            // still unset in Awake and seen only from Start on.
            MuteMusic mute = muteButton.AddComponent<MuteMusic>();
            mute.button = muteButton.AddComponent<Button>();
            mute.Muted = new Sprite();
            mute.Unmuted = new Sprite();
        };
        SceneManager.scenes["Credits"] = () => new GameObject("Credits").AddComponent<ChangeScene>();
        SceneManager.scenes["MainScene"] = () =>
        {
            Point<SpawnDetection>("Spawn1", -12, 4);
            Point<SpawnDetection>("Spawn2", 12, -4);
            Point<ArrivageDetection>("Arrivage1", 6, 5);
            Point<ArrivageDetection>("Arrivage2", -6, -5);
            Template("Enemy1", 1, 10, 3);
            Template("Enemy2", 0, 5, 2);
            new GameObject("EnnemyContent").AddComponent<EnnemyContent>();
            new GameObject("Score").AddComponent<ScoreManagement>().ScoreText = new GameObject("ScoreText").AddComponent<Text>();
            new GameObject("Timer").AddComponent<Timer>().timeText = new GameObject("TimeText").AddComponent<Text>();
        };
    }

    static void Point<T>(string name, float x, float y) where T : Component, new()
    {
        GameObject point = new GameObject(name);
        point.transform.position = new Vector3(x, y, 0);
        point.AddComponent<T>();
    }

    static void Template(string name, int health, int gainScore, float gainTimer)
    {
        GameObject template = new GameObject(name) { tag = "Enemy" };
        template.transform.position = new Vector3(0, 20, 0);
        Ennemy ennemy = template.AddComponent<Ennemy>();
        ennemy.healthbase = ennemy.health = health;
        ennemy.gainScore = gainScore;
        ennemy.gainTimer = gainTimer;
        ennemy.Shot = template.AddComponent<AudioSource>();
        ennemy.Death1 = template.AddComponent<AudioSource>();
        ennemy.Death2 = template.AddComponent<AudioSource>();
    }

    /// <summary>
    /// The spawned enemies still in the scene, oldest first.
    /// </summary>
    public static IEnumerable<Ennemy> Spawned()
    {
        // Engine.Objects keeps creation order, which gives oldest first; objects lacking an Ennemy
        // or whose activate is false are left out, and the lazy query reads the objects current
        // when enumerated.
        return Engine.Objects.Select(o => o.GetComponent<Ennemy>()).Where(e => e != null && e.activate);
    }

    public static void Main()
    {
        ProjectSettings();
        // LoadScene only records the request; this first frame builds the menu.
        SceneManager.LoadScene("MainMenu");
        Engine.Frame(FrameTime);
        string line;
        // hasQuit is checked before each read, so quit ends the loop after that frame is printed.
        while (!Application.hasQuit && (line = System.Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ');
            // Looked up per command because a scene load replaces every object; where they are
            // missing, ?. makes the command a no-op that still advances a frame.
            ChangeScene menu = Object.FindObjectOfType<ChangeScene>();
            MuteMusic mute = Object.FindObjectOfType<MuteMusic>();
            switch (words[0])
            {
                case "play": menu?.PlayGame(); break;
                case "credits": menu?.PlayCredits(); break;
                case "menu": menu?.mainmenu(); break;
                case "quit": menu?.quitgame(); break;
                case "mute": mute?.MuteToggle(); break;
                case "test": mute?.testbutton(); break;
                case "shoot": Spawned().FirstOrDefault()?.ShootEnnemy(""); break;
                // wait 5 runs 5 frames here plus the one after the switch; zero or a negative
                // count adds none, and a non-numeric count falls to default.
                case "wait" when words.Length == 2 && int.TryParse(words[1], out int frames):
                    for (int i = 0; i < frames; i++)
                    {
                        Engine.Frame(FrameTime);
                    }
                    break;
                default:
                    System.Console.WriteLine("commands: play, credits, menu, quit, mute, test, shoot, wait N");
                    // continue skips the frame and the status line, so an unknown command changes
                    // nothing.
                    continue;
            }
            Engine.Frame(FrameTime);
            // Scene name, score text, time text, volume, then each spawned enemy's name and
            // position to two decimals, all on one line.
            System.Console.WriteLine(string.Join(" ", new[] {
                SceneManager.loaded,
                "score " + Object.FindObjectOfType<ScoreManagement>()?.ScoreText.text,
                "time " + Object.FindObjectOfType<Timer>()?.timeText.text,
                "volume " + AudioListener.volume }.Concat(Spawned().Select(e => e.gameObject.name + " at " + e.transform.position))));
        }
    }
}
