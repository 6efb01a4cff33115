/*
 * Drives both player bodies while the round is running and ends the round when the player dies.
 * Main must be in the during state, the player must not be waiting to spawn, and in level scenes
 * the game must not be paused. Touches on the right half of the screen or the up arrow jump the
 * inmate, and touches on the left half or W jump the ball. Each frame it sets the horizontal speed
 * of both bodies and kills the player when they drift too far apart. Once the state is after, it
 * makes both bodies kinematic.
 */
using UnityEngine;

//Main game behaviour - this deals with player movement

public class PlayerBehaviour : MonoBehaviour {

    /// <summary>
    /// Jumps always use maxJumpVelocity as their power; the jumpPower and maxJumpTime fields are
    /// not read here.
    /// </summary>
    public float speed, jumpPower = 1.0f, maxJumpTime = 0.5f, maxJumpVelocity = 5.0f;
    /// <summary>
    /// Largest allowed straight-line gap between ball and inmate before the player dies.
    /// </summary>
    public float minimumDistance;
    /// <summary>
    /// Set to false by this class or by PlayerBallBehaviour on a fall or a hit; the next Update
    /// that reaches the check calls EndGame.
    /// </summary>
    public bool alive;
	
    private GameObject inmate, ball;
    private Rigidbody2D inmateRigidBody2D, ballRigidBody2D;
    private bool canContinue;
    private PlayerBallBehaviour inmateBehaviour, ballBehaviour;
    private Main main;
    private PauseButton pauseButton;

    private int previousState, state;

    void Start()
    {
        alive = true;

        inmate = GameObject.Find("inmate");
        inmateRigidBody2D = inmate.GetComponent<Rigidbody2D>();
        inmateBehaviour = inmate.GetComponent<PlayerBallBehaviour>();

        ball = GameObject.Find("ball");
        ballRigidBody2D = ball.GetComponent<Rigidbody2D>();
        ballBehaviour = ball.GetComponent<PlayerBallBehaviour>();

        main = GameObject.Find("Main").GetComponent<Main>();

        if (Application.loadedLevelName.Contains("level"))
        {
            // Only level scenes have a pause button, which is why the Update condition checks the
            // scene name first.
            pauseButton = GameObject.Find("PauseButton").GetComponent<PauseButton>();
        }
    }

    void FixedUpdate()
    {
    }

    void Update()
    {
        switch (main.currentState)
        {
            case Main.GameState.beginning:
                break;

            case Main.GameState.during:
                if (main.playerHasSpawned == false)
                {
                    // The check stops at the scene-name test, so pauseButton is read only in level
                    // scenes, where it was assigned.
                    if (Application.loadedLevelName.Contains("level") == false || pauseButton.Paused == false)
                    {
                        CheckInput();

                        Vector2 velocity = ballRigidBody2D.velocity;
                        // Sets horizontal velocity to speed times the frame time and keeps the
                        // vertical velocity, so jumps keep their rise.
                        ballRigidBody2D.velocity = new Vector2(speed * Time.deltaTime, velocity.y);

                        velocity = inmateRigidBody2D.velocity;
                        inmateRigidBody2D.velocity = new Vector2(speed * Time.deltaTime, velocity.y);

                        // For example, the ball at (0, 0) and the inmate at (3, 4) are 5 apart;
                        // with minimumDistance 4 the player dies.
                        if (GetDistance2D(ball.transform.position, inmate.transform.position) > minimumDistance)
                        {
                            alive = false;
                        }

                        if (alive == false)
                        {
                            // EndGame switches the state to after, so this branch is not reached
                            // again.
                            main.EndGame(false);
                        }

                        previousState = state;
                     }
                }
                break;

            case Main.GameState.after:
                // Kinematic bodies stop responding to physics, which freezes both bodies for the
                // after-game screen.
                inmateRigidBody2D.isKinematic = true;
                ballRigidBody2D.isKinematic = true;
                state = 2;
                break;
        }

    }

    //Check which side tapped
    private void CheckInput()
    {
        //Check Touch
        //Info:
        // Touch.Began - NEW TOUCH
        // Touch.Moved - CONTINUOUS
        // Touch.Ended - TAP RELEASE

        if (Input.touchCount > 0)
        {
            Touch[] touches = Input.touches;
            for (int i = 0; i < Input.touchCount; i++)
            {
                //Touch began
                if (touches[i].phase == TouchPhase.Began)
                {
                    // Only a new touch allows held touches to keep trying jumps. Main clears this
                    // when the first tap starts the level, so that tap does not carry over.
                    canContinue = true;

                    //Right side
                    if (touches[i].position.x >= Screen.width / 2)
                    {
                        // Screen.width / 2 is integer division: on a screen 1080 wide, a touch at
                        // x 540 or more jumps the inmate.
                        inmateBehaviour.StartJump(maxJumpVelocity);
                    }

                    //Left side
                    else
                    {
                        ballBehaviour.StartJump(maxJumpVelocity);
                    }
                }

                //Touch continous
                if (touches[i].phase == TouchPhase.Stationary || touches[i].phase == TouchPhase.Moved)
                {
                    // A held or moving touch retries StartJump every frame, and the jump counter
                    // decides whether anything happens.
                    if (canContinue)
                    {
                        //Right side
                        if (touches[i].position.x >= Screen.width / 2)
                        {
                            inmateBehaviour.StartJump(maxJumpVelocity);
                        }

                        //Left side
                        else
                        {
                            ballBehaviour.StartJump(maxJumpVelocity);
                        }
                    }
                }

                //Touch ended
                if (touches[i].phase == TouchPhase.Ended)
                {
                    //Right side
                    if (touches[i].position.x >= Screen.width / 2)
                    {
                        // Releasing a touch clears CanJump on the body for that side of the
                        // screen.
                        inmateBehaviour.CanJump = false;
                    }

                    //Left side
                    else
                    {
                        ballBehaviour.CanJump = false;
                    }
                }
            }
        }

        //Check Keyboard
        else
        {
            // Keys are read only when there are no touches; GetKey is true on every frame a key is
            // held, like a held touch.
            if (Input.GetKey(KeyCode.UpArrow))
            {
                inmateBehaviour.StartJump(maxJumpVelocity);
            }

            if (Input.GetKey(KeyCode.W))
            {
                ballBehaviour.StartJump(maxJumpVelocity);
            }
        }
    }

    /// <summary>
    /// True if either body reports a platform above it; Main skips recording a safe position in
    /// that case.
    /// </summary>
    public bool CheckForAbovePlatforms()
    {
        bool[] aboves = { inmateBehaviour.PlatformAbove, ballBehaviour.PlatformAbove };

        for (int i = 0; i < aboves.Length; i++)
        {
            if (aboves[i] == true)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Straight-line distance in the xy plane; z is ignored.
    /// </summary>
    private float GetDistance2D(Vector3 pointOne, Vector3 pointTwo)
    {
        return Mathf.Sqrt(((pointTwo.x - pointOne.x) * (pointTwo.x - pointOne.x)) + (pointTwo.y - pointOne.y) * (pointTwo.y - pointOne.y));
    }

    public bool CanContinue
    {
        get
        {
            return canContinue;
        }
        set
        {
            canContinue = value;
        }
    }
}
