/*
 * Handles 2D collisions between this platform and other objects. On each Player contact it reads
 * the platform's top and bottom heights, from its first two children when it has more than one
 * child and otherwise from its PolygonCollider2D bounds. A side hit from the left by "ball" or
 * "inmate" calls AddCollision on the Level's CollisionManager and sets that object's flag.
 * Leaving, or a later contact above, below or to the right, calls SubtractCollision once and
 * clears the flag. Enemies landing on top are bounced, Dogs hitting the side stop chasing, and
 * every enter, stay and exit ends by asking CollisionManager to recheck its status.
 */
using UnityEngine;

public class Polygon2DCollision : MonoBehaviour {
	
	public float bounceStrength;
	
	/// <summary>
	/// While true, the inmate holds one AddCollision that has not yet been matched by a
	/// SubtractCollision.
	/// </summary>
	private bool collisionFromBelowInmate;
	private bool collisionFromBelowBall;
	private bool collisionFromBelow;
	/// <summary>
	/// These are refreshed only on a Player enter, so Stay and Dog checks use the last Player
	/// contact's values, which are 0 and 0 before any Player contact.
	/// </summary>
	private float objectTop;
	private float objectBottom;
	
	// Use this for initialization
	void Start () {
		collisionFromBelowInmate = false;
		collisionFromBelowBall = false;
		collisionFromBelow = false;
	}

	// Update is called once per frame
	void Update () {
	
	}
    
    void FixedUpdate()
    {
    }
	 void OnCollisionEnter2D (Collision2D coll)
    {
		if(coll.gameObject.tag == "Player"){
			objectTop = 0;
			objectBottom = 0;
			// Children 0 and 1 mark the top and bottom heights.
			if(transform.childCount > 1){
				objectTop = transform.GetChild(0).position.y;
				objectBottom = transform.GetChild(1).position.y;
			} else {
				objectTop = GetComponent<PolygonCollider2D>().bounds.max.y;	
				objectBottom = GetComponent<PolygonCollider2D>().bounds.min.y;									
			}
			
		}			
		// The top and side conditions do not overlap, so a single contact either clears a flag or
		// adds a count, never both.
		CheckForTopCollision(coll);
        CheckForSideCollision(coll);			
		HandleImpactParticleEffects(coll);
    	GameObject.Find("Level").GetComponent<CollisionManager>().CheckCollisionStatus();
	}
				
				//-------------------------------------------
    void OnCollisionStay2D(Collision2D coll)
	{
        // Only the top test repeats while touching, so AddCollision runs once per contact, while
        // sliding over the top edge still triggers the subtract.
        CheckForTopCollision(coll);
		HandleContinuousParticleEffects(coll);
		GameObject.Find("Level").GetComponent<CollisionManager>().CheckCollisionStatus();
	}
		
	void CheckForTopCollision(Collision2D coll){
		// bounce
		if( coll.gameObject.tag == "Enemy" ){
			// Replacing the whole velocity also removes the enemy's horizontal motion.
			if(coll.gameObject.GetComponent<Transform>().position.y > transform.position.y){
				coll.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, bounceStrength);
			}
		}
		//-------------------------------------------
        if (coll.gameObject.tag == "Player")
        {
        	// The player counts as clear when it is at or above the top, at or below the bottom,
        	// or right of child 0.
        	if(coll.transform.position.y >= objectTop || coll.transform.position.y <= objectBottom || coll.transform.position.x > transform.GetChild(0).position.x){
				if(coll.gameObject.name == "ball"){
					// The flag check ensures SubtractCollision runs at most once for each
					// AddCollision.
					if(collisionFromBelowBall){
						GameObject.Find("Level").GetComponent<CollisionManager>().SubtractCollision();
					} 
					collisionFromBelowBall = false; 
	            } else if(coll.gameObject.name == "inmate"){            
					if(collisionFromBelowInmate){
						GameObject.Find("Level").GetComponent<CollisionManager>().SubtractCollision();
					} 
					collisionFromBelowInmate = false;
				}
       		}
		}
	}
	
	void CheckForSideCollision(Collision2D coll){
			// if player hit from side
			if(coll.gameObject.tag == "Player")
	        {	
	                // Example: with top 2, bottom 0 and child 0 at x 0, a player at (-1, 1) is a
	                // side hit.
	                if(coll.transform.position.y < objectTop && coll.transform.position.y > objectBottom && coll.transform.position.x < transform.GetChild(0).position.x){
						GameObject.Find("Level").GetComponent<CollisionManager>().AddCollision();
						if(coll.gameObject.name == "ball"){
							collisionFromBelowBall = true;
						} else if(coll.gameObject.name == "inmate"){
							collisionFromBelowInmate = true;
						}
	                } 
	        }//--------------------------- DOG HITTING SIDE
			 else if(coll.gameObject.tag == "Dog"){
			 	// Because both bounds are 0 before any Player contact, no dog can pass this test
			 	// until a Player has touched.
			 	if(coll.transform.position.y < objectTop && coll.transform.position.y > objectBottom){
					coll.transform.GetComponent<DogBehaviour>().StopChasing();
				}
			}
			
	}	
	void HandleImpactParticleEffects(Collision2D coll){
		if(coll.gameObject.tag == "Player")
        {
			// This is a landing. JumpNumber above 0 means the player arrived from a jump, so the
			// jump is counted, the sound plays, JumpNumber is reset and smoke appears at the first
			// contact point.
			if(coll.transform.position.y > objectTop || coll.transform.position.x > transform.GetChild(0).position.x){
				coll.transform.GetComponent<PlayerBallBehaviour>().CanJump = true;
				
				if(coll.transform.GetComponent<PlayerBallBehaviour>().JumpNumber > 0){
					// InstructionsMain may be absent from Main, in which case the jump count is
					// skipped.
					if(GameObject.Find("Main").GetComponent<InstructionsMain>() != null){
						GameObject.Find("Main").GetComponent<InstructionsMain>().IncrementJumpCount();
					}
					GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayHitGroundSound();			
					coll.transform.GetComponent<PlayerBallBehaviour>().CanJump = true;
					coll.transform.GetComponent<PlayerBallBehaviour>().JumpNumber = 0;
					GameObject.Find("Level").GetComponent<Levelbehaviour>().CreateSmokePuff(GameObject.Find("Platforms"), coll.contacts[0].point);
				}  
			} else if(coll.transform.position.y < objectBottom){
				GameObject.Find("Level").GetComponent<Levelbehaviour>().CreateSmokePuff(GameObject.Find("Platforms"), coll.contacts[0].point);
			}
		}
					
	}
	void HandleContinuousParticleEffects(Collision2D coll){
		if(coll.gameObject.tag == "Player")
        {
        	// The dust trail spawns on every physics step of contact while the player is above the
        	// top and the level is moving.
        	if(coll.transform.position.y > objectTop && GameObject.Find("Level").GetComponent<Levelbehaviour>().IsMoving){
        		GameObject.Find("Level").GetComponent<Levelbehaviour>().CreateDustTrail(GameObject.Find("Platforms"), coll.contacts[0].point);
       		}
		}
	}
	 void OnCollisionExit2D(Collision2D coll)
    {
        if(coll.gameObject.tag == "Player")
        {
            // On exit the flag is undone whatever the position, which balances any earlier
            // AddCollision.
            if(coll.gameObject.name == "ball"){
				if(collisionFromBelowBall){
					GameObject.Find("Level").GetComponent<CollisionManager>().SubtractCollision();
				} 
				collisionFromBelowBall = false; 
            } else if(coll.gameObject.name == "inmate"){            
				if(collisionFromBelowInmate){
					GameObject.Find("Level").GetComponent<CollisionManager>().SubtractCollision();
				} 
				collisionFromBelowInmate = false;
			}
        }
		GameObject.Find("Level").GetComponent<CollisionManager>().CheckCollisionStatus();
    }		
	void CheckCollisionStatus(){
		// collisionFromBelow is only ever cleared here. While it is false the level starts;
		// otherwise it stops.
		if(!collisionFromBelowBall && !collisionFromBelowInmate){
			collisionFromBelow = false;
		}
		if(!collisionFromBelow){
			GameObject.Find("Level").GetComponent<Levelbehaviour>().StartLevel();
		} else if(collisionFromBelow){
			GameObject.Find("Level").GetComponent<Levelbehaviour>().StopLevel();
		}
	}
}
