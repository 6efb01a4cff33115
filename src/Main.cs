/*
 * Runs the round for one scene and is the state holder that the other scripts poll each frame
 * through currentState, which moves from beginning to during to after. Awake caches the scene
 * objects first, and Start then relies on them to load the character's animator and the saved coin
 * total. While the round is running, Update turns the Platforms object's x offset into the
 * distance travelled and, in level scenes, moves the progress bar and handles the first input
 * after a spawn. EndGame writes coins, best distance, the next level unlock and trial lives to
 * PlayerPrefs, then hands the result to AfterUI.
 */
using UnityEngine;

public class Main : MonoBehaviour 
{
    public Animation[] characters;

    /// <summary>
    /// Last position where both bodies stood clear, recorded by UpdatePreviousSafePosition or
    /// SetPreviousSafePosition and exposed through read-only properties.
    /// </summary>
    private float previousSafeYInmate, previousSafeYBall, previousSafeXPlatforms;
    /// <summary>
    /// Starts from the saved total in Start, so AddCoin adds to coins from earlier rounds, and
    /// EndGame writes the sum back.
    /// </summary>
    private int coinCount;
    /// <summary>
    /// Platforms x at Start, truncated to int; distance and the progress bar are measured from it.
    /// </summary>
    private int levelStartPos;
    private int distance;

    /// <summary>
    /// While this is set, PlayerBehaviour skips its input and movement, and WaitForPlayer waits for
    /// the tap that clears it.
    /// </summary>
    public bool playerHasSpawned;

    private System.Collections.Generic.List<GameObject> brokenPlatforms;

    private GameObject inmate, ball, inmateSprite, platforms, level;
    private PlayerBallBehaviour inmateBehaviour, ballBehaviour;
    private ShadowBehaviour inmateShadow, ballShadow;
    private PlayerBehaviour playerBehaviour;
    private AudioManager audioManager;
    private UnityEngine.UI.Slider progressSlider;
    private float finishLinePos;

    /// <summary>
    /// Numbering starts at 1, so the default value 0 matches no named state.
    /// </summary>
    public enum GameState {beginning = 1, during, after};
    public GameState currentState = GameState.beginning;

    /// <summary>
    /// True when the scene name contains "level"; only such scenes are expected to have
    /// ProgressSlider, FinishLine, Handle and analytics.
    /// </summary>
    private bool InLevel;

    void Awake()
    {
        //Gameobjects
        inmate = GameObject.Find("inmate");
        ball = GameObject.Find("ball");
        platforms = GameObject.Find("Platforms");
        level = GameObject.Find("Level");
        inmateSprite = GameObject.Find("inmateSprite");

        playerBehaviour = GameObject.Find("Player").GetComponent<PlayerBehaviour>();
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();

        //Scripts
        inmateBehaviour = inmate.GetComponent<PlayerBallBehaviour>();
        ballBehaviour = ball.GetComponent<PlayerBallBehaviour>();
        inmateShadow = GameObject.Find("inmateShadow").GetComponent<ShadowBehaviour>();
        ballShadow = GameObject.Find("ballShadow").GetComponent<ShadowBehaviour>();

        // Decided in Awake so that Start and Update can branch on it without looking at the scene
        // name again.
        InLevel = Application.loadedLevelName.Contains("level");
        if (InLevel)
        {
            progressSlider = GameObject.Find("ProgressSlider").GetComponent<UnityEngine.UI.Slider>();
        }
    }

    // Use this for initialization
    void Start ()
    {
        // Stored in PlayerPrefs so that other scenes can read which scene is current.
        PlayerPrefs.SetString("CurrentScene", "InGame");

        brokenPlatforms = new System.Collections.Generic.List<GameObject>();

        coinCount = PlayerPrefs.GetInt("CoinCount");
        // Truncated the same way as the platform position in Update, so both ends of the distance
        // subtraction are whole numbers.
        levelStartPos = (int)GameObject.Find("Platforms").transform.position.x;

        // The controller path ends with the selected character index; index 2 loads "inmate2" from
        // Resources.
        inmateSprite.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("inmate" + PlayerPrefs.GetInt("SelectedCharacter"));
        inmateSprite.GetComponent<Animator>().Play("idle");

        if (InLevel)
        {

            AndroidGoogleAnalytics.instance.SendView(Application.loadedLevelName);

            // The HUD objects are found by a name equal to the character index, for example "2",
            // and their sprite is copied into the slider handle and the death animation.
            GameObject.Find("Handle").GetComponent<UnityEngine.UI.Image>().sprite = GameObject.Find("" + PlayerPrefs.GetInt("SelectedCharacter")).GetComponent<UnityEngine.UI.Image>().sprite;
            GameObject.Find("DeathAnimationInmate").GetComponent<UnityEngine.UI.Image>().sprite = GameObject.Find("" + PlayerPrefs.GetInt("SelectedCharacter")).GetComponent<UnityEngine.UI.Image>().sprite;

            finishLinePos = GameObject.Find("FinishLine").transform.position.x;
        }

        // Stop, scene change and game music run in that order, so earlier sounds are cleared
        // before the music starts.
        GameObject.Find("AudioManager").GetComponent<AudioManager>().StopAllSounds();
        GameObject.Find("AudioManager").GetComponent<AudioManager>().ChangeScene();
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayGameMusic();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The beginning state keeps recording safe positions, and both beginning and after hold
        // the idle animation; the during state does its work only in level scenes.
        switch(currentState)
        {
            case GameState.beginning:
                UpdatePreviousSafePosition();
                inmateSprite.GetComponent<Animator>().Play("idle");
                break;

            case GameState.during:
                if (InLevel)
                {
                    //Get distance travelled
                    distance = Mathf.Abs(levelStartPos - (int)platforms.transform.position.x);

                    UpdateProgressSlider();

                    WaitForPlayer();
                }
                break;

            case GameState.after:
                inmateSprite.GetComponent<Animator>().Play("idle");
                break;
        }
    }

    public void StartGame()
    {
        currentState = GameState.during;
    }

    /// <summary>
    /// result true means the level was completed and false means the player died. In both cases the
    /// state switches to after at once, which stops PlayerBehaviour from calling this again on the
    /// next frame.
    /// </summary>
    public void EndGame(bool result)
    {
        currentState = GameState.after;
        Camera.main.GetComponent<CameraShake>().Shake(0.2f, 0.02f);
        GameObject.Find("Main Camera").GetComponent<CameraRotation>().SetTargetRotation(0.0f);
        GameObject.Find("Main Camera").GetComponent<CameraRotation>().currentRotation = 0.0f;

        if (result == false)
        {
            Handheld.Vibrate();
            level.GetComponent<Levelbehaviour>().StopLevel();
            AndroidGoogleAnalytics.instance.SendEvent(Application.loadedLevelName, "Game Over", "Died");
            audioManager.PlayCharacterDeathSound(PlayerPrefs.GetInt("SelectedCharacter"));
            audioManager.PlayGameOverLoseMusic();
        }

        else if (result == true)
        {
            AndroidGoogleAnalytics.instance.SendEvent(Application.loadedLevelName, "Game Over", "Completed");
            audioManager.PlayGameOverWinMusic();
            audioManager.PlayFinishLevelSound();

            // The next number is read from the current scene name, so "level3" unlocks level 4.
            int nextLevel = GetNextLevelNumber();

            //Unlock next level
            if (nextLevel <= 9 && PlayerPrefs.GetInt("UnlockedLevel_"+nextLevel) == 0)
            {
                // The unlock happens only for next levels up to 9, and only when the flag is still
                // 0, which PlayerPrefs.GetInt returns for a missing key.
                PlayerPrefs.SetInt("UnlockedLevel_"+nextLevel, 1);
            }
        }

        PlayerPrefs.SetInt("CoinCount", coinCount);

        // Best distance is kept per scene under "BestDistance" plus the scene name, and is
        // overwritten only when the new value is larger.
        if(distance > PlayerPrefs.GetInt("BestDistance" + Application.loadedLevelName))
        {
            PlayerPrefs.SetInt("BestDistance" + Application.loadedLevelName, distance);
        }

        //If using trial characters
        if (PlayerPrefs.GetInt("UsingTrial") > 0)
        {
            // Trial lives go down by one per round and stop at zero.
            if (PlayerPrefs.GetInt("TrialLivesRemaining") > 0)
                PlayerPrefs.SetInt("TrialLivesRemaining", PlayerPrefs.GetInt("TrialLivesRemaining")-1);
        }
        else
        {
            // For owned characters, the index currently shown by AfterUI is remembered as the
            // previous character.
            PlayerPrefs.SetInt("PreviousCharacter", GameObject.Find("AfterGame").GetComponent<AfterUI>().GetCurrentCharacterIndex());
        }

        // Runs last, after all PlayerPrefs writes, so the after-game screen sees the updated
        // values.
        GameObject.Find("AfterGame").GetComponent<AfterUI>().EndGame(result);
    }

    private void UpdatePreviousSafePosition()
    {
        // Records only while neither body has a platform above it, neither has jumped, and both
        // shadows are alive, meaning each downward ray found a Platform within range.
        if (playerBehaviour.CheckForAbovePlatforms() == false && ballBehaviour.JumpNumber == 0 && inmateBehaviour.JumpNumber == 0 && inmateShadow.Alive && ballShadow.Alive)
        {
            previousSafeYInmate = inmate.transform.position.y;
            previousSafeYBall = ball.transform.position.y;
            previousSafeXPlatforms = platforms.transform.position.x;
        }
    }

    /// <summary>
    /// Copies the current positions without any of the checks in UpdatePreviousSafePosition.
    /// </summary>
    public void SetPreviousSafePosition()
    {
        previousSafeYInmate = inmate.transform.position.y;
        previousSafeYBall = ball.transform.position.y;
        previousSafeXPlatforms = platforms.transform.position.x;
    }

    private void WaitForPlayer()
    {
        if (playerHasSpawned)
        {
            // Holds the collision count at 99 on every frame of the wait, then sets it back to 0
            // once the player starts.
            level.GetComponent<CollisionManager>().SetCollisionCount(99);

            //If player taps the screen to start moving
            if (Input.touchCount > 0)
            {
                Touch[] touches = Input.touches;
                for (int i = 0; i < Input.touchCount; i++)
                {
                    // Any touch that began this frame starts the level, and clearing CanContinue
                    // makes PlayerBehaviour wait for a fresh touch before continuing a jump.
                    if (touches[i].phase == TouchPhase.Began)
                    {
                        level.GetComponent<Levelbehaviour>().StartLevel();
                        level.GetComponent<CollisionManager>().SetCollisionCount(0);
                        playerBehaviour.CanContinue = false;
                        // Clearing the flag ends the wait, so this method does nothing on later
                        // frames and PlayerBehaviour takes over input.
                        playerHasSpawned = false;
                    }
                }
            }

            //If player presses up arrow or "W" to start moving
            else
            {
                // Checked only when there are no touches at all.
                if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
                {
                    level.GetComponent<CollisionManager>().SetCollisionCount(0);
                    playerHasSpawned = false;
                }
            }
        }
    }

    //Progress bar for between the start and the finish line
    private void UpdateProgressSlider()
    {
        float totalDistance = finishLinePos - levelStartPos;
        // distance is an int but totalDistance is a float, so the division keeps its fraction.
        // With finishLinePos 190 and levelStartPos 10, the total is 180, and a distance of 45
        // gives 25 on the slider.
        float playerProgress = (distance / totalDistance) * 100.0f;

        progressSlider.value = playerProgress;
    }

    public int GetCoinCount()
    {
        return coinCount;
    }

    public void AddCoin()
    {
        coinCount++;
    }

    public int GetDistance()
    {
        return distance;
    }

    /// <summary>
    /// Joins every digit in the scene name and adds one: "level3" gives 4, "level12" gives 13, and
    /// a name with no digits gives 1.
    /// </summary>
    public int GetNextLevelNumber()
    {
        string sceneName = Application.loadedLevelName;

        string levelNumber = string.Empty;
        int number = 0;

        for (int i = 0; i < sceneName.Length; i++)
        {
            if (System.Char.IsDigit(sceneName[i]))
            {
                levelNumber += sceneName[i];
            }
        }

        if (levelNumber.Length > 0)
        {
            number = int.Parse(levelNumber);
        }

        number++;

        return number;
    }

    /// <summary>
    /// The list is created empty in Start; the setter replaces the whole list shared with other
    /// scripts.
    /// </summary>
    public System.Collections.Generic.List<GameObject> BrokenPlatforms
    {
        get
        {
            return brokenPlatforms;
        }
        set
        {
            brokenPlatforms = value;
        }
    }

    public int CoinCount
    {
        get
        {
            return coinCount;
        }
        set
        {
            coinCount = value;
        }
    }

    public float PreviousSafeYInmate
    {
        get
        {
            return previousSafeYInmate;
        }
    }

    public float PreviousSafeYBall
    {
        get
        {
            return previousSafeYBall;
        }
    }

    public float PreviousSafeXPlatforms
    {
        get
        {
            return previousSafeXPlatforms;
        }
    }
}
