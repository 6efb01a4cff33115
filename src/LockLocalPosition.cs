/*
 * Pins chosen axes of the local position to their value at Start. Each frame, unlocked axes copy
 * the current value and locked axes write back the stored one. z always stays at its stored value.
 */
using UnityEngine;

public class LockLocalPosition : MonoBehaviour
{

	public bool lockXAxis = false;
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
		startingPos = thisTransform.localPosition;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (lockXAxis == false) {
			startingPos.x = thisTransform.localPosition.x;
		}

		if (lockYAxis == false) {
			startingPos.y = thisTransform.localPosition.y;
		}

		thisTransform.localPosition = startingPos;
	}
}
