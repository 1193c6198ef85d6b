using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers this object as the knife pickup, then reruns StartWrap so its start position is saved
/// for resets.
/// </summary>
public class AttachKnifePUToGameManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GameManager.S.knifePU = gameObject;
        GameManager.S.StartWrap();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
