using UnityEngine;
using UnityEngine.UI;

public class AttachToPlayer : MonoBehaviour
{
    public GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps searching each frame until a Player exists, because the player may be spawned
        // after this object starts.
        if (!player)
        {
            player = GameObject.FindWithTag("Player");
            if (player)
            {
                player.GetComponent<PlayerMove>().knifeText = GetComponent<Text>();
            }
        }
    }
}
