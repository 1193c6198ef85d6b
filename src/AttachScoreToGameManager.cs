using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hands this Text to GameManager as the score display and reruns StartWrap so it shows the current
/// score.
/// </summary>
public class AttachScoreToGameManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GameManager.S.scoreText = GetComponent<Text>();
        GameManager.S.StartWrap();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
