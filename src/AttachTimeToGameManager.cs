using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hands this Text to GameManager as the timer display; GameManager.Update writes the whole seconds
/// left into it each frame.
/// </summary>
public class AttachTimeToGameManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GameManager.S.timeText = GetComponent<Text>();
        GameManager.S.StartWrap();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
