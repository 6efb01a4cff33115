/*
 * Runs a helicopter enemy as a three-state machine that acts only while Main is in its during
 * state. It flies in from the left of the ball and drops bombCount bombs with a reload delay
 * between them. Then it flies off to the right and deactivates itself. Appear must be called
 * before Update, because Initialise caches main, the camera and the transform and sets the first
 * target. Initialise starts the camera chase, and leaving the attack phase ends it.
 */
using UnityEngine;

public class HelicopterBehaviour : MonoBehaviour {
	
	public GameObject helicopterBombPrefab;
	
	public float reloadSpeed;
	public float flightSpeed;
	public float rotationSpeed;
	public int bombCount;
	
	private enum HelicopterState{
		FlyingIn,
		Attacking,
		FlyingAway
	}
	
	private Transform thisTransform;
	private Main main;
	
	private Camera mainCamera;
	
	private Vector3 targetPosition;
	
	private Vector3 direction;
	private Vector3 angle;
	
	private float reloadTimer;
	private float targetRotation;
	
	private int shotsFired;
	private bool readyToShoot;
	
	private HelicopterState currentState;
	
	// Use this for initialization
	void Awake () 
	{
	}
	
	public void Initialise()
	{
		main = GameObject.Find("Main").GetComponent<Main>();
		
		mainCamera = Camera.main;
		mainCamera.GetComponent<CameraZoom>().StartChase();
		
		thisTransform = transform;
		currentState = HelicopterState.FlyingIn;
		
		shotsFired = 0;
		
		// It starts tilted at -20 degrees, and Rotate eases it toward a targetRotation of 0 while
		// it arrives.
		angle = new Vector3(0,0,-20);
		
		targetRotation = 0;
		
		// It spawns 25 units left of and 5 above the ball and heads for a point 2.5 left of and 5
		// above it, so the approach is horizontal.
		thisTransform.position = GameObject.Find("ball").transform.position - new Vector3(25,-5,0);
		targetPosition = GameObject.Find("ball").transform.position - new Vector3(2.5f,-5,0);
		
		direction = targetPosition - thisTransform.position;
		direction.Normalize();
	}
	
	// Update is called once per frame
	void Update () {
	
		switch(main.currentState)
		{
			case Main.GameState.beginning:
				
				break;
			case Main.GameState.during:
				
					switch(currentState)
					{
						case HelicopterState.FlyingIn:
													Rotate();
													Move ();
													break;
						case HelicopterState.Attacking:
													Rotate();
													
													// readyToShoot is already true on entering
													// Attacking, so the first bomb drops at once; after
													// bombCount shots, the next ready frame calls
													// FlyAway.
													if(readyToShoot)
													{	
														if(shotsFired < bombCount)
														{	
															Shoot();
														}
														else
														{	
															FlyAway();
														}
													}
													else
													{	
														Reload();
													}
													break;
						case HelicopterState.FlyingAway:
													Rotate();
													Move ();
													break;
					}
				
				break;
			case Main.GameState.after:
					
					thisTransform.gameObject.SetActive(false);
				
				break;
		}
	}
	
	public void Appear()
	{
		Initialise();
		thisTransform.gameObject.SetActive(true);
	}
	
	public void FlyAway()
	{
		NextState ();
	}
	
	private void Move()
	{	
		// Moves a fixed step along direction. When no more than one step is left, it snaps to the
		// target and advances the state, so it never overshoots. Example: flightSpeed 10 at 0.02 s
		// per frame moves 0.2, so 0.15 left snaps.
		Vector3 distance = direction*flightSpeed*Time.deltaTime;
		float d = Vector3.Distance(targetPosition, thisTransform.position);
		
		if(d <= distance.magnitude)
		{	
			thisTransform.position = targetPosition;
			
			NextState();
		}
		else
		{	
			thisTransform.position += distance;
		}
	}
	
	private void Rotate()
	{	
		// Each frame LerpAngle covers a deltaTime*rotationSpeed share of the remaining angle,
		// taking the shorter way round, which gives an eased turn.
		angle = new Vector3(0f,0f,Mathf.LerpAngle(angle.z,targetRotation,Time.deltaTime*rotationSpeed));
		
		transform.eulerAngles = angle;
	}
	
	private void Shoot()
	{	
		Camera.main.GetComponent<CameraShake>().Shake(0.05f,0.02f);
		
		var bomb = Instantiate(helicopterBombPrefab);
		// Bombs start at the helicopter's position and are pushed toward (10, 2) normalized,
		// forward and slightly up, with a power of 550.
		bomb.GetComponent<HelicopterBombBehaviour>().Initialise(thisTransform.position, new Vector2(10f, 2f).normalized, 550f);
		shotsFired++;
		
		// Plays through the second AudioSource on this object, so the object needs at least two.
		transform.GetComponents<AudioSource>()[1].PlayOneShot(transform.GetComponents<AudioSource>()[1].clip);
		
		readyToShoot = false;
	}
	
	private void Reload()
	{	
		// Adds up frame time until reloadSpeed seconds have passed, then arms the next shot and
		// resets the timer.
		reloadTimer += Time.deltaTime;
		
		if(reloadTimer >= reloadSpeed)
		{	
			readyToShoot = true;
			reloadTimer = 0f;
		}
	}
	
	private void NextState()
	{	
		switch(currentState)
		{	
			case HelicopterState.FlyingIn:
										currentState = HelicopterState.Attacking;
										
										reloadTimer = 0f;
										
										readyToShoot = true;
										break;
			case HelicopterState.Attacking:
										currentState = HelicopterState.FlyingAway;
										
										mainCamera.GetComponent<CameraZoom>().EndChase();
										
										// For the exit it tilts back to -20 degrees and aims for a
										// point 50 units to the right.
										targetRotation = -20;
										
										targetPosition = thisTransform.position + new Vector3(50,0,0);
										
										direction = targetPosition - thisTransform.position;
										direction.Normalize();
										break;
			case HelicopterState.FlyingAway:
										thisTransform.gameObject.SetActive(false);
										break;
		}
	}
}
