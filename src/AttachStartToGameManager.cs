using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hands this Text to GameManager as the start message and reruns StartWrap, which shows it for
/// five seconds.
/// </summary>
public class AttachStartToGameManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GameManager.S.startText = GetComponent<Text>();
        GameManager.S.StartWrap();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
