/*
 * Handles the player's, enemies' and dog's contacts with one platform box while the game is in its
 * "during" state. It sorts each contact by the other object's y position against the box's top and
 * bottom edges, which are stored once in Start. A contact between the edges counts as a side hit:
 * it calls AddCollision on the shared CollisionManager and sets a per-character flag for "ball" or
 * "inmate". A later top or bottom contact, or the exit, clears that flag and calls
 * SubtractCollision. Landings restore jumping and spawn smoke or dust effects through
 * Levelbehaviour.
 */
using UnityEngine;

public class BoxCollision : MonoBehaviour {

    public float bounceStrength;

    bool collisionFromBelowInmate;
    bool collisionFromBelowBall;
    bool collisionFromBelow;

    float objectTop;
    float objectBottom;

    Levelbehaviour levelbehaviour;
    CollisionManager colManager;

    GameObject inmateSprite;

    Main main;

	// Use this for initialization
	void Start () {
        levelbehaviour = GameObject.Find("Level").GetComponent<Levelbehaviour>();
        colManager = GameObject.Find("Level").GetComponent<CollisionManager>();
        main = GameObject.Find("Main").GetComponent<Main>();
        inmateSprite = GameObject.Find("inmateSprite");

        collisionFromBelowInmate = false;
        collisionFromBelowBall = false;
        collisionFromBelow = false;

        // The edges are read once here; every later comparison uses these stored world y values.
        objectTop = transform.GetComponent<BoxCollider2D>().bounds.max.y;
        objectBottom = transform.GetComponent<BoxCollider2D>().bounds.min.y;
	}

	// Update is called once per frame
	void Update () {

    }


   


    void OnCollisionEnter2D(Collision2D coll)
    {
        // Contacts in the beginning and after states are ignored; only the during state runs the
        // checks.
        switch (main.currentState)
        {
            case Main.GameState.beginning:
                break;
            case Main.GameState.during:
                if (coll.gameObject.tag == "Player" && coll.gameObject.name == "inmate")
                 {
                      inmateSprite.GetComponent<Animator>().Play("Running");
                 }
                
                // Order matters: the top check runs before the side check, so a flag left over
                // from an earlier side contact is cleared before a new one can be set.
                CheckForTopCollision(coll);
                CheckForSideCollision(coll);
                CheckForDogCollision(coll);
                HandleImpactParticleEffects(coll);
                colManager.CheckCollisionStatus();
                break;
            case Main.GameState.after:
                break;
        }
        
    }

    void OnCollisionStay2D(Collision2D coll)
    {
        switch(main.currentState)
        {
            case Main.GameState.beginning:
                break;
            case Main.GameState.during:
                CheckForTopCollision(coll);
                HandleContinuousParticleEffects(coll);
                colManager.CheckCollisionStatus();
                break;
            case Main.GameState.after:
                break;
        }
        
    }

    void CheckForTopCollision(Collision2D coll)
    {
        if (coll.gameObject.tag == "Enemy")
        {
            // Any enemy whose centre is above this box's centre is bounced straight up, and its
            // horizontal speed is set to zero.
            if(coll.gameObject.GetComponent<Transform>().position.y > transform.position.y)
            {
                coll.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, bounceStrength);
            }
        }
        if (coll.gameObject.tag == "Player")
        {
            // The player counts as being at the top or bottom when its centre is on or beyond
            // either edge. Ending a side contact this way restores jumping and balances the
            // earlier AddCollision.
            if (coll.transform.position.y >= objectTop ||
                coll.transform.position.y <= objectBottom)
            {
                if (coll.gameObject.name == "ball")
                {
                    if (collisionFromBelowBall)
                    {
                        coll.transform.GetComponent<PlayerBallBehaviour>().CanJump = true;
                        coll.transform.GetComponent<PlayerBallBehaviour>().JumpNumber = 0;
                        colManager.SubtractCollision();
                    }
                    collisionFromBelowBall = false;
                }
                else if (coll.gameObject.name == "inmate")
                {
                    if (collisionFromBelowInmate)
                    {
                        coll.transform.GetComponent<PlayerBallBehaviour>().CanJump = true;
                        coll.transform.GetComponent<PlayerBallBehaviour>().JumpNumber = 0;
                        colManager.SubtractCollision();
                    }
                    collisionFromBelowInmate = false;
                }
            }
        }
    }

    /// <summary>
    /// A side hit needs the player's centre to be strictly between the edges. Each entry adds one
    /// collision, and the flag ensures that at most one SubtractCollision matches it.
    /// </summary>
    void CheckForSideCollision(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            if (coll.transform.position.y < objectTop)
            {
                if (coll.transform.position.y > objectBottom)
                {
                    colManager.AddCollision();
                    if (coll.gameObject.name == "ball")
                    {
                        collisionFromBelowBall = true;
                    }
                    else if (coll.gameObject.name == "inmate")
                    {
                        collisionFromBelowInmate = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The dog stops chasing only when its centre is strictly between the box's edges, which is a
    /// side hit.
    /// </summary>
    void CheckForDogCollision(Collision2D coll)
    {
        if (coll.gameObject.tag == "Dog")
        {
            if (coll.transform.position.y < objectTop)
            {
                if (coll.transform.position.y > objectBottom)
                {
                    coll.transform.GetComponent<DogBehaviour>().StopChasing();
                }
            }
        }
    }

    void HandleImpactParticleEffects(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            // Landing from above always allows jumping again; the sound, the jump reset and the
            // smoke puff at the first contact point happen only if the player was mid-jump
            // (JumpNumber above 0).
            if (coll.transform.position.y > objectTop)
            {
                coll.transform.GetComponent<PlayerBallBehaviour>().CanJump = true;
                if (coll.transform.GetComponent<PlayerBallBehaviour>().JumpNumber > 0)
                {
                    GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayHitGroundSound();
                    coll.transform.GetComponent<PlayerBallBehaviour>().CanJump = true;
                    coll.transform.GetComponent<PlayerBallBehaviour>().JumpNumber = 0;
                    levelbehaviour.CreateSmokePuff(GameObject.Find("Platforms"), coll.contacts[0].point);
                }
            }
            else if (coll.transform.position.y < objectBottom)
            {
                // Hitting the underside spawns a smoke puff without changing the jump state.
                levelbehaviour.CreateSmokePuff(GameObject.Find("Platforms"), coll.contacts[0].point);
            }
        }
    }

    void HandleContinuousParticleEffects(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            // The dust trail appears only while the player rests on top and the level is moving;
            // this check runs on every stay callback.
            if (coll.transform.position.y > objectTop && levelbehaviour.IsMoving)
            {
                levelbehaviour.CreateDustTrail(GameObject.Find("Platforms"), coll.contacts[0].point);
            }
        }
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        // Unlike the enter and stay handlers, the exit is not gated by game state, so a pending
        // side contact is always subtracted.
        if (coll.gameObject.tag == "Player")
        {
            if (coll.gameObject.name == "ball")
            {
                if (collisionFromBelowBall)
                {
                    colManager.SubtractCollision();
                }
                collisionFromBelowBall = false;
            }
            else if (coll.gameObject.name == "inmate")
            {
                if (collisionFromBelowInmate)
                {
                    colManager.SubtractCollision();
                }
                collisionFromBelowInmate = false;
            }
        }
    }

    void CheckCollisionStatus()
    {
        // Starts the level when it is standing still (Velocity.x is 0) and stops it when it is
        // moving, unless collisionFromBelow is set, in which case it always stops it.
        if (!collisionFromBelowBall && !collisionFromBelowInmate)
        {
            collisionFromBelow = false;
        }
        if (!collisionFromBelow)
        {
            if (levelbehaviour.Velocity.x == 0)
            {
                levelbehaviour.StartLevel();
            }
            else
            {
                levelbehaviour.StopLevel();
            }
        }
        else
        {
            levelbehaviour.StopLevel();
        }
    }
}
