using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests' side of the host: frames, contacts, and the sounds the SoundManager plays.
/// </summary>
public static class Play
{
    public static void Seconds(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
        {
            Host.Step(1 / 60f);
        }
    }

    /// <summary>
    /// Presses the key or button for one frame.
    /// </summary>
    public static void Press(string name)
    {
        Host.Hold(name);
        Host.Step(1 / 60f);
        Host.Hold();
    }

    /// <summary>
    /// The physics engine's contact: target enters the trigger of a new object with that tag.
    /// </summary>
    public static void Enter(GameObject target, string tag)
    {
        GameObject other = new GameObject(tag) { tag = tag };
        target.SendMessage("OnTriggerEnter", other.AddComponent<Collider>());
    }

    public static void Hit(GameObject target, GameObject other, Vector3 normal)
    {
        target.SendMessage("OnControllerColliderHit", new ControllerColliderHit(other, normal, Vector3.zero));
    }

    public static List<string> Sounds() =>
        Enumerable.Range(0, SoundManager.S.transform.childCount)
            .Select(i => SoundManager.S.transform.GetChild(i).gameObject.name).ToList();
}
