using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part for the first level: creates SampleScene's objects as the scene holds them, with
/// the tags, components and fields that its Inspector sets.
/// </summary>
public static class SampleScene
{
    public static void Create()
    {
        // Clear comes first: every GameObject made below enters the scene as it is built.
        Host.Clear("SampleScene");
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.livesText = Hud<AttachLivesToGameManager>("LivesText");
        manager.scoreText = Hud<AttachScoreToGameManager>("ScoreText");
        manager.startText = Hud<AttachStartToGameManager>("StartText");
        manager.timeText = Hud<AttachTimeToGameManager>("TimeText");
        manager.winText = Hud<AddWinToGameManager>("WinText");
        manager.winText.text = "You win!";
        // Pickup positions are where a reset puts them back; LevelTests expect (5, 1, 0) and (8,
        // 1, 0) after R and T.
        manager.heart = Trigger("heart", new Vector3(5, 1, 0));
        manager.heart.AddComponent<AttachHeartToGameManager>();
        manager.knifePU = Trigger("knife", new Vector3(8, 1, 0));
        manager.knifePU.AddComponent<AttachKnifePUToGameManager>();

        SoundManager sounds = new GameObject("SoundManager").AddComponent<SoundManager>();
        sounds.attack = Host.Prefab("AttackSound");
        sounds.death = Host.Prefab("DeathSound");
        sounds.lizard = Host.Prefab("LizardSound");
        sounds.bonk = Host.Prefab("BonkSound");
        sounds.oof = Host.Prefab("OofSound");
        sounds.jump = Host.Prefab("JumpSound");
        sounds.knifeHit = Host.Prefab("KnifeHitSound");
        sounds.powerUp = Host.Prefab("PowerUpSound");

        GameObject knife = Host.Prefab("Knife");
        knife.tag = "knife";
        knife.AddComponent<Rigidbody>();
        knife.AddComponent<Collider>();
        knife.AddComponent<KnifeMove>();

        // The player starts on StartBlock at x = -15, the first checkpoint and the respawn point
        // the tests expect.
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(-15, 0, 0);
        player.AddComponent<CharacterController>();
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        PlayerMove move = player.AddComponent<PlayerMove>();
        move.knife = knife;
        move.knifeText = Hud<AttachToPlayer>("KnifeText");
        // This scene player is also the template GameManager copies when spawnPlayer is set.
        manager.player = player;

        new GameObject("Main Camera").AddComponent<CameraScript>();
        Trigger("StartBlock", new Vector3(-15, 0, 0));
        GameObject flag = Trigger("flag", new Vector3(20, 0, 0));
        flag.AddComponent<FlagScript>();
        // Hidden until the flag is touched with checkpoints enabled by R.
        flag.AddComponent<SkinnedMeshRenderer>().enabled = false;
        Walker<EnemyScript>("Enemy", new Vector3(12, 0, 0));
        Walker<WarriorScript>("Warrior", new Vector3(30, 0, 0)).AddComponent<Animator>();
        Trigger("KillFloor", new Vector3(0, -10, 0));
        Trigger("teleport", new Vector3(40, 0, 0));
        Trigger("WIN", new Vector3(50, 0, 0));
    }

    /// <summary>
    /// Text is added before T, so the Attach script already finds it when AddComponent wakes T.
    /// </summary>
    private static Text Hud<T>(string name) where T : Component, new()
    {
        GameObject hud = new GameObject(name);
        Text text = hud.AddComponent<Text>();
        hud.AddComponent<T>();
        return text;
    }

    private static GameObject Trigger(string tag, Vector3 position)
    {
        // Name and tag are the same, and the tests look triggers up by tag.
        GameObject trigger = new GameObject(tag) { tag = tag };
        trigger.transform.position = position;
        trigger.AddComponent<Collider>();
        return trigger;
    }

    private static GameObject Walker<T>(string tag, Vector3 position) where T : Component, new()
    {
        GameObject walker = new GameObject(tag) { tag = tag };
        walker.transform.position = position;
        walker.AddComponent<CharacterController>();
        walker.AddComponent<SpriteRenderer>();
        walker.AddComponent<T>();
        return walker;
    }
}
