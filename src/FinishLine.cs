using UnityEngine;

public class FinishLine : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		// Any collider on the player, whatever its type, ends the game.
		if (coll.transform.tag == "Player") {
			//Initiate end game.
			GameObject.Find("Main").GetComponent<Main>().EndGame(true);
		}
	}

}
