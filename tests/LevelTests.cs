/*
 * Checks GameManager on the first level through its HUD texts, timer, checkpoints, respawn
 * positions, pickups, hurt handling, level exits and player spawning. Level rebuilds the sample
 * scene and runs one frame before returning the GameManager.S singleton. Contacts with tagged
 * level objects go through Program.Touch, keys through Play.Press, and time through Play.Seconds.
 * Two positions recur: the start point at x -15 and the flag at x 20.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// GameManager on the example's first level: HUD, timer, checkpoints, pickups, hurt, exits and spawning.
/// </summary>
public class LevelTests
{
    private static GameManager Level()
    {
        SampleScene.Create();
        Host.Step(1 / 60f);
        return GameManager.S;
    }

    /// <summary>
    /// A property, so each read looks up the currently tagged player instead of keeping one object.
    /// </summary>
    private static Vector3 PlayerAt => GameObject.FindWithTag("Player").transform.position;

    [Fact]
    public void HudShowsLivesScoreStartHintAndCountingTime()
    {
        GameManager manager = Level();

        Assert.Equal("Lives: 3", manager.livesText.text);
        Assert.Equal("Score: 0", manager.scoreText.text);
        // The shown number drops with elapsed seconds: 99 after the first frame, and 94 after 5.1
        // seconds more.
        Assert.Equal("99", manager.timeText.text);
        Play.Seconds(4.9f);
        // The start hint is still on after 4.9 seconds and gone 0.2 seconds later, so it lasts
        // about five seconds.
        Assert.True(manager.startText.enabled);
        Assert.StartsWith("Press R", manager.startText.text);
        Play.Seconds(0.2f);
        Assert.False(manager.startText.enabled);
        Assert.Equal("94", manager.timeText.text);
    }

    [Fact]
    public void TimeUpRollsBackScoreRestoresLivesAndRespawns()
    {
        GameManager manager = Level();
        // Score is added and a life is lost first, so the time-up can be seen undoing both.
        manager.UpdateScore(300);
        Program.Touch("KillFloor");
        GameObject.FindWithTag("Player").transform.position = new Vector3(3, 0, 0);
        // A timer just above zero runs out within the next 1/60-second frame.
        manager.timer = 0.01f;

        Host.Step(1 / 60f);

        Assert.Equal("Time is up!", manager.startText.text);
        Assert.Equal("Score: 0", manager.scoreText.text);
        Assert.Equal("Lives: 3", manager.livesText.text);
        // Time-up puts the player back at the start point and the timer back to about 100.
        Assert.Equal(new Vector3(-15, 0, 0), PlayerAt);
        Assert.Equal(100, manager.timer, 0.1);
    }

    [Fact]
    public void CheckpointsToggleWithRAndTRespawnsAtTheTouchedFlag()
    {
        GameManager manager = Level();
        SkinnedMeshRenderer flag = GameObject.FindWithTag("flag").GetComponent<SkinnedMeshRenderer>();
        // With checkpoints off, the flag's renderer is off after a touch.
        Program.Touch("flag");
        Assert.False(flag.enabled);

        // R turns checkpoints on and writes the notice into the lives text. A flag touched now
        // shows, and T moves the player to it at x 20.
        Play.Press("r");
        Assert.Equal("Checkpoints enabled", manager.livesText.text);
        Program.Touch("flag");
        Assert.True(flag.enabled);
        Play.Press("t");
        Assert.Equal(new Vector3(20, 0, 0), PlayerAt);

        // A second R hides the flag, moves lastCheckPoint back to the start and restores the lives
        // text. The test still expects the player at x 20 half a second after T.
        Play.Press("r");
        Assert.False(flag.enabled);
        Assert.Equal(new Vector3(-15, 0, 0), manager.lastCheckPoint);
        Assert.Equal("Lives: 3", manager.livesText.text);
        Play.Press("t");
        Play.Seconds(0.5f);
        Assert.Equal(new Vector3(20, 0, 0), PlayerAt);
    }

    [Fact]
    public void PickupsAddALifeAndKnivesAndAResetPutsThemBack()
    {
        GameManager manager = Level();
        Text knives = GameObject.FindWithTag("Player").GetComponent<PlayerMove>().knifeText;

        // Each pickup plays the power-up sound and moves 100 units along x out of play: the heart
        // from 5 to 105 and the knife from 8 to 108.
        Program.Touch("heart");
        Program.Touch("knife");
        Assert.Equal("Lives: 4", manager.livesText.text);
        Assert.Equal("Knives: 10", knives.text);
        Assert.Equal(105, manager.heart.transform.position.x);
        Assert.Equal(108, manager.knifePU.transform.position.x);
        Assert.Equal(2, Play.Sounds().FindAll(name => name == "PowerUpSound(Clone)").Count);

        // R then T puts lives, knives and both pickups back to their starting values.
        Play.Press("r");
        Play.Press("t");
        Assert.Equal("Lives: 3", manager.livesText.text);
        Assert.Equal("Knives: 5", knives.text);
        Assert.Equal(new Vector3(5, 1, 0), manager.heart.transform.position);
        Assert.Equal(new Vector3(8, 1, 0), manager.knifePU.transform.position);
    }

    [Fact]
    public void SideHitsCostALifeWithABlinkAndTheLastOneResetsTheLevel()
    {
        GameManager manager = Level();
        GameObject player = GameObject.FindWithTag("Player");
        GameObject enemy = GameObject.FindWithTag("Enemy");
        manager.UpdateScore(100);

        // Two side hits in a row cost one life, since the second lands during the blink the first
        // one starts.
        Play.Hit(player, enemy, new Vector3(1, 0, 0));
        Play.Hit(player, enemy, new Vector3(1, 0, 0));
        Host.Step(1 / 60f);
        Assert.Equal("Lives: 2", manager.livesText.text);
        Assert.Contains("OofSound(Clone)", Play.Sounds());
        Assert.False(player.GetComponent<SpriteRenderer>().enabled);
        // The hit knocks the player up and away from the start point at x -15.
        Assert.True(PlayerAt.x > -15 && PlayerAt.y > 0);

        // The blink is over after a second. Two more hits a second apart take the last two lives,
        // and losing the last one restores 3 lives, a score of 0 and the start position.
        Play.Seconds(1);
        Assert.True(player.GetComponent<SpriteRenderer>().enabled);
        Play.Hit(player, enemy, new Vector3(1, 0, 0));
        Play.Seconds(1);
        Play.Hit(player, enemy, new Vector3(1, 0, 0));
        Assert.Equal("Lives: 3", manager.livesText.text);
        Assert.Equal("Score: 0", manager.scoreText.text);
        Assert.Equal(new Vector3(-15, 0, 0), PlayerAt);
    }

    [Fact]
    public void KillFloorCostsALifeAndRespawns()
    {
        GameManager manager = Level();
        // The player is placed below the floor so the respawn move to (-15, 0, 0) is visible.
        GameObject.FindWithTag("Player").transform.position = new Vector3(3, -8, 0);

        Program.Touch("KillFloor");

        Assert.Equal("Lives: 2", manager.livesText.text);
        Assert.Equal(new Vector3(-15, 0, 0), PlayerAt);
        Assert.Contains("DeathSound(Clone)", Play.Sounds());
    }

    [Fact]
    public void TeleportRerunsStartWrapAndLoadsLevel2()
    {
        GameManager manager = Level();
        // A life is lost first, so the teleport can be seen restoring lives and the timer at once,
        // one frame before Level2 loads.
        Program.Touch("KillFloor");
        Play.Seconds(2);

        Program.Touch("teleport");
        Assert.Equal("Lives: 3", manager.livesText.text);
        Assert.Equal(100, manager.timer);
        Host.Step(1 / 60f);

        // In Level2 nothing is tagged as the player, yet a GameManager singleton exists.
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.False(GameObject.FindWithTag("Player"));
        Assert.True(GameManager.S);
    }

    [Fact]
    public void NextLevelLoadsLevel2WhenTheControllerEntersItOrARigidbodyHitsIt()
    {
        // Each path runs on a fresh level: a CharacterController entering the exit's trigger, and
        // a collision from the player object.
        foreach (bool controller in new[] { true, false })
        {
            Level();
            GameObject player = GameObject.FindWithTag("Player");
            GameObject exit = new GameObject("NextLevel");
            exit.AddComponent<NextLevel>();

            if (controller)
            {
                exit.SendMessage("OnTriggerEnter", player.GetComponent<CharacterController>());
            }
            else
            {
                exit.SendMessage("OnCollisionEnter", new Collision(player));
            }
            Host.Step(1 / 60f);

            Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void WinShowsTheHiddenWinTextWhichChangesColourEveryTwoSeconds()
    {
        GameManager manager = Level();
        Assert.False(manager.winText.enabled);
        Play.Seconds(1);
        // Before the win, the hidden win text still has the default colour and has not started
        // cycling.
        Assert.Equal(default(Color), manager.winText.color);

        Program.Touch("WIN");
        Play.Seconds(1.1f);

        Assert.True(manager.winText.enabled);
        Color shown = manager.winText.color;
        // Each channel is rounded, so a colour that is not exactly red, yellow or blue still
        // passes if it is near one of them.
        Color start = new Color(System.MathF.Round(shown.r), System.MathF.Round(shown.g), System.MathF.Round(shown.b));
        Assert.Contains(start, new[] { Color.red, Color.yellow, Color.blue });
    }

    [Fact]
    public void SpawnPlayerPlacesOneCopyAtTheCheckpointThatGameManagerMoves()
    {
        // The template is a disabled player set in the Inspector, or an unset field and the scene's player.
        foreach (bool assigned in new[] { true, false })
        {
            // No frame runs here, so the spawn settings below take effect on the first frame.
            SampleScene.Create();
            GameObject template = GameManager.S.player;
            template.transform.position = new Vector3(-30, 0, 0);
            if (assigned)
            {
                template.SetActive(false);
            }
            else
            {
                GameManager.S.player = null;
            }
            GameManager.S.spawnPlayer = true;
            GameManager.S.lastCheckPoint = new Vector3(3, 0, 0);

            // That frame spawns a copy at lastCheckPoint (3, 0, 0). The copy becomes
            // GameManager.S.player and is the only object tagged as the player.
            Host.Step(1 / 60f);
            GameObject spawned = GameManager.S.player;
            Assert.NotSame(template, spawned);
            Assert.Same(spawned, Assert.Single(GameObject.FindGameObjectsWithTag("Player")));
            Assert.Equal(new Vector3(3, 0, 0), spawned.transform.position);

            // The kill-floor respawn moves the copy to the start at x -15, while the template
            // keeps its x of -30.
            Program.Touch("KillFloor");
            Assert.Equal(new Vector3(-15, 0, 0), spawned.transform.position);
            Assert.Equal(new Vector3(-30, 0, 0), template.transform.position);
        }
    }
}
