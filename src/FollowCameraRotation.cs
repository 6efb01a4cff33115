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
			temp = Quaternion.Euler(Camera.main.transform.eulerAngles.x, thisTransform.eulerAngles.y, thisTransform.eulerAngles.z);
			thisTransform.rotation = temp;
		}
		
		if(followYRotation)
		{
			var temp = new Quaternion ();
			temp = Quaternion.Euler(thisTransform.eulerAngles.x, Camera.main.transform.eulerAngles.y, thisTransform.eulerAngles.z);
			thisTransform.rotation = temp;
		}
		
		if(followZRotation)
		{
			var temp = new Quaternion ();
			temp = Quaternion.Euler(thisTransform.eulerAngles.x, thisTransform.eulerAngles.y, Camera.main.transform.eulerAngles.z);
			thisTransform.rotation = temp;
		}
	}
}
