/*
 * One behaviour runs on both player bodies, and code that checks for the name "inmate" adds the
 * flip animation and character sounds for that body only. It limits jumps with a counter, places a
 * shadow under the body by casting a ray down, and detects falls and enemy hits. A death sets
 * PlayerBehaviour.alive to false and stops the level, and PlayerBehaviour then ends the game. Main
 * reads JumpNumber and the shadow's Alive flag to decide when to record a safe position.
 */
using UnityEngine;

public class PlayerBallBehaviour : MonoBehaviour 
{
    /// <summary>
    /// Jumps allowed before jumpNumber is reset; with 1, a second jump in the air is refused.
    /// </summary>
    public int maxJumpNumber = 1;

    /// <summary>
    /// Increased by StartJump. In this file it goes back to zero only on an enemy stomp, and the
    /// public JumpNumber setter lets other scripts reset it.
    /// </summary>
    private int jumpNumber;

    private bool collisionFromSide, collisionFromTop;
    private bool canJump = true;

    private float jumpTime;
    private float maxJumpTime = 10.0f;

    private bool platformDetectedAbove, flipping;

    private Main main;

    private ShadowBehaviour shadow;

    private SpriteRenderer spriteRenderer;
    private GameObject inmateSprite;
    private Transform thisTransform;

    void Start()
    {
        main = GameObject.Find("Main").GetComponent<Main>();
        inmateSprite = GameObject.Find("inmateSprite");
        shadow = this.GetComponentInChildren<ShadowBehaviour>();
        spriteRenderer = transform.GetComponent<SpriteRenderer>();
        thisTransform = this.transform;
        jumpNumber = 0;
    }
	
	/// <summary>
	/// Shadows update before and during the round; nothing runs in the after state.
	/// </summary>
	void Update () 
	{
        switch (main.currentState)
        {
            case Main.GameState.beginning:
                UpdateShadow();
                break;

            case Main.GameState.during:
                UpdateShadow();
                CheckHeight();
                if (transform.name == "inmate")
                {
                    Frontflip();
                }
                break;

            case Main.GameState.after:
                break;
        }
    }

    /// <summary>
    /// Called every frame while input is held, so the counter check is what keeps a held touch from
    /// jumping again and again.
    /// </summary>
    public void StartJump(float jumpPower)
    {
        if (jumpNumber < maxJumpNumber)
        {
            // Sets x to zero, but PlayerBehaviour.Update sets x again right after CheckInput in
            // the same frame.
            transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0.0f, jumpPower);
            jumpNumber++;

            // Starts the spin in Frontflip; the flag is set on both bodies, but only the inmate's
            // Update calls Frontflip.
            flipping = true;

            // Jumping turns on vertical camera following in CameraFollowTargets.
            Camera.main.GetComponent<CameraFollowTargets>().followOnYAxis = true;

            if (transform.name == "inmate")
            {
                GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayCharacterJumpSound(PlayerPrefs.GetInt("SelectedCharacter"));
                inmateSprite.GetComponent<Animator>().Play("idle");
            }

            else
            {
                GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayBallJumpSound();
            }
        }
    }

    private void Frontflip()
    {
        if (flipping)
        {
            float amt = 20.0f;

            // Unity reports eulerAngles.z in the range 0 to 360. Starting from 0, the angle reads
            // 340, 320 and so on, and reaches 20 on the 17th frame, where the check below snaps it
            // back to 0.
            inmateSprite.transform.eulerAngles += new Vector3(0.0f, 0.0f, -amt);

            if (inmateSprite.transform.eulerAngles.z <= amt)
            {
                inmateSprite.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                flipping = false;
            }
        }
    }

    public void Jump(float jumpPower)
    {
    }

    private void UpdateShadow()
    {
        // Casts 6 units straight down from the body; only a first hit tagged Platform shows the
        // shadow.
        Ray2D ray = new Ray2D(transform.position, new Vector3(0.0f, -1.0f, 0.0f));
        float dis = 6.0f;
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, dis);
        if (hit.collider != null)
        {

            if (hit.collider.tag == "Platform")
            {
                float distance = hit.distance;

                if (distance <= dis)
                {
                    distance = (distance / dis) * 100.0f;

                    shadow.SetAlive(true);
                    // The hit distance becomes a fraction of the range and then an alpha: a hit
                    // 1.5 units below gives 25, so the alpha is 0.75.
                    shadow.SetAlpha(1.0f - (distance / 100.0f));
                    shadow.SetYPosition(hit.point.y);
                }
            }

            else
            {
                // A first hit on anything other than a Platform, or no hit at all, hides the
                // shadow, which also stops Main from recording a safe position.
                shadow.SetAlive(false);
            }
            
        }
        else
        {
            shadow.SetAlive(false);
        }
    }

    private void CheckHeight()
    {
        //If ball has fallen into a blackhole, then end game
        if (transform.position.y <= -2.0f)
        {
            // Repeats on every frame while the body stays below -2 and the state is still during.
            transform.GetComponent<CircleCollider2D>().enabled = false;
            GameObject.Find("Player").GetComponent<PlayerBehaviour>().alive = false;
            GameObject.Find("Level").GetComponent<Levelbehaviour>().StopLevel();
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.transform.tag == "Enemy")
        {
            // The top edge of the enemy's circle collider; the body counts as above the enemy when
            // its own position is at or over this.
            float objectHeight = coll.transform.GetComponent<CircleCollider2D>().bounds.max.y;

            // A stomp needs this body to be still or falling, or the enemy to be not moving down,
            // and then also the height check below.
            if (thisTransform.GetComponent<Rigidbody2D>().velocity.y <= 0.0f || coll.transform.GetComponent<Rigidbody2D>().velocity.y >= 0.0f)
            {
                //Enemy collision from top
                if (thisTransform.position.y >= objectHeight)
                {
                    //Play enemy death animation
                    GameObject.Find("Level").GetComponent<Levelbehaviour>().CreateSmokePuff(GameObject.Find("Platforms"), coll.contacts[0].point);

                    //Disable collider
                    coll.transform.GetComponent<Collider2D>().enabled = false;

                    //Play enemy death sound and destroy enemy
                    Destroy(coll.gameObject, 1.0f);
                    GameObject.Find("AudioManager").GetComponent<AudioManager>().playEnemyDeathSound();

                    // The bounce and the jump reset let the player jump again after a stomp.
                    thisTransform.GetComponent<Rigidbody2D>().velocity = new Vector2(0.0f, 7.0f);

                    canJump = true;
                    jumpNumber = 0;

                    return;
                }
            }


            //Enemy Collison from side
            //Kill Player
            coll.transform.gameObject.name = "HitEnemy";
            // Any other enemy contact kills the player. The enemy is renamed "HitEnemy", and the
            // body's collider is turned off so that it reports no more hits.
            transform.GetComponent<CircleCollider2D>().enabled = false;
            GameObject.Find("Player").GetComponent<PlayerBehaviour>().alive = false;
            GameObject.Find("Level").GetComponent<Levelbehaviour>().StopLevel();
        }
    }

    /// <summary>
    /// While contact lasts, a stomp needs strictly downward velocity and gives no smoke, sound or
    /// bounce; a Dog contact always kills.
    /// </summary>
    void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.transform.tag == "Enemy")
        {
            float objectHeight = coll.transform.GetComponent<CircleCollider2D>().bounds.max.y;
            //If player is on top of enemy, destroy enemy
            if (thisTransform.GetComponent<Rigidbody2D>().velocity.y < 0.0f)
            {
                if (thisTransform.position.y >= objectHeight)
                {
                    coll.transform.GetComponent<Collider2D>().enabled = false;
                    Destroy(coll.gameObject, 1.0f);
                    return;
                }
            }

            coll.transform.gameObject.name = "HitEnemy";
            transform.GetComponent<CircleCollider2D>().enabled = false;
            GameObject.Find("Player").GetComponent<PlayerBehaviour>().alive = false;
            GameObject.Find("Level").GetComponent<Levelbehaviour>().StopLevel();
        }
        else if (coll.transform.tag == "Dog")
        {
            coll.transform.gameObject.name = "HitEnemy";
            transform.GetComponent<CircleCollider2D>().enabled = false;
            GameObject.Find("Player").GetComponent<PlayerBehaviour>().alive = false;
            GameObject.Find("Level").GetComponent<Levelbehaviour>().StopLevel();
        }
    }

    void OnCollisionExit2D(Collision2D coll)
    {
    }

    public int JumpNumber
    {
        get
        {
            return jumpNumber;
        }
        set
        {
            jumpNumber = value;
        }
    }

    public bool CollisionFromSide
    {
        get
        {
            return collisionFromSide;
        }
        set
        {
            collisionFromSide = value;
        }
    }

    public bool CollisionFromTop
    {
        get
        {
            return collisionFromTop;
        }
        set
        {
            collisionFromTop = value;
        }
    }

    public bool CanJump
    {
        get
        {
            return canJump;
        }
        set
        {
            canJump = value;
        }
    }

    public bool PlatformAbove
    {
        get
        {
            return platformDetectedAbove;
        }
        set
        {
            platformDetectedAbove = value;
        }
    }
}
