/*
 * Each frame, clamps its object's position into [xMin, xMax] and [yMin, yMax] for whichever axes
 * are enabled, then writes the position back.
 */
using UnityEngine;

public class SetBounds : MonoBehaviour {
	
	public bool boundXAxis;
	public float xMin;
	public float xMax;
	
	public bool boundYAxis;
	public float yMin;
	public float yMax;
	
	private Vector3 currentPos;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		currentPos = transform.position;
		if(boundXAxis){
			if(currentPos.x < xMin){ currentPos.x = xMin; }
			// If xMin is above xMax this later test wins, and x ends at xMax.
			if(currentPos.x > xMax){ currentPos.x = xMax; }
		}
		if(boundYAxis){
			if(currentPos.y < yMin){ currentPos.y = yMin; }
			if(currentPos.y > yMax){ currentPos.y = yMax; }
		}
		transform.position = currentPos;
	}
}
