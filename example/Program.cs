using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part for the first level: each line of standard input is the player's input for
/// one frame of 1/60 s, or for N frames when it starts with a number N; after each line one line tells
/// what the scripts show.
/// </summary>
public static class Program
{
    private static readonly Dictionary<string, string> Keys = new Dictionary<string, string>
    {
        { "jump", "Jump" },
        { "throw", "mouse 1" },
        { "r", "r" },
        { "t", "t" },
    };

    public static void Main()
    {
        SampleScene.Create();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            int frames = 1;
            if (words.Count > 0 && int.TryParse(words[0], out int count))
            {
                frames = count;
                words.RemoveAt(0);
            }
            int touch = words.IndexOf("touch");
            if (touch >= 0 && touch + 1 < words.Count)
            {
                Touch(words[touch + 1]);
            }
            Host.SetAxis("Horizontal", (words.Contains("right") ? 1 : 0) - (words.Contains("left") ? 1 : 0));
            Host.Hold(words.Where(Keys.ContainsKey).Select(word => Keys[word]).ToArray());
            for (int i = 0; i < frames; i++)
            {
                Host.Step(1 / 60f);
            }
            Console.WriteLine(Status());
        }
    }

    /// <summary>
    /// Stands in for the physics engine's contact: the player enters the trigger of the object tagged so.
    /// </summary>
    public static void Touch(string tag)
    {
        GameObject player = GameObject.FindWithTag("Player");
        GameObject other = GameObject.FindWithTag(tag);
        if (player && other)
        {
            player.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
        }
        else
        {
            Console.Error.WriteLine("nothing to touch: " + tag);
        }
    }

    private static string Status()
    {
        GameManager manager = GameManager.S;
        GameObject player = GameObject.FindWithTag("Player");
        Text[] texts =
        {
            manager.timeText, manager.livesText, manager.scoreText,
            player ? player.GetComponent<PlayerMove>().knifeText : null, manager.startText, manager.winText,
        };
        IEnumerable<string> shown = texts.Where(text => text && text.enabled).Select(text => text.text);
        string where = player ? "at " + player.transform.position : "no player";
        return string.Join(" | ", shown.Append(where).Append(SceneManager.GetActiveScene().name));
    }
}
