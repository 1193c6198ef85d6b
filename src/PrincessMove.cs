/*
 * Moves the object along negative z at speed until the move coroutine's timer ends, then stops.
 * Only the first instance stays registered as S, and Leave removes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PrincessMove : MonoBehaviour
{
    public static PrincessMove S;
    public float moveTime = 5f;
    public float speed = 1.5f;
    private bool isMoving = true;

    public IEnumerator move()
    {
        yield return new WaitForSeconds(moveTime);
        isMoving = false;
    }
    private void Awake()
    {
        // A later copy destroys itself, so S keeps pointing at the first instance.
        if (S)
        {
            Destroy(gameObject);
            return;
        }

        S = this;
    }
    public void Leave()
    {
        Destroy(this.gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(move());
    }

    // Update is called once per frame
    void Update()
    {
        if (isMoving)
        {
            // For example, speed 1.5 for moveTime 5 covers about 7.5 units before stopping.
            transform.position -= new Vector3(0.0f, 0.0f, speed * Time.deltaTime);
        }
    }
}
