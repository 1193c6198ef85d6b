using UnityEngine;

/// <summary>
/// Keeps the title music playing across menu scenes; only one copy survives, and the buttons
/// destroy it when leaving for the game or the movie.
/// </summary>
public class TitleMusicScript : MonoBehaviour
{
    public static TitleMusicScript S;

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
        DontDestroyOnLoad(this);

    }
}
