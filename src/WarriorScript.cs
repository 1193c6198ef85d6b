using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WarriorScript : MonoBehaviour
{
    public float speed = 2;
    public bool faceLeft = true;
    CharacterController controller;
    Vector3 moveDirection;
    SpriteRenderer renderer;
    Animator animator;
    bool isAttacking = false;
    public bool isActive = false;

    void Start()
    {
        controller = this.GetComponent<CharacterController>();
        renderer = this.GetComponent<SpriteRenderer>();
        animator = this.GetComponent<Animator>();
        renderer.flipX = true;
    }

    void Update()
    {
        // Handle z position, dude exists in only 2D
        Vector3 currentPosition = transform.position;
        // A CharacterController that is enabled can undo direct transform writes, so it is
        // disabled around the z reset to keep the enemy on the z = 0 plane.
        if (currentPosition.z != 0)
        {
            controller.enabled = false;
            currentPosition.z = 0.0f;
            transform.position = currentPosition;
            controller.enabled = true;
        }

        // Patrol starts only after touching a CameraLeadWall trigger, and it pauses while an
        // attack is playing.
        if (isActive && !isAttacking)
        {
            // Automatically move left or right depending on faceLeft
            if (faceLeft)
            {
                moveDirection = Vector3.left;
            } else
            {
                moveDirection = Vector3.right;
            }
            // Move our dude
            controller.SimpleMove(moveDirection * speed);
        }

        // Make our dude spin around
        if ((controller.velocity.x > 0) && renderer.flipX)
        {
            renderer.flipX = false;
        } else if ((controller.velocity.x < 0) && !renderer.flipX)
        {
            renderer.flipX = true;
        }
    }

    // Called when hitting a trigger zone
    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "TurnAround")
        {
            faceLeft = !faceLeft;
        } else if (other.transform.tag == "CameraLeadWall")
        {
            isActive = true;
        }
    }

    // Called when hitting a solid object
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.gameObject.tag == "Player")
        {
            PlayerMove p = hit.gameObject.GetComponent<PlayerMove>();
            // A normal with y <= -0.5 means the contact is within about 60 degrees of straight
            // down, which counts as being stomped from above.
            if (hit.normal.y <= -0.5f)
            {
                // Player should be good and hurt me now
                if (p.CanThePlayerHurtMe()) {
                    // Only allow splatting the dude once, not twice or more
                    controller.enabled = false;
                    isActive = false;
                    StartCoroutine(GoodbyeCruelWorld());
                    // Croak him, and jump the player back up in the air
                    p.BouncePlayer();
                }
            } else
            {
                // Otherwise, it's a hit and it hurts a lot
                p.PlayerIsHit(hit.normal.x * -1);
                // Movement is suspended for 0.5 s while the attack animation plays.
                StartCoroutine(Attack());
            }
        }
    }

    public IEnumerator Attack()
    {
        SoundManager.S.SoundAttack();
        isAttacking = true;
        animator.SetBool("isAttacking", isAttacking);
        yield return new WaitForSeconds(0.5f);
        isAttacking = false;
        animator.SetBool("isAttacking", isAttacking);
    }

    public IEnumerator GoodbyeCruelWorld()
    {
        SoundManager.S.SoundBonk();
        GameManager.S.UpdateScore(200);

        Renderer renderer = this.GetComponent<Renderer>();
        
        // Eight toggles at 0.15 s blink for 1.2 s. An even count leaves visibility as it began, so
        // it is hidden explicitly afterwards.
        for (int i = 0; i < 8; i++)
        {
            renderer.enabled = !renderer.enabled;
            yield return new WaitForSeconds(0.15f);
        }
        this.controller.enabled = false;
        renderer.enabled = false;
    }
}
