using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hands this Text to GameManager as the lives display and reruns StartWrap so it shows the current
/// count.
/// </summary>
public class AttachLivesToGameManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GameManager.S.livesText = GetComponent<Text>();
        GameManager.S.StartWrap();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
