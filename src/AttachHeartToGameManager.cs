using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers this object as the heart pickup, then reruns StartWrap so the saved pickup position is
/// taken from it.
/// </summary>
public class AttachHeartToGameManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GameManager.S.heart = gameObject;
        GameManager.S.StartWrap();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
