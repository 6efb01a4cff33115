/*
 * Tracks followTarget on the enabled axes only, setting this object's x or y to the target's value
 * plus offset each frame; z and disabled axes keep their own values.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour {

	public Transform followTarget;
	
	public Vector2 offset;
	
	public bool xAxis;
	public bool yAxis;

	private Transform thisTransform;

	// Use this for initialization
	void Start () 
	{
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		var pos = thisTransform.position;
		
		// Example: target at (4, 1), offset (0, 2) and only yAxis on gives y = 3 and leaves x
		// unchanged.
		if(xAxis)
			pos.x = followTarget.position.x + offset.x;
		
		if(yAxis)
			pos.y = followTarget.position.y + offset.y;
			
		thisTransform.position = pos;
	}
}
