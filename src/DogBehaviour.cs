using UnityEngine;

/// <summary>
/// Chases the player at a set speed while the game is in play, until it runs into a platform's side.
/// </summary>
public class DogBehaviour : MonoBehaviour
{
	public float speed;

	private bool chasing = true;
	private Main main;

	// Use this for initialization
	void Start()
	{
		main = GameObject.Find("Main").GetComponent<Main>();
	}

	// Update is called once per frame
	void Update()
	{
		if (chasing && main.currentState == Main.GameState.during) {
			Rigidbody2D body = GetComponent<Rigidbody2D>();
			body.velocity = new Vector2(speed, body.velocity.y);
		}
	}

	/// <summary>
	/// Stops the horizontal run for good; the dog no longer chases after this.
	/// </summary>
	public void StopChasing()
	{
		chasing = false;
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		body.velocity = new Vector2(0, body.velocity.y);
	}
}
