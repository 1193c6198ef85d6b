/*
 * Fires Animator triggers on the same object: each public method sets the trigger whose name
 * matches the method, and every frame copies the public speed onto the animator's playback speed.
 * Start must run first, because that is where animator is assigned.
 */
using UnityEngine;

public class Controller : MonoBehaviour
{
    public float speed = 1;
    Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        animator.speed = speed;
    }

    public void run()
    {
        animator.SetTrigger("run");
    }

    public void jump()
    {
        animator.SetTrigger("jump");
    }

    public void attack1()
    {
        animator.SetTrigger("attack1");
    }

    public void attack2()
    {
        animator.SetTrigger("attack2");
    }

    public void attack3()
    {
        animator.SetTrigger("attack3");
    }

    public void skill()
    {
        animator.SetTrigger("skill");
    }

}
