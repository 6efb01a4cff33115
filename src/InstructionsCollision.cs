/*
 * Every collision of any kind with this object adds one to the jump count in the scene's
 * InstructionsMain.
 */
using UnityEngine;

public class InstructionsCollision : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		GameObject.Find("Main").GetComponent<InstructionsMain>().IncrementJumpCount();
	}
}
