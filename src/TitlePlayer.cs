using UnityEngine;

public class TitlePlayer : MonoBehaviour
{
    private Animator animator;
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void TitleScreenMove()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        // The speed field scales a base of 4 units per second.
        rb.velocity = new Vector3(4 * speed, 0, 0);
        animator.SetBool("TitleMove", true);
    }
}
