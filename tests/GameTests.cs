/*
 * Drives the game through the stub engine: each test builds a scene with Load, steps frames with
 * Engine.Frame and reads components found with FindObjectOfType, and the enemy tests start from
 * the enemy FirstSpawned waits for. Engine.Objects is cleared only by a scene load, so each test
 * begins with Load, whose frame also drops the previous test's objects.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests stay in one class, which xunit runs one at a time.
public class GameTests
{
    static void Load(string scene)
    {
        Program.ProjectSettings();
        SceneManager.LoadScene(scene);
        Engine.Frame(Program.FrameTime);
    }

    static Ennemy FirstSpawned(out int frames)
    {
        // frames counts Load's frame as 1, so at most 180 frames run in all; Assert.Single fails
        // on none as on several.
        for (frames = 1; !Program.Spawned().Any() && frames < 180; frames++)
        {
            Engine.Frame(Program.FrameTime);
        }
        return Assert.Single(Program.Spawned());
    }

    [Fact]
    public void MenuButtonsLoadTheirSceneAtTheNextFrameOrQuit()
    {
        Load("MainMenu");
        ChangeScene menu = Object.FindObjectOfType<ChangeScene>();
        // menu stays the main menu's component after its scene is replaced, and is clicked in
        // scenes with no ChangeScene.
        foreach ((System.Action click, string scene) in new (System.Action, string)[] { (menu.PlayGame, "MainScene"), (menu.PlayCredits, "Credits"), (menu.mainmenu, "MainMenu") })
        {
            click();
            Assert.NotEqual(scene, SceneManager.loaded);
            Engine.Frame(Program.FrameTime);
            Assert.Equal(scene, SceneManager.loaded);
        }
        menu.quitgame();
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void MuteTogglesTheVolumeAndTheButtonSprite()
    {
        Load("MainMenu");
        MuteMusic mute = Object.FindObjectOfType<MuteMusic>();
        Image image = Object.FindObjectOfType<Image>();
        mute.MuteToggle();
        Assert.Equal((0f, mute.Muted), (AudioListener.volume, image.sprite));
        mute.MuteToggle();
        // Unmuting is expected to give 0.6, not the starting volume of 1.
        Assert.Equal((0.6f, mute.Unmuted), (AudioListener.volume, image.sprite));
        // print writes to standard error, so it is redirected around testbutton and restored
        // before the assert.
        TextWriter error = System.Console.Error;
        StringWriter log = new StringWriter();
        System.Console.SetError(log);
        mute.testbutton();
        System.Console.SetError(error);
        Assert.Equal("test", log.ToString().Trim());
    }

    [Fact]
    public void FirstEnemySpawnsWithin180FramesAtASpawnPoint()
    {
        Load("MainScene");
        Load("MainScene");
        Assert.Equal((2, 2), (EnnemyContent.Spawnlist.Count, EnnemyContent.ArrivageList.Count));
        Ennemy enemy = FirstSpawned(out int frames);
        // Vector3.Equals compares exactly, so the enemy must still be on its spawn point in the
        // frame it appeared.
        Assert.Contains(enemy.transform.position, Engine.Objects.Where(o => o.GetComponent<SpawnDetection>() != null).Select(o => o.transform.position));
        Assert.NotNull(enemy.destination.GetComponent<ArrivageDetection>());
        for (; frames < 180; frames++)
        {
            Engine.Frame(Program.FrameTime);
        }
        Assert.Single(Program.Spawned());
    }

    [Fact]
    public void EnemyStopsPastItsDestinationAndExpires()
    {
        Load("MainScene");
        Ennemy enemy = FirstSpawned(out _);
        float gap = System.Math.Abs(enemy.destination.position.x - enemy.transform.position.x);
        Engine.Frame(Program.FrameTime);
        Assert.True(System.Math.Abs(enemy.destination.position.x - enemy.transform.position.x) < gap);
        for (int i = 0; i < 120; i++)
        {
            Engine.Frame(Program.FrameTime);
        }
        Vector3 stopped = enemy.transform.position;
        Engine.Frame(Program.FrameTime);
        Assert.Equal(stopped, enemy.transform.position);
        Assert.True(System.Math.Abs(enemy.destination.position.x - stopped.x) < 2);
        Ennemy template = Object.FindObjectOfType<Ennemy>();
        // With the same delay on both, one frame must remove the spawned enemy but keep the object
        // found above.
        enemy.delay = template.delay = 5999;
        Engine.Frame(Program.FrameTime);
        Assert.DoesNotContain(enemy.gameObject, Engine.Objects);
        Assert.Contains(template.gameObject, Engine.Objects);
    }

    [Fact]
    public void ShotsTakeHealthAndAKillRewardsScoreAndTime()
    {
        Load("MainScene");
        Ennemy enemy = FirstSpawned(out _);
        // With health 1 the test expects the first shot to leave it alive at 0 and the second to
        // kill it.
        enemy.health = 1;
        Timer timer = Object.FindObjectOfType<Timer>();
        float time = timer.timeValue;
        enemy.ShootEnnemy("");
        // deltaTime 0 keeps time-scaled values still, which the exact timeValue check at the end
        // relies on.
        Engine.Frame(0);
        Assert.Equal((1, 0), (enemy.Shot.plays, enemy.health));
        Assert.Contains(enemy.gameObject, Engine.Objects);
        enemy.ShootEnnemy("");
        Engine.Frame(0);
        Assert.Equal((2, 1), (enemy.Shot.plays, enemy.Death1.plays + enemy.Death2.plays));
        Assert.DoesNotContain(enemy.gameObject, Engine.Objects);
        Assert.Equal(enemy.gainScore.ToString(), Object.FindObjectOfType<ScoreManagement>().ScoreText.text);
        Assert.Equal(time + enemy.gainTimer, timer.timeValue);
    }

    [Fact]
    public void TimerShowsTheTimeAndReturnsToTheMenuBelowZero()
    {
        Load("MainScene");
        Timer timer = Object.FindObjectOfType<Timer>();
        timer.timeValue = 75.25f;
        Engine.Frame(0);
        // 75.25 s shows as 1 minute, 15 seconds and 250 milliseconds.
        Assert.Equal("01:15:250", timer.timeText.text);
        timer.timeValue = 0.01f;
        // 0.01 minus one frame of 1/60 goes below zero, yet the text shows zeros, not a negative
        // time.
        Engine.Frame(Program.FrameTime);
        Assert.Equal("00:00:000", timer.timeText.text);
        // A request made in an Update is built only at the start of a later frame, hence two
        // frames.
        Engine.Frame(Program.FrameTime);
        Engine.Frame(Program.FrameTime);
        Assert.Equal("MainMenu", SceneManager.loaded);
    }
}
