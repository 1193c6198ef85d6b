/*
 * Puts the object at a configured start point, waits timeTillMove seconds, then slides it in a
 * straight line toward the configured end point for moveTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VideoMove : MonoBehaviour
{
    public float xEnd;
    public float yEnd;
    public float zEnd;
    public float timeTillMove = 6f;
    bool isMoving = false;
    Vector3 start;
    Vector3 end;
    public float moveTime = 10f;
    public float xStart;
    public float yStart;
    public float zStart;

    public IEnumerator wait(){
        yield return new WaitForSeconds(timeTillMove);
        StartCoroutine(move());
    }

    public IEnumerator move(){
        isMoving = true;
        yield return new WaitForSeconds(moveTime);
        isMoving = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        transform.position = new Vector3(xStart, yStart, zStart);
        start = transform.position;
        end = new Vector3(xEnd, yEnd, zEnd);
        StartCoroutine(wait());
    }

    // Update is called once per frame
    void Update()
    {
        if(isMoving){
            // Each frame adds the fraction deltaTime/moveTime of the whole offset. For example, an
            // offset of (10,0,0) with moveTime 10 moves one unit per second and arrives at about
            // the end point.
            transform.position += (end - start) * Time.deltaTime / moveTime;
        }
    }
}
