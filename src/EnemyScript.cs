using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks left or right once activated, turns at TurnAround triggers, hurts the player on contact
/// and can be stomped from above.
/// </summary>
public class EnemyScript : MonoBehaviour
{
    public float speed = 2f;
    public bool faceLeft = true;
    // you could set other flags to decide if an enemy swims, flies, jumps, etc

    private CharacterController controller;
    private Vector3 moveDirection;
    private SpriteRenderer renderer;
    public bool isActive = false;
    

    // Start is called before the first frame update
    void Start()
    {
        controller = GetComponent<CharacterController>();
        renderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 position = transform.position;
        // The CharacterController can push the enemy off the z = 0 plane; it is disabled while
        // snapping back because it would otherwise override a direct transform change.
        if (position.z != 0f)
        {
            controller.enabled = false;
            position.z = 0f;
            transform.position = position;
            controller.enabled = true;
        }
        if (isActive)
        {
            if (faceLeft)                       // enemies face left or right. faceLeft is a flag.
            {
                moveDirection = Vector3.left;
            } else
            {
                moveDirection = Vector3.right;
            }
            // SimpleMove ignores the y part and applies gravity itself, so enemies only walk.
            controller.SimpleMove(moveDirection * speed);
        } // SimpleMove treats the y axis as gravity. No jump, no flying above midline.
        // for jump this simple, use gravity vector.y to -9.8f and track ground collisions OnControllerColliderHit
        if (faceLeft && renderer.flipX == true)
        {
            renderer.flipX = false;
        } else if (!faceLeft && renderer.flipX == false)
        {
            renderer.flipX = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "TurnAround")
        {
            faceLeft = !faceLeft;
        }
        if (other.transform.tag == "CameraLeadWall")
        {
            // Enemies stay still until a CameraLeadWall trigger reaches them.
            isActive = true;
        }
    }

    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // collisions are greatly simplified here - any monster can hit a player from any direction
        // and will injure the player
        // Monsters can only be hurt by Player on vertical collisions from above
        if (hit.gameObject.tag == "Player")
        {
            PlayerMove player = hit.gameObject.GetComponent<PlayerMove>();
            // A normal pointing down by at least half means the player touched the top of the
            // enemy.
            if (hit.normal.y <= -0.5f) // player body slam to destroy monster
            {
                // A recoiling player cannot stomp, so the enemy survives hits during the blink
                // time.
                if (player.CanThePlayerHurtMe() == true)
                {
                    controller.enabled = false;
                    isActive = false;
                    StartCoroutine(GoodbyeCruelWorld());
                    player.BouncePlayer();
                }
            }
            else
            {
                // The normal is flipped so the player is knocked away from the enemy.
                player.PlayerIsHit(hit.normal.x * -1);
                SoundManager.S.SoundLizard();
            }
        }
    }

    /// <summary>
    /// Awards 100 points, blinks eight times over 1.2 seconds, then hides the enemy and switches
    /// off its controller without destroying it, so ResetWait can bring it back.
    /// </summary>
    public IEnumerator GoodbyeCruelWorld()
    {
        Renderer renderer = this.GetComponent<Renderer>();
        SoundManager.S.SoundBonk();
        GameManager.S.UpdateScore(100);
        for (int i = 0; i < 8; i++)
        {
            renderer.enabled = !renderer.enabled;
            yield return new WaitForSeconds(.15f);
        }
        controller.enabled = false;
        renderer.enabled = false;
    }
}
