/*
 * Collects a coin when the player touches it, then plays the sound and the shared CoinExplosion
 * particles, adds the coin to Main and hides itself.
 */
using UnityEngine;

public class CoinBehaviour : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	void OnCollisionEnter2D(Collision2D coll)
	{

	}

	void OnTriggerEnter2D (Collider2D other){
		if (other.transform.tag == "Player") {
			// This is an exact type match, so only the player's CircleCollider2D collects the coin
			// and its other colliders are ignored.
			if (other.GetType() == typeof(CircleCollider2D)){
				GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayCoinGetSound ();

				GameObject.Find ("CoinExplosion").transform.position = transform.position;
				GameObject.Find ("CoinExplosion").GetComponent<ParticleSystem>().Play();

				GameObject.Find ("Main").GetComponent<Main>().AddCoin();

				gameObject.SetActive(false);
			}
		}
	}
}
