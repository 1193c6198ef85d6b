using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Chapter 29 from Game Development with C# and Unity 2021 covers CharacterControllers.
/// There is a section on a 3rd person and first person character controller available to study.
/// I used the 3rd person component for this assignment. So the player is side view.
/// 
/// The approach to CharacterControllers is formal and well considered.
/// 
/// Remember to add a "Player" tag onto the Inspector of the CharacterController for 
/// other scripts that loop through player tags, such as collision enter functions.
/// If you need to clean up tags, Unity provides a simple way to find any unused tags.
/// </summary>

public class PlayerMove : MonoBehaviour
{
    /// <summary>
    /// Side-view player moved by a CharacterController: runs, jumps, throws knives, recoils when
    /// hit and reacts to trigger tags.
    /// </summary>
    public float speed = 6.0f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;
    private Vector3 moveDirection = Vector3.zero;
    private CharacterController characterController;
    private Animator animator;
    public float timeBetweenThrows = 0.5f;
    public Text knifeText;
    public int startKnives = 5;
    public int numKnives = 5;
    private bool iAmOnASlope = false;
    private bool isRecoiling = false;
    public GameObject knife;
    private bool throwing = false;
    private SpriteRenderer renderer;
    private Rigidbody rbThis;

    void Awake()
    {
        this.gameObject.SetActive(true);
    }

    // Start is called before the first frame update
    void Start()
    {
        characterController = GetComponent<CharacterController>();
        animator = GetComponent<Animator>();
        renderer = GetComponent<SpriteRenderer>();
        knifeText.enabled = true;
        numKnives = startKnives;
        knifeText.text = "Knives: " + numKnives;
    }

    public void AddKnives()
    {
        numKnives += 5;
        knifeText.text = "Knives: " + numKnives;
    }

    public void TitleScreenMove()
    {
        rbThis = GetComponent<Rigidbody>();
        rbThis.velocity = new Vector3(4, 0, 0);
        animator.SetBool("TitleMove", true);
    }
    /// <summary>
    /// Throws one knife the way the sprite faces, spends one, and blocks another throw for
    /// timeBetweenThrows seconds.
    /// </summary>
    public IEnumerator Throwing()
    {
        throwing = true;
        animator.SetBool("Throwing", throwing);
        // The knife appears 0.8 units in front so it does not start inside the player.
        Vector3 position = new Vector3(0.8f, 0, 0);
        if (renderer.flipX == true)
        {
            position.x = position.x * -1;
        }
        GameObject temp = Instantiate(knife, transform.position + position, Quaternion.identity);
        numKnives--;
        knifeText.text = "Knives: " + numKnives;
        Rigidbody rb = temp.GetComponent<Rigidbody>();
        if (renderer.flipX == true)
        {
            rb.velocity = new Vector3(-speed, 0, 0);
        } else
        {
            rb.velocity = new Vector3(speed, 0, 0);
        }
        // A knife that hits nothing is removed after ten seconds.
        Destroy(temp, 10.0f);
        yield return new WaitForSeconds(timeBetweenThrows);
        throwing = false;
        animator.SetBool("Throwing", throwing);
    }
    // Update is called once per frame
    void Update()
    {
        characterController.enabled = true;
        if (Input.GetMouseButtonDown(1) && !throwing && numKnives > 0)
        {
            StartCoroutine(Throwing());
        }

        animator.SetFloat("absSpeed", characterController.velocity.magnitude);

        // spriteRenderer bug fix from 6-24-14 update
        if (transform.position.z != 0.0f) // fix for Character Controller moving on Z-axis bug
        {
            Debug.Log("Player Position Error");
            characterController.enabled = false;
            transform.position = new Vector3(transform.position.x, transform.position.y, 0);
            characterController.enabled = true;
        }

        // Input sets the move only on the ground and outside recoil; in the air or while recoiling
        // the old move carries on.
        if (characterController.isGrounded && !isRecoiling)
        {
            animator.SetBool("Grounded", true);
            animator.SetFloat("Speed", Mathf.Abs(Input.GetAxis("Horizontal")));
            moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, 0);
            moveDirection *= speed;
            if (iAmOnASlope)
            {
                // Pushes down on slopes so the controller stays grounded instead of leaving the
                // ground on a downhill.
                moveDirection.y = -10;
            }
            // to change this video example to use a Character Controller instead of a Rigidbody, I
            // made the Jump key more relaxed by testing for a mouse scrollwheel up event
            // in addition to the Jump key.

            // Check out Lecture 03: Jump Mechanics in Starting Assets in the course materials
            // for a well implemented jump from a grounded state.
            if (Input.GetButton("Jump") || Input.GetAxis("Mouse ScrollWheel") < 0)
            {
                SoundManager.S.SoundJump();
                moveDirection.y = jumpSpeed;
            }
        }
        else // 3 steps to air movement 1) state to anim controller 2) left/right air movement 3) left/right air limits
        {
            animator.SetBool("Grounded", false); // 1 anim controller
            // Air steering adds 0.07 of the input per frame, clamped to the ground speed.
            moveDirection.x += Input.GetAxis("Horizontal") * 0.07f; // 2 x air movement
            moveDirection.x = Mathf.Clamp(moveDirection.x, -speed, speed); // 3 jump limit
        }

        // Make the player face left or right.
        if (characterController.velocity.x > 0.01f && renderer.flipX == true)
        {
            renderer.flipX = false;
        }
        else if (characterController.velocity.x < -0.01f && renderer.flipX == false)
        {
            renderer.flipX = true;
        }

        // Gravity builds up in moveDirection.y each frame, so a jump of 8 with gravity 20 tops out
        // after 0.4 seconds.
        moveDirection.y -= gravity * Time.deltaTime; // applying this to y first speeds up input acceleration
        characterController.Move(moveDirection * Time.deltaTime); // Move interacts with collisions and speed
    }

    public void ResetKnives()
    {
        numKnives = startKnives;
        knifeText.text = "Knives: " + numKnives;
    }

    // Look for collisions inside the walls that have alsso been manually tagged with
    // the Slope tag
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Slope")
        {
            iAmOnASlope = true;
        }
        if (other.gameObject.tag == "KillFloor")
        {
            // Falling on the kill floor costs a life and always respawns, even with lives left.
            GameManager.S.lives -= 1;
            GameManager.S.Reset();
        }
        if (other.gameObject.tag == "flag" && GameManager.S.enableCheckpoints == true)
        {
            GameManager.S.lastCheckPoint = other.transform.position;
            GameManager.S.noCheckPoints = false;
            other.GetComponent<FlagScript>().RenderFlag();
        }
        if (other.gameObject.tag == "heart")
        {
            GameManager.S.AddLife();
        }
        if (other.gameObject.tag == "knife")
        {
            Debug.Log("hit  Knife");
            GameManager.S.AddKnives();
        }
        if (other.gameObject.tag == "teleport")
        {
            // StartWrap runs before the load, so it still works with this scene's UI references.
            GameManager.S.StartWrap();
            SceneManager.LoadScene("Level2");
        }
        if (other.gameObject.tag == "WIN")
        {
            GameManager.S.Win();
        }
    }

    // Switch off the flag when the player exits the wall.
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Slope")
        {
            iAmOnASlope = false;
        }
        Debug.Log("I left a slope");
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Hitting a platform from below stops upward speed so the player falls instead of
        // sticking.
        if (hit.normal.y < 0 && hit.transform.tag == "Platforms" && moveDirection.y > 0)
        {
            moveDirection.y = 0;
        }
        if (hit.transform.tag == "Enemy" && hit.normal.y <= 0.02)
        {
            PlayerIsHit(hit.normal.x);
        }
    }

    public void BouncePlayer()
    {
        moveDirection.y = 8.0f;
    }

    /// <summary>
    /// Takes a life and knocks the player back along xDirection; does nothing while recoiling, so
    /// one touch costs one life.
    /// </summary>
    public void PlayerIsHit(float xDirection)
    {

            if (!isRecoiling)
            {
                SoundManager.S.SoundOof();
                GameManager.S.lives -= 1;
                GameManager.S.livesText.text = "Lives: " + GameManager.S.lives;

                // At zero lives a reset brings lives back and rolls the score back to the level
                // start.
                if (GameManager.S.lives == 0) // Cobbled this part together from video 11, Checkpoint videos in game 3, Splash Mini  Mini Map assignment 14.1
                {
                    GameManager.S.Reset();
                }
                else
                {
                    StartCoroutine(PlayerRecoil());
                    moveDirection.x = 4.0f * xDirection;
                    moveDirection.y = 6.0f;
                }
            }
    }

    /// <summary>
    /// Blinks the sprite four times over one second; isRecoiling blocks input and further hits
    /// until it ends.
    /// </summary>
    public IEnumerator PlayerRecoil()
    {
        Debug.Log("Player Recoil Called");
        Renderer renderer = this.GetComponent<Renderer>();
        isRecoiling = true;
        for (int i = 0; i < 4; i++)
        {
            renderer.enabled = !renderer.enabled;
            yield return new WaitForSeconds(.25f);
        }
        isRecoiling = false;
    }

    public bool CanThePlayerHurtMe()
    {
        if (isRecoiling == true)
            return false;
        return true;
    }
}
