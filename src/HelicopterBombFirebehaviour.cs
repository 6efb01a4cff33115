/*
 * Fire left by a bomb. When the player's circle collider enters it, it marks the Player's
 * PlayerBehaviour as not alive, stops the level and removes itself. The state switch in Update
 * takes no action.
 */
using UnityEngine;

public class HelicopterBombFirebehaviour : MonoBehaviour {

	private Main main;
	
	// Use this for initialization
	void Start () 
	{
		main = GameObject.Find("Main").GetComponent<Main>();
	}
	
	// Update is called once per frame
	void Update () {
	
		switch(main.currentState)
		{
			case Main.GameState.beginning:
				
				break;
			case Main.GameState.during:
				
				break;
			case Main.GameState.after:
				
				break;
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		// Only a CircleCollider2D on a Player-tagged object counts; other collider types are
		// ignored.
		if(other.transform.tag == "Player" && other.GetType() == typeof(CircleCollider2D))
		{	
			GameObject.Find("Player").GetComponent<PlayerBehaviour>().alive = false;
			GameObject.Find("Level").GetComponent<Levelbehaviour>().StopLevel();
			
			Destroy(transform.gameObject);
		}
	}
}
