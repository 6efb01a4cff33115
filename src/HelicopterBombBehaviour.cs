/*
 * A bomb that gets its launch force from Initialise and turns each frame to match its flight. On
 * touching a Platform it shakes the camera and moves the shared MissileExplosion particles to its
 * position and plays them. It also leaves a fire object under "HelicopterTriggers". Initialise
 * must run before Update, which reads the cached Main and Rigidbody2D.
 */
using UnityEngine;

public class HelicopterBombBehaviour : MonoBehaviour {

	public GameObject firePrefab;
	
	private Transform thisTransform;
	private Rigidbody2D thisRigidBody2D;
	private GameObject missileExplosion;
	
	private Main main;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void Initialise(Vector3 position, Vector2 direction, float power)
	{	
		main = GameObject.Find("Main").GetComponent<Main>();
		
		missileExplosion = GameObject.Find("MissileExplosion");
		
		thisTransform = transform;
		thisRigidBody2D = thisTransform.GetComponent<Rigidbody2D>();
		
		
		thisTransform.position = position;
		
		thisRigidBody2D.AddForce(direction * power);
	}
	
	// Update is called once per frame
	void Update () {
	
		switch(main.currentState)
		{
			case Main.GameState.beginning:
				
				break;
			case Main.GameState.during:
				
				break;
			case Main.GameState.after:
				// Any bomb still in the scene when the game reaches its after state is removed.
				Destroy(transform.gameObject);
				break;
		}
		
		Vector2 direction = thisRigidBody2D.velocity.normalized;
		// The angle comes from the reversed velocity: a bomb moving right along (1, 0) gives atan2
		// of (-1, 0), which is 180 degrees.
		thisTransform.rotation = Quaternion.Euler (new Vector3(0f,0f,ConvertToAngle(-direction )));
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.transform.tag == "Platform")
		{	
			Camera.main.GetComponent<CameraShake>().Shake(0.05f,0.02f);
			
			// Destroy takes effect at the end of the frame, so the position can still be read
			// below.
			Destroy(thisTransform.gameObject);
			
			missileExplosion.transform.position = thisTransform.position;
			missileExplosion.GetComponent<ParticleSystem>().Play();
			
			GameObject.Find("AudioManager").GetComponent<AudioManager>().playMissileExplosionSound();
			
			GameObject fire = Instantiate(firePrefab);
			fire.transform.position = thisTransform.position;
			fire.transform.parent = GameObject.Find("HelicopterTriggers").transform;
		}
	}
	
	float ConvertToAngle(Vector2 direction)
	{
	        return Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
	}
}
