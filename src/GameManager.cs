using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// GameManager is a Singleton that stores level specific values and functions such
/// as player respawning, keeping track of the level timer etc... 
/// </summary>
/// 

public class GameManager : MonoBehaviour
{
    #region Singleton

    // make this a singleton with a public static member "S"
    public static GameManager S;

    // assign the Text fields from the UI Canvas in Lesson_02 : Heads-up Display in a good two minute video.
    public Text livesText;
    public Text startText;
    public Text scoreText;
    public Text timeText;
    public Text winText;
    public GameObject heart;
    public GameObject knifePU;
    public bool destroyOnLoad;

    public int startLives = 3;
    public int lives = 3;
    public float startTime = 100f;
    public float timer = 100f;
    public bool noCheckPoints = true;
    private Vector3 heartPosition;
    private Vector3 knifePosition;
    public bool enableCheckpoints = false;

    /// <summary>
    /// The first instance becomes S; any later copy, such as one brought by reloading a scene,
    /// destroys itself.
    /// </summary>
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

    #endregion

    /// <summary>
    // level variables we want to track
    /// </summary>
    public GameObject player;
    /// <summary>
    /// Used as the respawn point until a flag or a StartBlock gives a new one.
    /// </summary>
    public Vector3 lastCheckPoint = new Vector3(-15, 0, 0); // impacts ground below cliff starting point
    private int score = 0;
    /// <summary>
    /// Score at the start of the level; a reset with no lives left rolls the score back to it.
    /// </summary>
    private int startScore;

    /// <summary>
    // other variables we might want to track for every level
    /// </summary>
    public bool spawnPlayer = false;
    private CharacterController playerController;

    public void Win()
    {
        winText.enabled = true;
    }

    // Start is called before the first frame update
    void Start()
    {
        /// <summary>
        // It's optional whether an Object will be destroyed between Scenes.
        // Singleton objects may persist through Scene changes. We will do that here.
        /// </summary>
        if (!destroyOnLoad)
        {
            DontDestroyOnLoad(this);
        }

        StartWrap();
    }

    /// <summary>
    /// Resets timer, lives and displays and saves the pickup positions. Each Attach script calls it
    /// again once its part registers, so every field it reads must be set by then.
    /// </summary>
    public void StartWrap()
    {
        startScore = score;
        if (!player)
        {
            player = GameObject.FindWithTag("Player");
        }
        // When spawnPlayer is set, the scene player is used as a template and a copy is placed at
        // lastCheckPoint; the template is switched off again.
        if (spawnPlayer)
        {
            // Here we activate a disabled player in the Editor and spawn a copy
            // of it at the last checkpoint.
            player.SetActive(true);

            GameObject playerPrefab = player;

            // Changing the lastCheckPoint variable lets Respawn place the player
            // at the exact place we ask.
            player = Instantiate(playerPrefab, lastCheckPoint, Quaternion.identity);
            playerPrefab.SetActive(false);
        }
        timer = startTime;
        scoreText.enabled = true;
        scoreText.text = "Score: " + score;
        playerController = player.GetComponent<CharacterController>();
        lives = startLives;
        livesText.enabled = true;
        livesText.text = "Lives: " + lives;
        // Saved so a reset can move the pickups back after AddLife or AddKnives moved them away.
        heartPosition = heart.transform.position;
        knifePosition = knifePU.transform.position;
        enableStartText();
    }

    public void UpdateScore(int points)
    {
        score = score + points;
        scoreText.text = "Score: " + score;
    }

    public IEnumerator DisableStartText()
    {
        yield return new WaitForSeconds(5);
        startText.enabled = false;
    }

    private void enableStartText()
    {
        livesText.text = "Lives: " + lives;
        startText.enabled = true;
        startText.text = "Press R to toggle checkpoints, T to teleport to checkpoint";
        StartCoroutine(DisableStartText());
        livesText.text = "Lives: " + lives;
    }

    /// <summary>
    /// Respawns the player at the last checkpoint, returns the pickups and knives, restores lives
    /// when they ran out, and wakes every enemy and warrior after a short pause.
    /// </summary>
    public IEnumerator ResetWait()
    {
        // With no flag reached, the respawn point is the StartBlock when the scene has one.
        if (noCheckPoints)
        {
            GameObject temp = GameObject.FindWithTag("StartBlock");
            if (temp)
            {
                lastCheckPoint = temp.transform.position;
            }
        }
        heart.transform.position = heartPosition;
        knifePU.transform.position = knifePosition;
        player.GetComponent<PlayerMove>().ResetKnives();
        if (lives == 0)
        {
            score = startScore;
        }
        UpdateScore(0);
        Debug.Log("reset");
        StartCoroutine(DisableStartText());
        SoundManager.S.SoundDeath();
        // Lives are set back to startLives both when they ran out and when pickups raised them
        // above three.
        if (lives == 0 || lives > 3)
        {
            lives = startLives;
        }
        livesText.text = "Lives: " + S.lives;

        if (!playerController)
        {
            playerController = player.GetComponent<CharacterController>();
        }
        // The CharacterController would override a direct position change, so it is disabled for
        // the move.
        playerController.enabled = false; // Move method on CharacterController makes a local adjustment to transform
        player.transform.position = lastCheckPoint; // so we need to position it fully
        playerController.enabled = true;            // reset it to hit collisions with walls, platforms, etc...

        // FindGameObjectsWithTag finds all active objects with a tag,
        // but not the parent prefabs themselves.
        GameObject[] objects;

        // In Assignment_02, we learn how to spawn enemies at a checkpoint
        objects = GameObject.FindGameObjectsWithTag("Enemy");
        yield return new WaitForSeconds(0.2f); // lets player reposition before monsters return
        foreach (GameObject item in objects)
        {
            item.GetComponent<CharacterController>().enabled = true;
            item.GetComponent<SpriteRenderer>().enabled = true;
            item.GetComponent<EnemyScript>().isActive = true;
        }
        objects = GameObject.FindGameObjectsWithTag("Warrior");
        foreach (GameObject item in objects)
        {
            item.GetComponent<CharacterController>().enabled = true;
            item.GetComponent<SpriteRenderer>().enabled = true;
            item.GetComponent<WarriorScript>().isActive = true;
        }
    }

    public void Reset()
    {
        StartCoroutine(ResetWait());
    }

    public void AddLife()
    {
        ++lives;
        livesText.text = "Lives: " + lives;
        // The pickup is moved far away, not destroyed, so a reset can put it back.
        heart.transform.position += new Vector3(100, 0, 0);
        SoundManager.S.SoundPowerUp();
    }
    public void AddKnives()
    {
        player.GetComponent<PlayerMove>().AddKnives();
        knifePU.transform.position += new Vector3(100, 0, 0);
        SoundManager.S.SoundPowerUp();
    }

    // Update is called once per frame
    void Update()
    {
        if (!player)
        {
            player = GameObject.FindWithTag("Player");
        }

        // T only respawns when checkpoints are on; R is checked only if T was not pressed in the
        // same frame.
        if (Input.GetKeyDown("t"))
        {
            if (enableCheckpoints == true)
            {
                Reset();
            }
        }
        else if (Input.GetKeyDown("r"))
        {
            enableCheckpoints = !enableCheckpoints;
            if (enableCheckpoints == true)
            {
                livesText.text = "Checkpoints enabled";
            } else
            {
                GameObject[] objects = GameObject.FindGameObjectsWithTag("flag");
                foreach (GameObject item in objects)
                {
                    item.GetComponent<FlagScript>().UnRenderFlag();
                }
                noCheckPoints = true;
                livesText.text = "Lives: " + lives;
                // Turning checkpoints off hides every flag and sends the respawn point back to the
                // start.
                lastCheckPoint = new Vector3(-15, 0, 0); // impacts ground below cliff starting point
                GameObject temp = GameObject.FindWithTag("StartBlock");
                if (temp)
                {
                    lastCheckPoint = temp.transform.position;
                }
            }
        }
        timer -= Time.deltaTime;
        timeText.text = ((int)timer).ToString();
        // When time runs out, lives are set to zero so the reset also restores the score and
        // lives.
        if (timer <= 0)
        {
            startText.enabled = true;
            startText.text = "Time is up!";
            timer = startTime;
            lives = 0;
            Reset();
        }
    }
}
