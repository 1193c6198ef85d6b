using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies the typed name into the static field every frame so later scenes can read it after this
/// scene unloads.
/// </summary>
public class GetNameScript : MonoBehaviour
{
    public static string name = "";
    public Text nameText;
    public static GetNameScript S;

    private void Awake()
    {
        // There can be only one!
        if (S)
        {
            Destroy(gameObject);
            return;
        }

        // Let this object despawn only at app quit.
        // Other strategies are possible
        S = this;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        name = nameText.text;
    }
}
