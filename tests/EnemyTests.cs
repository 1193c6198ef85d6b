/*
 * Drives the first level's enemy and warrior through scripted contacts and frames, then checks
 * their walking, stomps, side hits, score, lives and the sounds SoundManager spawns. Each test
 * rebuilds the scene through Walker. Contacts go through Play.Enter and Play.Hit, which send
 * trigger and controller-hit messages straight to the target. Time passes through Play.Seconds at
 * sixty frames a second. A played sound shows up as a cloned prefab name among SoundManager's
 * children.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// EnemyScript, WarriorScript and SoundManager on the example's first level.
/// </summary>
public class EnemyTests
{
    /// <summary>
    /// Contact normals for Play.Hit: pointing down for a hit from above (a stomp), and along
    /// negative x for a hit from the side.
    /// </summary>
    private static readonly Vector3 FromAbove = new Vector3(0, -1, 0);
    private static readonly Vector3 FromTheSide = new Vector3(-1, 0, 0);

    /// <summary>
    /// Runs one frame so the scene's start-up has happened before the tag lookup, then returns the
    /// object found with that tag.
    /// </summary>
    private static GameObject Walker(string tag)
    {
        SampleScene.Create();
        Host.Step(1 / 60f);
        return GameObject.FindWithTag(tag);
    }

    [Fact]
    public void EnemyWaitsForTheCameraLeadWallThenWalksAndTurnsAround()
    {
        GameObject enemy = Walker("Enemy");
        // Until it touches a CameraLeadWall the enemy stays at its starting x of 12 for a full
        // second.
        Play.Seconds(1);
        Assert.Equal(12, enemy.transform.position.x);

        Play.Enter(enemy, "CameraLeadWall");
        Play.Seconds(1);
        // One second after the wall contact it is at x 10, so it walks left at about 2 units a
        // second with the sprite unflipped.
        Assert.Equal(10, enemy.transform.position.x, 0.05);
        Assert.False(enemy.GetComponent<SpriteRenderer>().flipX);

        Play.Enter(enemy, "TurnAround");
        Play.Seconds(1);
        // After TurnAround it walks back from 10 to 12 in one second, with the sprite flipped.
        Assert.Equal(12, enemy.transform.position.x, 0.05);
        Assert.True(enemy.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void StompedEnemyScoresBlinksHidesAndAResetWakesIt()
    {
        GameObject enemy = Walker("Enemy");
        GameObject player = GameObject.FindWithTag("Player");
        Play.Enter(enemy, "CameraLeadWall");
        Play.Press("Jump");
        Play.Seconds(0.5f);

        // The enemy gets the hit with the player as the other object and a downward normal, which
        // counts as a stomp.
        Play.Hit(enemy, player, FromAbove);
        Host.Step(1 / 60f);
        Assert.Equal("Score: 100", GameManager.S.scoreText.text);
        Assert.Contains("BonkSound(Clone)", Play.Sounds());
        Assert.False(enemy.GetComponent<EnemyScript>().isActive);
        Assert.False(enemy.GetComponent<SpriteRenderer>().enabled);
        Assert.True(player.GetComponent<CharacterController>().velocity.y > 0);
        // After 78 more frames the enemy is still hidden and its controller is off, so the stomp
        // leaves it out of play.
        Play.Seconds(1.3f);
        Assert.False(enemy.GetComponent<SpriteRenderer>().enabled);
        Assert.False(enemy.GetComponent<CharacterController>().enabled);

        // The kill floor resets the level, and within 0.3 seconds the stomped enemy is active,
        // visible and collidable again.
        Program.Touch("KillFloor");
        Play.Seconds(0.3f);
        Assert.True(enemy.GetComponent<EnemyScript>().isActive);
        Assert.True(enemy.GetComponent<SpriteRenderer>().enabled);
        Assert.True(enemy.GetComponent<CharacterController>().enabled);
    }

    [Fact]
    public void ARecoilingPlayerCannotStomp()
    {
        GameObject enemy = Walker("Enemy");
        GameObject player = GameObject.FindWithTag("Player");
        // The enemy hits the player from the side first, which puts the player into recoil. The
        // stomp that follows scores nothing and leaves the enemy's controller on.
        Play.Hit(player, enemy, FromTheSide);

        Play.Hit(enemy, player, FromAbove);

        Assert.Equal("Score: 0", GameManager.S.scoreText.text);
        Assert.True(enemy.GetComponent<CharacterController>().enabled);
    }

    [Fact]
    public void EnemyRunningIntoThePlayerCostsALifeWithTheLizardSound()
    {
        GameObject enemy = Walker("Enemy");

        Play.Hit(enemy, GameObject.FindWithTag("Player"), FromTheSide);

        Assert.Equal("Lives: 2", GameManager.S.livesText.text);
        Assert.Contains("LizardSound(Clone)", Play.Sounds());
    }

    [Fact]
    public void WarriorAttacksOnASideHitAndStandsStillMeanwhile()
    {
        GameObject warrior = Walker("Warrior");
        Animator animator = warrior.GetComponent<Animator>();
        Play.Enter(warrior, "CameraLeadWall");
        Play.Seconds(0.5f);

        // The x is read right after the side hit starts the attack, to check that the warrior
        // stays put.
        Play.Hit(warrior, GameObject.FindWithTag("Player"), FromTheSide);
        float x = warrior.transform.position.x;
        Play.Seconds(0.45f);
        Assert.True(animator.GetBool("isAttacking"));
        Assert.Equal(x, warrior.transform.position.x);
        Assert.Equal("Lives: 2", GameManager.S.livesText.text);
        Assert.Contains("AttackSound(Clone)", Play.Sounds());

        // Six more frames (33 in all) clear the flag, so the attack lasts between 0.45 and 0.55
        // seconds. Afterwards the warrior walks left again.
        Play.Seconds(0.1f);
        Assert.False(animator.GetBool("isAttacking"));
        Play.Seconds(0.5f);
        Assert.True(warrior.transform.position.x < x);
    }

    [Fact]
    public void StompedWarriorScores200AndHides()
    {
        GameObject warrior = Walker("Warrior");

        // A warrior stomp is worth 200, against 100 for an enemy.
        Play.Hit(warrior, GameObject.FindWithTag("Player"), FromAbove);
        Play.Seconds(1.3f);

        Assert.Equal("Score: 200", GameManager.S.scoreText.text);
        Assert.False(warrior.GetComponent<SpriteRenderer>().enabled);
        Assert.False(warrior.GetComponent<WarriorScript>().isActive);
    }

    [Fact]
    public void EachSoundPlaysACopyOfItsPrefabForTenSecondsAndAnEmptySlotNone()
    {
        Walker("Enemy");
        SoundManager sounds = SoundManager.S;
        // With the oof slot empty, SoundOof plays nothing, so seven of the eight calls leave a
        // clone, in call order.
        sounds.oof = null;

        sounds.SoundAttack();
        sounds.SoundDeath();
        sounds.SoundLizard();
        sounds.SoundBonk();
        sounds.SoundOof();
        sounds.SoundJump();
        sounds.SoundKnifeHit();
        sounds.SoundPowerUp();

        Assert.Equal(
            new[] { "AttackSound(Clone)", "DeathSound(Clone)", "LizardSound(Clone)", "BonkSound(Clone)", "JumpSound(Clone)", "KnifeHitSound(Clone)", "PowerUpSound(Clone)" },
            Play.Sounds());
        // All seven clones remain 594 frames after the calls, and 12 frames later every one is
        // gone, so each lasts about ten seconds.
        Play.Seconds(9.9f);
        Assert.Equal(7, Play.Sounds().Count);
        Play.Seconds(0.2f);
        Assert.Empty(Play.Sounds());
    }
}
