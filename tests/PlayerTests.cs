/*
 * Exercises PlayerMove and KnifeMove on the first level: running, jumping, steering in the air,
 * bumping platforms, throwing knives and what a knife does on each kind of contact. Player
 * rebuilds the sample scene, runs one frame and returns the tagged player. Input goes through
 * Host.SetAxis, Host.Hold and Play.Press, and time through Play.Seconds at sixty frames a second.
 * Expected positions count from the player's start at x -15, y 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// PlayerMove and KnifeMove on the example's first level.
/// </summary>
public class PlayerTests
{
    private static GameObject Player()
    {
        SampleScene.Create();
        Host.Step(1 / 60f);
        return GameObject.FindWithTag("Player");
    }

    /// <summary>
    /// Returns the last knife-tagged object the search gives, which the tests treat as the knife
    /// just thrown.
    /// </summary>
    private static GameObject LastKnife() => GameObject.FindGameObjectsWithTag("knife").Last();

    [Fact]
    public void OnTheGroundTheAxisRunsAtSpeedAndTurnsTheSprite()
    {
        GameObject player = Player();

        Host.SetAxis("Horizontal", -1);
        Play.Seconds(0.5f);

        // Half a second at axis -1 moves the player from -15 to -18, a run speed of 6 units a
        // second. The sprite flips to face left and Speed reads 1.
        Assert.Equal(-18, player.transform.position.x, 0.01);
        Assert.Equal(0, player.transform.position.y);
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(1, player.GetComponent<Animator>().GetFloat("Speed"));
    }

    [Fact]
    public void JumpAndScrollWheelLiftThePlayerWithTheJumpSound()
    {
        GameObject player = Player();
        Play.Press("Jump");
        Play.Seconds(0.3f);
        // Eighteen frames after the jump the player is above 1.4, and 36 frames later it is back
        // on the ground at y 0.
        Assert.True(player.transform.position.y > 1.4f);
        Assert.Contains("JumpSound(Clone)", Play.Sounds());
        Play.Seconds(0.6f);
        Assert.Equal(0, player.transform.position.y);

        // The scroll wheel axis also lifts the player within one frame.
        Host.SetAxis("Mouse ScrollWheel", -1);
        Host.Step(1 / 60f);
        Assert.True(player.transform.position.y > 0);
    }

    [Fact]
    public void InTheAirSteeringAddsALittleAndIsClamped()
    {
        GameObject player = Player();
        CharacterController controller = player.GetComponent<CharacterController>();
        Play.Press("Jump");
        Host.SetAxis("Horizontal", 1);
        Play.Seconds(1 / 6f);
        // Ten frames of steering in the air reach only 0.7 on x, far below the ground speed of 6.
        Assert.Equal(0.7, controller.velocity.x, 0.01);

        Play.Seconds(1);
        Host.Hold("Jump");
        Play.Seconds(0.2f);
        // After more steering, x speed sits at 6, so steering in the air is capped at the run
        // speed.
        Assert.Equal(6, controller.velocity.x, 0.01);
    }

    [Fact]
    public void HittingAPlatformFromBelowStopsTheRise()
    {
        GameObject player = Player();
        Play.Press("Jump");
        Host.Step(1 / 60f);
        GameObject platform = new GameObject("Platform") { tag = "Platforms" };

        // A Platforms-tagged hit with a downward normal while rising makes the vertical speed
        // negative on the next frame.
        player.SendMessage("OnControllerColliderHit", new ControllerColliderHit(platform, new Vector3(0, -1, 0), Vector3.up));
        Host.Step(1 / 60f);

        Assert.True(player.GetComponent<CharacterController>().velocity.y < 0);
    }

    [Fact]
    public void RightMouseThrowsOneKnifeTheWayThePlayerFacesEveryHalfSecond()
    {
        GameObject player = Player();
        PlayerMove move = player.GetComponent<PlayerMove>();

        // The first throw puts a knife about 0.8 in front of the player at -15, moving at 6 on x,
        // and leaves 4 of 5 knives. A second press right away throws nothing.
        Play.Press("mouse 1");
        GameObject knife = LastKnife();
        Assert.Equal(-14.2f, knife.transform.position.x, 0.2);
        Assert.Equal(6, knife.GetComponent<Rigidbody>().velocity.x);
        Assert.Equal("Knives: 4", move.knifeText.text);
        Play.Press("mouse 1");
        Assert.Equal("Knives: 4", move.knifeText.text);

        // After the half-second wait, turning the sprite to face left throws at -6, from about 0.8
        // on the other side.
        Play.Seconds(0.5f);
        player.GetComponent<SpriteRenderer>().flipX = true;
        Play.Press("mouse 1");
        Assert.Equal(-6, LastKnife().GetComponent<Rigidbody>().velocity.x);
        Assert.Equal(-15.8f, LastKnife().transform.position.x, 0.2);
        Assert.Equal("Knives: 3", move.knifeText.text);

        // Ten seconds later the first knife is gone. With the count at zero, a press adds no knife
        // and one knife-tagged object remains.
        Play.Seconds(10);
        Assert.False(knife);
        move.numKnives = 0;
        Play.Press("mouse 1");
        Assert.Single(GameObject.FindGameObjectsWithTag("knife"));
    }

    [Fact]
    public void KnivesRemoveEnemiesAndWarriorsForPointsAndStopOnAnythingButThePlayerOrAKnife()
    {
        Player();
        // Five copies of the player's knife prefab each get one collision, matched by index to the
        // targets below.
        GameObject[] knives = Enumerable.Range(0, 5).Select(_ => Object.Instantiate(LastKnifePrefab())).ToArray();
        string[] targets = { "Enemy", "Warrior", "Player", "knife", "StartBlock" };
        for (int i = 0; i < targets.Length; i++)
        {
            knives[i].SendMessage("OnCollisionEnter", new Collision(GameObject.FindWithTag(targets[i])));
        }
        Host.Step(1 / 60f);

        // Enemy and warrior are removed for 300 points in all, each with a knife-hit sound. Their
        // knives and the StartBlock one are destroyed, while the knives touching the player or
        // another knife stay.
        Assert.False(GameObject.FindWithTag("Enemy"));
        Assert.False(GameObject.FindWithTag("Warrior"));
        Assert.Equal("Score: 300", GameManager.S.scoreText.text);
        Assert.Equal(2, Play.Sounds().FindAll(name => name == "KnifeHitSound(Clone)").Count);
        Assert.Equal(new[] { false, false, true, true, false }, knives.Select(knife => (bool)knife));
    }

    private static GameObject LastKnifePrefab() => GameObject.FindWithTag("Player").GetComponent<PlayerMove>().knife;
}
