/*
 * A one-time trigger that calls the helicopter's Appear when a CircleCollider2D on an object named
 * "inmate" enters, then destroys itself.
 */
using UnityEngine;

public class HelicopterTrigger : MonoBehaviour {
	
	public GameObject helicopter;
	
	private Main main;
	
	private bool hit;
	
	// Use this for initialization
	void Start () 
	{
		main = GameObject.Find("Main").GetComponent<Main>();
	}
	
	// Update is called once per frame
	void Update () {
	
		// The destroy in the after state runs only once hit has been set.
		if(hit)
		{
			switch(main.currentState)
			{
				case Main.GameState.beginning:
					
					break;
				case Main.GameState.during:
						
					break;
				case Main.GameState.after:
					
					Destroy(transform.gameObject);
					
					break;
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.transform.name == "inmate" && other.GetType() == typeof(CircleCollider2D))
		{	
			helicopter.GetComponent<HelicopterBehaviour>().Appear();
			Destroy(transform.gameObject);
			
			hit = true;
		}
	}
}
