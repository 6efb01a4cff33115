using UnityEngine;

/// <summary>
/// Holds Rigidbody2D velocity constant on locked axes, reapplying it every frame in Update, not in
/// FixedUpdate.
/// </summary>
public class LockVelocity : MonoBehaviour
{

	//Up arrows if you want to lock axis.
	public bool lockXAxis = false;
	/// <summary>
	/// Locked axes hold the velocity read at Start; a body at rest then stays at zero on that axis.
	/// </summary>
	public bool lockYAxis = false;

	private Vector3 startingVelocity;
	[SerializeField] private Rigidbody2D thisRigidBody2D;

	// Use this for initialization
	void Start()
	{
		// Requires a Rigidbody2D on the same object; the serialized reference is overwritten.
		thisRigidBody2D = transform.GetComponent<Rigidbody2D>();
		startingVelocity = thisRigidBody2D.velocity;
	}
	
	// Update is called once per frame
	void Update()
	{
		//When you set lockXAxis / lockYAxis to false it will no longer keep track of that axis.
		if (lockXAxis == false) {
			startingVelocity.x = thisRigidBody2D.velocity.x;
		}

		if (lockYAxis == false) {
			startingVelocity.y = thisRigidBody2D.velocity.y;
		}

		thisRigidBody2D.velocity = startingVelocity;
	}
}
