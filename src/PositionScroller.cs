/*
 * Scrolls its transform by speed times direction each frame during play, and after play too when
 * alwaysScroll is set, optionally moving the main camera by the same amount. When looping,
 * renderer children are kept in a list sorted by x. Once the leftmost has scrolled fully past the
 * secondary camera, it jumps to just after the rightmost and moves to the end of the list, making
 * an endless strip. ChangeStage gives every child the same sprite and hides them all when it is
 * named "tile_blank".
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PositionScroller : MonoBehaviour
{
	public bool isLinkedToCamera;
	public bool isLooping;
	private List<Transform> backgroundPart;
	public bool alwaysScroll;
	public Vector2 speed = new Vector2(1, 1);
	/// <summary>
	/// This is a copy of speed taken at Initialise and returned by GetPreviousScrollSpeed.
	/// </summary>
	private Vector2 previousSpeed = new Vector2(1, 1);
	public Vector2 direction = new Vector2(-1, 0);
	public Sprite[] sprites;
	int currentStage;
	Main main;
	Camera backgroundCamera;
	
	public int CurrentStage{
		get{ return currentStage; }
		set{ currentStage = value; }
	}
	
	void Start(){
		main = GameObject.Find("Main").GetComponent<Main>();
		backgroundCamera = GameObject.Find("SecondaryCamera").GetComponent<Camera>();		
		Initialise();
	}
	public void Initialise(){
		previousSpeed = speed;
		if (isLooping)		{
			backgroundPart = new List<Transform>();
			for (int i = 0; i < transform.childCount; i++)			{
				Transform child = transform.GetChild(i);
				if (child.GetComponent<Renderer>() != null)				{
					backgroundPart.Add(child);
				}
				
			}
			// Sorting makes index 0 the leftmost child and the last entry the rightmost, and
			// recycling keeps that order.
			backgroundPart = backgroundPart.OrderBy(t => t.position.x).ToList();
			// At start this only sets visibility from stage 0; it does not assign sprites.
			CheckForBlankImage(0);
		}	
	}
	
	void Update ()	{
		switch(main.currentState){
			case Main.GameState.beginning:
			break;
			case Main.GameState.during:
				Move();
			break;
			case Main.GameState.after:
				if(alwaysScroll){
					Move();
				}
			break;
		}
	}
	void Move(){

		// Example: speed (2, 1) and direction (-1, 0) give (-2, 0, 0) per second, or -0.04 at a
		// deltaTime of 0.02.
		Vector3 movement = new Vector3(speed.x * direction.x, speed.y * direction.y, 0);
		movement *= Time.deltaTime;
		transform.Translate(movement);
		
		if(isLinkedToCamera){
			Camera.main.transform.Translate(movement);
		}		
		if(isLooping){

			Transform firstChild = backgroundPart.FirstOrDefault();		
			// Children showing "tile_blank" are never recycled.
			if(firstChild.GetComponent<SpriteRenderer>().sprite.name != "tile_blank"){
				if (firstChild != null) {		
					if (firstChild.position.x < backgroundCamera.transform.position.x) {					
					   // The right edge is the child's x plus its sprite width, and only children
					   // already left of the camera's x reach this test.
					   if (firstChild.position.x + (firstChild.GetComponent<SpriteRenderer>().bounds.max - firstChild.GetComponent<SpriteRenderer>().bounds.min).x < backgroundCamera.transform.position.x - backgroundCamera.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x ) {
						
							Transform lastChild = backgroundPart.LastOrDefault();
							Vector3 lastPosition = lastChild.transform.position;
							Vector3 lastSize = (lastChild.GetComponent<Renderer>().bounds.max - lastChild.GetComponent<Renderer>().bounds.min);							
							// The child is placed flush after the last one, keeping its y and z.
							// Example: last at x 10 with width 4 gives x 14.
							firstChild.position = new Vector3(lastPosition.x + lastSize.x, firstChild.position.y, firstChild.position.z);
							backgroundPart.Remove(firstChild);
							backgroundPart.Add(firstChild);
						}
					}
				}
			} 
		}
	}
	public void ChangeStage(int newStage){
		foreach (Transform child in backgroundPart)
		{
			// newStage indexes sprites, so it must be within the array.
			child.GetComponent<SpriteRenderer>().sprite = sprites[newStage];
			CheckForBlankImage(newStage);
		}
	}
	void CheckForBlankImage(int stage){
		foreach (Transform child in backgroundPart)
		{
			if(sprites[stage].name == "tile_blank"){
				child.GetComponent<SpriteRenderer>().enabled = false;
			} else {
				child.GetComponent<SpriteRenderer>().enabled = true;
			}
		}	
	}
	public Vector2 GetPreviousScrollSpeed(){
		return previousSpeed;
	}
	public void UpdatePreviousScrollSpeed(){
	}
	
}
