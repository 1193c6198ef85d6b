using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public GameObject player;          // Public variable to store a reference to the player game object
    private float xVelocity = 0.0F;
    private float yVelocity = 0.0F;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The player can be spawned later, so the reference is looked up again whenever it is
        // missing, and the camera stays put until there is one.
        if (!player)
        {
            player = GameObject.FindWithTag("Player");
            if (!player)
            {
                return;
            }
        }

        // Store the player's current position and the camera's current position.
        Vector3 playerPos = player.transform.position;
        Vector3 cameraPos = transform.position;

        // I play with these values to get the camera to go a little bit slower
        // or faster. 0.5 for x and 0.4 for y gives a nice pan
        cameraPos.x = Mathf.SmoothDamp(cameraPos.x, playerPos.x, ref xVelocity, 0.5f);
        cameraPos.y = Mathf.SmoothDamp(cameraPos.y, playerPos.y, ref yVelocity, 0.4f);

        transform.position = cameraPos;
    }
}
