/*
 * Finds a scene object by name at Start and snaps this object's position onto it every frame,
 * looking it up again when the reference is null or destroyed.
 */
using UnityEngine;

public class FollowObject : MonoBehaviour {

	public string objectName;
	
	private Transform objectToFollow;
	private Transform thisTransfrom;

	// Use this for initialization
	void Start () 
	{
		objectToFollow = GameObject.Find(objectName).transform;
		thisTransfrom = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!objectToFollow){
			objectToFollow = GameObject.Find(objectName).transform;
		}
	
		thisTransfrom.position = objectToFollow.position;
	}
}
