using UnityEngine;

/// <summary>
/// World-space version of LockLocalPosition: locked axes keep the world position from Start.
/// </summary>
public class LockPosition : MonoBehaviour
{

	//Up arrows if you want to lock axis.
	public bool lockXAxis = false;
	/// <summary>
	/// Changing a lock at runtime freezes that axis wherever it is when the next Update runs,
	/// because startingPos is updated every frame.
	/// </summary>
	public bool lockYAxis = false;

	private Vector3 startingPos;
	[SerializeField] private Transform thisTransform;

	public Vector3 StartingPos
	{
		get { return startingPos; }
		set { startingPos = value; }
	}

	// Use this for initialization
	void Start()
	{
		thisTransform = transform;
		// Captured in Start, so moves made before then become the locked value.
		startingPos = thisTransform.position;
	}
	
	// Update is called once per frame
	void Update()
	{
		//When you set lockXAxis / lockYAxis to false it will no longer keep track of that axis.
		if (lockXAxis == false) {
			startingPos.x = thisTransform.position.x;
		}

		if (lockYAxis == false) {
			startingPos.y = thisTransform.position.y;
		}

		//Set the position to current position.
		thisTransform.position = startingPos;
	}
}
