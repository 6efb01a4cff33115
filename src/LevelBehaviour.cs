/*
 * Drives level scrolling. Objects tagged PhysicsScroller get their Rigidbody2D velocity set to a
 * shared velocity every frame during play, and zero once the game is over. StartLevel and
 * StopLevel start or halt the scrollers and switch the inmate between running and idle. The class
 * also moves the smoke trails onto or off this object and spawns smoke puffs.
 */
using UnityEngine;
using System.Collections.Generic;

public class Levelbehaviour : MonoBehaviour
{

	public GameObject smokePuffPrefab;
	public GameObject dustTrailPrefab;

	public Vector2 initialVelocity;
	/// <summary>
	/// Shared by every PhysicsScroller, it starts as initialVelocity and is zeroed by StopLevel or
	/// by the after state.
	/// </summary>
	private Vector2 velocity;

	private Vector3 previousSafePosition;

	private List<GameObject> effects;

	private bool isMoving = false;

	public bool IsMoving
	{
		get { return isMoving; }
	}

	public Vector2 Velocity
	{
		get { return velocity; }
		set { velocity = value; }
	}

	private GameObject[] physicsObjects;
	private Main main;

	// Use this for initialization
	void Start()
	{
		velocity = initialVelocity;
		effects = new List<GameObject> ();

		// The list is cached here, and StopLevel and StartLevel search again so that objects added
		// later are included.
		physicsObjects = GameObject.FindGameObjectsWithTag ("PhysicsScroller");
		main = GameObject.Find ("Main").GetComponent<Main>();
	}
	
	// Update is called once per frame
	void Update()
	{
		Main.GameState state = main.currentState;

		switch (state) {
		case Main.GameState.beginning:
			break;
		case Main.GameState.during:
			foreach (GameObject obj in physicsObjects) {
				SetVelocityOfObject(obj);
			}
			break;
		// Velocity is zeroed and pushed every frame, so the scrollers are held still after the
		// game ends.
		case Main.GameState.after:
			isMoving = false;
			velocity = new Vector2(0, 0);
			foreach (GameObject obj in physicsObjects) {
				SetVelocityOfObject(obj);
			}
			break;
		}
	}

	public void StopLevel ()
	{
		isMoving = false;
		velocity = new Vector2 (0, 0);

		physicsObjects = GameObject.FindGameObjectsWithTag ("PhysicsScroller");
		GameObject[] positionObjects = GameObject.FindGameObjectsWithTag ("PositionScroller");

		foreach (GameObject obj in physicsObjects) {
			StopObject(obj);
		}

		foreach (GameObject obj in positionObjects) {
			StopObject(obj);
		}

		GameObject.Find ("inmateSprite").GetComponent<Animator>().Play("idle");
	}

	private void StopObject (GameObject obj)
	{
		switch (obj.tag){
		case "PhysicsScroller":
			obj.GetComponent<Rigidbody2D> ().inertia = 0;
			obj.GetComponent<PhysicsScroller>().velocity = new Vector2 (0, 0);
			break;
		case "PositionScroller":
			// Scrollers marked alwaysScroll keep moving. Others save their speed before it is
			// zeroed, so StartObject can restore it.
			if (obj.GetComponent<PositionScroller>().alwaysScroll == false) {
				obj.GetComponent<PositionScroller> ().UpdatePreviousScrollSpeed ();
				obj.GetComponent<PositionScroller> ().speed = new Vector2 (0, 0);
			}
			break;
		}
	}

	public void StartLevel ()
	{
		isMoving = true;
		velocity = initialVelocity;

		physicsObjects = GameObject.FindGameObjectsWithTag ("PhysicsScroller");
		GameObject[] positionObjects = GameObject.FindGameObjectsWithTag ("PositionScroller");
		GameObject[] slowObjects = GameObject.FindGameObjectsWithTag ("SlowedScroller");

		foreach (GameObject obj in physicsObjects) {
			StartObject(obj);
		}

		foreach (GameObject obj in positionObjects) {
			StartObject(obj);
		}

		foreach (GameObject obj in slowObjects) {
			ReverseSpeed(obj);
		}
			
		GameObject.Find ("inmateSprite").GetComponent<Animator>().Play("running");
	}

	private void StartObject (GameObject obj)
	{
		switch (obj.tag){
		case "PhysicsScroller":
			// This reads the field that StartLevel has just reset to initialVelocity, so it must
			// run after that reset.
			obj.GetComponent<PhysicsScroller> ().velocity = velocity;
			obj.GetComponent<Rigidbody2D> ().inertia = 0f;
			break;
		case "PositionScroller":
			if (obj.GetComponent<PositionScroller>().alwaysScroll == false) {
				obj.GetComponent<PositionScroller> ().speed = obj.GetComponent<PositionScroller> ().GetPreviousScrollSpeed ();
			}
			break;
		}
	}


	private void SetVelocityOfObject(GameObject obj){
		obj.GetComponent<Rigidbody2D> ().velocity = velocity;
	}

	private void ReverseSpeed(GameObject obj){
	}

	public void StartAllSmoke(){

		GameObject[] smokeObjects= {GameObject.Find ("inmateSmokeTrail"), GameObject.Find ("ballSmokeTrail")};

		foreach (GameObject obj in smokeObjects) {
			// Each trail is placed 0.151 below this object and parented to it so it follows along,
			// then its emission is turned on.
			obj.transform.position = new Vector3 (transform.position.x, transform.position.y -0.151f, transform.position.z);
			obj.transform.parent = transform;
			obj.GetComponent<ParticleSystem> ().enableEmission = true;
		}
	}

	public void StopAllSmoke(){

		GameObject[] smokeObjects= {GameObject.Find ("inmateSmokeTrail"), GameObject.Find ("ballSmokeTrail")};

		foreach (GameObject obj in smokeObjects) {
			// The trails are reparented to Platforms so they stop following this object once
			// emission is off.
			obj.transform.parent = GameObject.Find("Platforms").GetComponent<Transform>();
			obj.GetComponent<ParticleSystem> ().enableEmission = false;
		}
	}

	public void CreateSmokePuff(GameObject parent, Vector2 position){
		// The new puff is the last element of the list, hence the Count - 1 index. It is kept in
		// effects and parented to the given object.
		effects.Add (Instantiate (smokePuffPrefab));
		effects[effects.Count - 1].transform.position = position;
		effects[effects.Count - 1].transform.parent = parent.transform;
	}

	public void CreateDustTrail(GameObject parent, Vector2 position){
	}
}
