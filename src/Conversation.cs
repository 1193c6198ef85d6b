/*
 * Shows three lines of dialogue in turn. Start hides all three and starts Texts, which shows each
 * line for its own time; the first line gets the player's name put in front of it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Conversation : MonoBehaviour
{
    Animator animator;
    public float moveTime;
    private Rigidbody rb;
    public Text text1;
    public Text text2;
    public Text text3;
    public string name;
    public float time1;
    public float time2;
    public float time3;

    public IEnumerator Texts()
    {
        text1.enabled = true;
        // The name goes in front of whatever text1 already holds, so each run of Texts adds it
        // again.
        text1.text = name + text1.text;
        yield return new WaitForSeconds(time1);
        text1.enabled = false;
        text2.enabled = true;
        // For example, with time1 3, time2 2 and time3 4, the lines end at 3, 5 and 9 seconds.
        yield return new WaitForSeconds(time2);
        text2.enabled = false;
        text3.enabled = true;
        yield return new WaitForSeconds(time3);
        text3.enabled = false;
    }
    // Start is called before the first frame update
    void Start()
    {
        name = GetNameScript.name;
        text1.enabled = false;
        text2.enabled = false;
        text3.enabled = false;
        StartCoroutine(Texts());
    }
}
