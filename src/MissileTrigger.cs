/*
 * Launches its assigned missile the first time the player's circle collider enters this trigger,
 * then removes itself so it fires once.
 */
using UnityEngine;

public class MissileTrigger : MonoBehaviour
{
	public GameObject parentMissile;

	// Use this for initialization
	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.transform.tag == "Player" && other.GetType () == typeof(CircleCollider2D)) {
			Camera.main.GetComponent<CameraShake> ().Shake (0.05f, 0.02f);
			parentMissile.SetActive (true);
			parentMissile.GetComponent<MissileBehaviour> ().LaunchMissile ();
			Destroy (transform.gameObject);
		}
	}
}
