using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class VideoPlayerScript : MonoBehaviour
{
    Animator animator;
    public float moveTime;
    Rigidbody rb;
    public float textTime = 10f;
    public GameObject textManager;
    public GameObject raceCar;
    bool move = false;

    /// <summary>
    /// Runs the whole intro in order: walk for moveTime, stop, show text, wait textTime, spawn car,
    /// speed up, fade, princess leaves, then load the level. That is about moveTime + textTime + 9
    /// seconds in total.
    /// </summary>
    public IEnumerator CancelWalk(){

        yield return new WaitForSeconds(moveTime);

        // stop walking
        rb.velocity = new Vector3(0, 0, 0);
        animator.SetBool("TitleMove", false);

        // start text sequence
        Instantiate(textManager);

        // after about 10 seconds, spin out
        yield return new WaitForSeconds(textTime);

        // start the car turning
        Instantiate(raceCar);
        // start the princess moving in that direction
        move = true;

        // change animation state and start to drive away
        animator.SetBool("TitleMove", true);

        // wait a little longer for the car to drive a way
        yield return new WaitForSeconds(4f);

        BroadcastMessage("FadeOut");
        PrincessMove.S.Leave();

        yield return new WaitForSeconds(5f);

        SceneManager.LoadScene("SampleScene");
    }

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        animator.SetBool("TitleMove", true);
        rb.velocity = new Vector3(4, 0, 0);
        StartCoroutine(CancelWalk());
    }

    void Update(){
        if (move){
            // Adds 20 units/s of x-velocity every second once move is set. It is never cleared
            // before the scene loads.
            rb.velocity += new Vector3(20 * Time.deltaTime, 0, 0);
        }
    }
}
