/*
 * Makes the win message flash in shifting colours. Start hands its Text to GameManager.S as
 * winText and hides it, and GameManager.Win switches it on later. Every two seconds Update picks
 * two new colours from red, yellow and blue, then fades from the first to the second.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddWinToGameManager : MonoBehaviour
{
    float delay;
    private Color newColor;
    private Color col1;
    private Color col2;
    private Text text;

    // Start is called before the first frame update
    void Start()
    {
        delay = 2.0f;
        text = GetComponent<Text>();
        // This must run before GameManager.Win is called, or winText is still unset there.
        GameManager.S.winText = text;
        text.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Blends from col1 to col2 over the two seconds until delay.
        newColor = Color.Lerp(col1, col2, (Time.time - (delay - 2.0f)) / 2.0f);
        text.color = newColor;
        if (Time.time >= delay)
        {
            // Set the next pick two seconds out. For example, a pick at Time.time 4.01 sets delay
            // to 6.01, which resets the lerp factor to about 0.
            delay = Time.time + 2.0f;
            // With int bounds, Random.Range excludes the upper bound and returns 0, 1 or 2. Each
            // colour is then equally likely, and one of the branches always matches.
            float temp = Random.Range(0, 3);
            if (temp < 1.0f)
            {
                col1 = Color.red;
            }
            else if (temp < 2.0f)
            {
                col1 = Color.yellow;
            }
            else if (temp < 3.0f)
            {
                col1 = Color.blue;
            }
            temp = Random.Range(0, 3);
            if (temp < 1.0f)
            {
                col2 = Color.red;
            }
            else if (temp < 2.0f)
            {
                col2 = Color.yellow;
            }
            else if (temp < 3.0f)
            {
                col2 = Color.blue;
            }
        }
    }
}
