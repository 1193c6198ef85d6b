/*
 * Handles menu buttons that load scenes. Start-the-game sets isTransferring, makes the title
 * player walk, and after four seconds loads NameScreen. Every button returns at once while that
 * transfer is pending. The first-level and movie buttons also destroy the title music object that
 * TitleMusicScript keeps across scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonManager : MonoBehaviour
{
    private bool isTransferring = false;
    public GameObject player;
    public GameObject menuSound;

    public IEnumerator MoveAndLoad()
    {
        // The player object must carry a TitlePlayer, which gives its Rigidbody a rightward
        // velocity and turns on the TitleMove animation.
        player.GetComponent<TitlePlayer>().TitleScreenMove();
        yield return new WaitForSeconds(4);
        SceneManager.LoadScene("NameScreen");
        isTransferring = false;
    }

    public void btn_StartTheGame()
    {
        if (isTransferring)
        {
            return;
        }
        // The flag is set before the coroutine starts, so repeated clicks during the four-second
        // walk start no second transfer.
        isTransferring = true;
        StartCoroutine(MoveAndLoad());
    }
    public void btn_FirstLevel()
    {
        if (isTransferring)
        {
            return;
        }
        SceneManager.LoadScene("SampleScene");
        // This needs TitleMusicScript.S to be set, so a title music object must exist when this is
        // clicked.
        Destroy(TitleMusicScript.S.gameObject);
    }
    public void btn_Movie()
    {
        if (isTransferring)
        {
            return;
        }
        SceneManager.LoadScene("Opening");
        Destroy(TitleMusicScript.S.gameObject);
    }
    public void btn_Credits()
    {
        if (isTransferring)
        {
            return;
        }
        SceneManager.LoadScene("CreditsScene");
    }
    public void btn_TitleScreen()
    {
        if (isTransferring)
        {
            return;
        }
        SceneManager.LoadScene("TitleScreen");
    }
    public void btn_Tutorial()
    {
        if (isTransferring)
        {
            return;
        }
        SceneManager.LoadScene("Tutorial");
    }
}
