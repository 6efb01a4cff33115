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
		if(followXRotation)
		{
			var temp = new Quaternion ();
			temp = new Quaternion(Camera.main.transform.rotation.x,thisTransform.rotation.y, thisTransform.rotation.z, thisTransform.rotation.w);
			thisTransform.rotation = temp;
		}
		
		if(followYRotation)
		{
			var temp = new Quaternion ();
			temp = new Quaternion(thisTransform.rotation.x, Camera.main.transform.rotation.y, thisTransform.rotation.z, thisTransform.rotation.w);
			thisTransform.rotation = temp;
		}
		
		if(followZRotation)
		{
			var temp = new Quaternion ();
			temp = new Quaternion(thisTransform.rotation.x, thisTransform.rotation.y, Camera.main.transform.rotation.z, thisTransform.rotation.w);
			thisTransform.rotation = temp;
		}
	}
}
