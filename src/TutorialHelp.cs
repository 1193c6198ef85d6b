/*
 * Shows tutorial hints in a UI text as the player progresses. It starts with the jump hint and
 * shows the knife hint after exactly one jump. Once the player holds more than two knives, it
 * shows the lives-and-goal hint, then the menu hint five seconds later. Escape loads the title
 * screen at any time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialHelp : MonoBehaviour
{
    public GameObject player;
    public Text helpText;
    int jumpCount = 0;
    int knifeCount;
    PlayerMove pm;
    bool called = false;

    void Start()
    {
        pm = player.GetComponent<PlayerMove>();
        
        helpText.enabled = true;
        helpText.text = "Press Space To Jump";
    }

    public IEnumerator menuText()
    {
        called = true;
        yield return new WaitForSeconds(5);
        helpText.text = "Press Esc to return to menu";
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape)){
            SceneManager.LoadScene("TitleScreen");
        }
        // Jump counter
        if (Input.GetButtonDown("Jump"))
        {
            jumpCount++;
        }
        if (jumpCount == 1)
            helpText.text = "Grab the Knife Powerup and press mouse 1 to throw a knife at that enemy";
        // called is set inside menuText before its first yield, so the coroutine is started only
        // once.
        if (pm.numKnives > 2 && !called){
            StartCoroutine(menuText());
            helpText.text = "Getting hit by enemies or falling off the map will lose lives.  Reach the princess to win!";
        }
    }
}
