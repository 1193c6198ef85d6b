/*
 * Builds each non-level scene by hand and drives it with frames and button calls: the following
 * camera, the title menu and its music, the name screen feeding the opening conversation, the
 * opening movie's timed sequence, the tutorial hints and the animation controls. Host.Clear starts
 * an empty scene with the given name, so SceneManager reports that name until a script loads
 * another. Each test adds the objects, components and field values its scripts are given, and
 * frames run at sixty a second.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The other scenes' scripts, each scene made here as the host would: camera, title menu, name screen,
/// opening movie, tutorial and the animation controls.
/// </summary>
public class SceneTests
{
    /// <summary>
    /// Puts a Text on a new object, giving the scripts a text they can fill and turn on or off.
    /// </summary>
    private static Text NewText(string text = "")
    {
        Text created = new GameObject("Text").AddComponent<Text>();
        created.text = text;
        return created;
    }

    [Fact]
    public void CameraFindsALatePlayerAndFollowsItSmoothly()
    {
        Host.Clear("SampleScene");
        CameraScript camera = new GameObject("Main Camera").AddComponent<CameraScript>();
        // The camera runs one frame before any player exists, so it has to find the player on a
        // later frame.
        Host.Step(1 / 60f);
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(10, 4, 0);

        Host.Step(1 / 60f);
        // The first frame after the player appears moves the camera only a fraction of the way to
        // x 10. Three seconds later it sits at (10, 4).
        Assert.True(camera.transform.position.x is > 0 and < 1);
        Play.Seconds(3);

        Assert.Equal(10, camera.transform.position.x, 0.05);
        Assert.Equal(4, camera.transform.position.y, 0.05);
    }

    /// <summary>
    /// Wires the buttons to a title player with speed 1, alongside the title music, and runs one
    /// frame.
    /// </summary>
    private static ButtonManager TitleScreen()
    {
        Host.Clear("TitleScreen");
        new GameObject("TitleMusic").AddComponent<TitleMusicScript>();
        GameObject player = new GameObject("TitlePlayer");
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        player.AddComponent<TitlePlayer>().speed = 1;
        ButtonManager buttons = new GameObject("Buttons").AddComponent<ButtonManager>();
        buttons.player = player;
        Host.Step(1 / 60f);
        return buttons;
    }

    [Fact]
    public void StartWalksTheTitlePlayerThenLoadsTheNameScreenAndBlocksOtherButtons()
    {
        ButtonManager buttons = TitleScreen();

        // Start is pressed first, and the two presses right after it change nothing.
        buttons.btn_StartTheGame();
        buttons.btn_FirstLevel();
        buttons.btn_Credits();
        Play.Seconds(3.9f);
        Assert.Equal("TitleScreen", SceneManager.GetActiveScene().name);
        // In 3.9 seconds the title player walks 15.6 units (4 a second) with its move flag set,
        // and the scene has not changed yet.
        Assert.Equal(4 * 3.9, buttons.player.transform.position.x, 0.1);
        Assert.True(buttons.player.GetComponent<Animator>().GetBool("TitleMove"));
        Play.Seconds(0.2f);

        // The name screen loads between 3.9 and 4.1 seconds after Start. The title music survives
        // the load, and a second TitleMusicScript is destroyed within a frame.
        Assert.Equal("NameScreen", SceneManager.GetActiveScene().name);
        Assert.True(TitleMusicScript.S);
        GameObject second = new GameObject("TitleMusic");
        second.AddComponent<TitleMusicScript>();
        Host.Step(1 / 60f);
        Assert.False(second);
    }

    [Fact]
    public void EachButtonLoadsItsSceneAndOnlyGameAndMovieStopTheTitleMusic()
    {
        // Each entry gives the button, the scene it loads one frame later, and whether the title
        // music object still exists afterwards.
        var buttons = new (Action<ButtonManager> press, string scene, bool musicStays)[]
        {
            (b => b.btn_FirstLevel(), "SampleScene", false),
            (b => b.btn_Movie(), "Opening", false),
            (b => b.btn_Credits(), "CreditsScene", true),
            (b => b.btn_TitleScreen(), "TitleScreen", true),
            (b => b.btn_Tutorial(), "Tutorial", true),
        };
        foreach (var (press, scene, musicStays) in buttons)
        {
            // Each button gets a fresh title screen, so one press cannot affect the next.
            press(TitleScreen());
            Host.Step(1 / 60f);
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
            Assert.Equal(musicStays, (bool)TitleMusicScript.S);
        }
    }

    [Fact]
    public void TheTypedNameLeadsTheConversationWhoseLinesShowInTurn()
    {
        Host.Clear("NameScreen");
        // The typed name is placed in front of the first line of the opening conversation.
        new GameObject("Name").AddComponent<GetNameScript>().nameText = NewText("Ada");
        Host.Step(1 / 60f);
        Host.Clear("Opening");
        Conversation conversation = new GameObject("TextManager").AddComponent<Conversation>();
        conversation.text1 = NewText(", wake up!");
        conversation.text2 = NewText();
        conversation.text3 = NewText();
        (conversation.time1, conversation.time2, conversation.time3) = (1, 2, 3);

        Host.Step(1 / 60f);
        Assert.Equal("Ada, wake up!", conversation.text1.text);
        Assert.Equal(new[] { true, false, false }, Shown(conversation));
        Play.Seconds(1);
        Assert.Equal(new[] { false, true, false }, Shown(conversation));
        Play.Seconds(2);
        Assert.Equal(new[] { false, false, true }, Shown(conversation));
        Play.Seconds(3);
        Assert.Equal(new[] { false, false, false }, Shown(conversation));
    }

    private static bool[] Shown(Conversation c) => new[] { c.text1.enabled, c.text2.enabled, c.text3.enabled };

    [Fact]
    public void TheOpeningMoviePlaysInOrderThenLoadsTheFirstLevel()
    {
        Host.Clear("Opening");
        // Host.Prefab supplies the text manager and the race car that the movie refers to.
        GameObject textManager = Host.Prefab("TextManager");
        Conversation conversation = textManager.AddComponent<Conversation>();
        (conversation.text1, conversation.text2, conversation.text3) = (NewText(), NewText(), NewText());
        conversation.time1 = 5;
        GameObject raceCar = Host.Prefab("RaceCar");
        raceCar.tag = "raceCar";
        GameObject walker = new GameObject("Walker");
        Rigidbody body = walker.AddComponent<Rigidbody>();
        walker.AddComponent<Animator>();
        VideoPlayerScript movie = walker.AddComponent<VideoPlayerScript>();
        (movie.moveTime, movie.textTime, movie.textManager, movie.raceCar) = (1, 2, textManager, raceCar);
        GameObject lamp = new GameObject("Light");
        lamp.transform.parent = walker.transform;
        Light light = lamp.AddComponent<Light>();
        lamp.AddComponent<LightFadeIn>();
        PrincessMove princess = new GameObject("Princess").AddComponent<PrincessMove>();
        VideoMove view = new GameObject("Main Camera").AddComponent<VideoMove>();
        (view.timeTillMove, view.moveTime, view.xEnd) = (1, 2, 4);

        // At 0.5 seconds the walker moves at 4 and the camera has not started. By 1.1 seconds the
        // walker has stopped, its move flag is off and the first line shows.
        Play.Seconds(0.5f);
        Assert.Equal(4, body.velocity.x);
        Assert.Equal(0, view.transform.position.x);
        Play.Seconds(0.6f);
        Assert.Equal(0, body.velocity.x);
        Assert.False(walker.GetComponent<Animator>().GetBool("TitleMove"));
        Assert.True(conversation.text1.enabled);
        Assert.Equal(0.275, light.intensity, 0.01);
        // The camera waits 1 second, then covers 0 to xEnd 4 over moveTime 2, which is 2 units a
        // second, so at 1.1 seconds it is at 0.2.
        Assert.Equal(0.2, view.transform.position.x, 0.05);
        // By 3.6 seconds the race car has appeared, the walker runs at about 12, the camera has
        // reached 4, the light is at 0.9 and the princess is at z -5.4.
        Play.Seconds(2.5f);
        Assert.True(GameObject.FindWithTag("raceCar"));
        Assert.Equal(12, body.velocity.x, 0.5);
        Assert.Equal(4, view.transform.position.x, 0.1);
        Assert.Equal(0.9, light.intensity, 0.01);
        Assert.Equal(-5.4, princess.transform.position.z, 0.1);
        // The light reaches 1 and the princess z -7.5 by 5.6 seconds. By 7.6 seconds the light is
        // dimming and the princess is gone.
        Play.Seconds(2);
        Assert.Equal(1, light.intensity);
        Assert.Equal(-7.5, princess.transform.position.z, 0.05);
        Play.Seconds(2);
        Assert.True(light.intensity < 1);
        Assert.False(princess);
        // Counting all the waits (0.5, 0.6, 2.5, 2, 2 and 4.3), SampleScene loads between 11.9 and
        // 12.1 seconds.
        Play.Seconds(4.3f);
        Assert.Equal("Opening", SceneManager.GetActiveScene().name);
        Play.Seconds(0.2f);
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TutorialHintsFollowJumpsAndKnivesAndEscLeaves()
    {
        Host.Clear("Tutorial");
        new GameObject("SoundManager").AddComponent<SoundManager>();
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<CharacterController>();
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        PlayerMove move = player.AddComponent<PlayerMove>();
        (move.knifeText, move.startKnives, move.numKnives) = (NewText(), 0, 0);
        TutorialHelp help = new GameObject("Help").AddComponent<TutorialHelp>();
        (help.player, help.helpText) = (player, NewText());

        Host.Step(1 / 60f);
        // A jump brings the knife hint. A second jump and AddKnives bring the enemy warning, and
        // five seconds later the menu hint shows.
        Assert.Equal("Press Space To Jump", help.helpText.text);
        Play.Press("Jump");
        Assert.StartsWith("Grab the Knife", help.helpText.text);
        Play.Seconds(1);
        Play.Press("Jump");
        move.AddKnives();
        Host.Step(1 / 60f);
        Assert.StartsWith("Getting hit by enemies", help.helpText.text);
        Play.Seconds(5);
        Assert.Equal("Press Esc to return to menu", help.helpText.text);

        // Escape loads the title screen within the frame it is pressed.
        Play.Press("escape");
        Assert.Equal("TitleScreen", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AnimationControlsSetTheSpeedAndTriggers()
    {
        Host.Clear("Controls");
        GameObject dancer = new GameObject("Dancer");
        Animator animator = dancer.AddComponent<Animator>();
        Controller controller = dancer.AddComponent<Controller>();
        // The controller copies its speed to the animator on its first frame.
        controller.speed = 0.5f;
        Host.Step(1 / 60f);
        Assert.Equal(0.5f, animator.speed);

        // Each control method sets the animator bool of the same name.
        controller.run();
        controller.jump();
        controller.attack1();
        controller.attack2();
        controller.attack3();
        controller.skill();

        Assert.All(new[] { "run", "jump", "attack1", "attack2", "attack3", "skill" }, name => Assert.True(animator.GetBool(name)));
    }
}
