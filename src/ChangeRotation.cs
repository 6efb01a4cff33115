/*
 * When the inmate's circle collider enters this trigger, the main camera is told to rotate to this
 * zone's angle.
 */
using UnityEngine;

public class ChangeRotation : MonoBehaviour {
    public float rotation;

	void Start () {
	    
	}
	
	void Update () {
	    
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "inmate" && (typeof(CircleCollider2D)) == other.GetType())
        {
            GameObject.Find("Main Camera").GetComponent<CameraRotation>().SetTargetRotation(rotation);
        }
    }
}
