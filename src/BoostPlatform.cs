/*
 * Launches the player's circle collider upward when it enters the trigger and keeps pushing it up
 * while it stays inside.
 */
using UnityEngine;

public class BoostPlatform : MonoBehaviour {
    
    public float initialBoostStrength = 100f;
    public float continuousBoostStrength = 10f;

	void Start () {
	    
	}

	void Update () {
	    
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        // The exact type comparison lets only a CircleCollider2D react; any other collider type on
        // the player is ignored. Entering also zeroes the horizontal velocity.
        if (other.transform.tag == "Player" && (typeof(CircleCollider2D)) == other.GetType())
        {
            GameObject.Find("AudioManager").GetComponent<AudioManager>().playBoostEnteredSound();
            other.transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0, initialBoostStrength);
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.transform.tag == "Player" && (typeof(CircleCollider2D)) == other.GetType())
        {
            // The push is scaled by Time.deltaTime so the rate is per second: with 10 and a 0.02 s
            // step, each call adds 0.2 to the vertical speed.
            other.transform.GetComponent<Rigidbody2D>().velocity += new Vector2(0, continuousBoostStrength) * Time.deltaTime;
        }
    }
}
