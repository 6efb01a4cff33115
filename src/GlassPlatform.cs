/*
 * A breakable platform: a Player or Dog colliding with it, or a LaunchedMissile entering its
 * trigger, plays the glass sound, spawns the broken prefab in its place under "Platforms", sets
 * each shard moving and hides the original. The hidden platform is added to main.BrokenPlatforms.
 */
using UnityEngine;

public class GlassPlatform : MonoBehaviour {

	public GameObject brokenPlatformPrefab;
	
	private GameObject brokenPlatform;
	
	private Main main;
	
	// Use this for initialization
	void Start () 
	{
		main = GameObject.Find("Main").GetComponent<Main>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.transform.tag == "Player")
		{
			CollisionWithEntity(coll);
			
			// Clearing JumpNumber lets the player jump again after breaking through the glass.
			coll.transform.GetComponent<PlayerBallBehaviour>().JumpNumber = 0;
		}
		else if(coll.transform.tag == "Dog")
		{
			CollisionWithEntity(coll);
		}
	}

	void CollisionWithEntity(Collision2D coll)
	{
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayBreakGlassSound();
		
		coll.transform.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 300f));
		
		brokenPlatform = Instantiate(brokenPlatformPrefab);
		brokenPlatform.transform.position = transform.position;
		brokenPlatform.transform.parent = GameObject.Find("Platforms").transform;
		
		foreach(Rigidbody2D rb in brokenPlatform.GetComponentsInChildren<Rigidbody2D>())
		{
			// Each shard gets the Platforms body's horizontal velocity plus a random upward speed
			// of 0.5 to 3, so the pieces keep pace with the moving platforms.
			Vector2 velocity = new Vector2(GameObject.Find("Platforms").GetComponent<Rigidbody2D>().velocity.x,Random.Range(0.5f,3f));
	        	rb.velocity += velocity;
		}
		
		main.BrokenPlatforms.Add(gameObject);
		
		// The object is deactivated, not destroyed, so the reference kept in BrokenPlatforms still
		// points to it.
		transform.gameObject.SetActive(false);
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.transform.tag == "LaunchedMissile")
		{
			GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayBreakGlassSound();
			
			brokenPlatform = Instantiate(brokenPlatformPrefab);
			brokenPlatform.transform.position = transform.position;
			brokenPlatform.transform.parent = GameObject.Find("Platforms").transform;
		
			foreach(Rigidbody2D rb in brokenPlatform.GetComponentsInChildren<Rigidbody2D>())
			{
				// The int Random.Range returns 0 to 6 and scales both parts: with Platforms moving
				// at x = -2, a roll of 4 adds (-8, 12), and a roll of 0 adds nothing.
				Vector2 velocity = new Vector2(GameObject.Find("Platforms").GetComponent<Rigidbody2D>().velocity.x,3f) * Random.Range(0,7);
	        		rb.velocity += velocity;
			}
			
			main.BrokenPlatforms.Add(gameObject);
			
			transform.gameObject.SetActive(false);
		}
	}
}
