/*
 * Copies chosen Euler angles of the main camera onto this object each frame and leaves the other
 * axes as they are; Start caches the transform that Update writes.
 */
using UnityEngine;

public class FollowCameraRotation : MonoBehaviour {

	public bool followXRotation;
	public bool followYRotation;
	public bool followZRotation;

	private Transform thisTransform;

	// Use this for initialization
	void Start () 
	{
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The three checks run in order, and each rebuilds the rotation from the current angles,
		// so enabling several axes combines their results; Camera.main must exist.
		if(followXRotation)
		{
			thisTransform.rotation = Quaternion.Euler(Camera.main.transform.eulerAngles.x, thisTransform.eulerAngles.y, thisTransform.eulerAngles.z);
		}
		
		if(followYRotation)
		{
			thisTransform.rotation = Quaternion.Euler(thisTransform.eulerAngles.x, Camera.main.transform.eulerAngles.y, thisTransform.eulerAngles.z);
		}
		
		if(followZRotation)
		{
			thisTransform.rotation = Quaternion.Euler(thisTransform.eulerAngles.x, thisTransform.eulerAngles.y, Camera.main.transform.eulerAngles.z);
		}
	}
}
