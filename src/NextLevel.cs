using UnityEngine;
using UnityEngine.SceneManagement;

public class NextLevel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Any touch, by a controller entering this trigger or by a rigidbody, loads Level2.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        SceneManager.LoadScene("Level2"); // Assignment 4
    }

    private void OnCollisionEnter(Collision other)
    {
        SceneManager.LoadScene("Level2"); // Assignment 4
    }
}
