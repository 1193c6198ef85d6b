using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
    [Fact]
    public void HudShowsLivesScoreAndCountingTime()
    {
        Host.Clear("SampleScene");
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<CharacterController>();
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.livesText = manager.gameObject.AddComponent<Text>();
        manager.startText = new GameObject("StartText").AddComponent<Text>();
        manager.scoreText = new GameObject("ScoreText").AddComponent<Text>();
        manager.timeText = new GameObject("TimeText").AddComponent<Text>();
        manager.heart = new GameObject("Heart") { tag = "heart" };
        manager.knifePU = new GameObject("KnifePU") { tag = "knife" };
        manager.player = player;

        for (int i = 0; i < 90; i++)
        {
            Host.Step(1 / 60f);
        }

        Assert.Equal("Lives: 3", manager.livesText.text);
        Assert.Equal("Score: 0", manager.scoreText.text);
        Assert.Equal("98", manager.timeText.text);
    }
}
