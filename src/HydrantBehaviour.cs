/*
 * Sprays water when the player's circle collider enters. It shakes the camera lightly and plays
 * the first child's particle system, the local sound and the AudioManager's hydrant sound.
 */
using UnityEngine;

public class HydrantBehaviour : MonoBehaviour {
	
	private GameObject waterEffect;

	// Use this for initialization
	void Start () 
	{	
		waterEffect = transform.GetChild(0).gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// The isPlaying check ignores repeat hits while the water is still spraying.
		if(other.transform.tag == "Player" && other.GetType() == typeof(CircleCollider2D) && waterEffect.GetComponent<ParticleSystem>().isPlaying == false)
		{	
			
			Camera.main.GetComponent<CameraShake>().Shake(0.025f,0.02f);
			
			
			waterEffect.GetComponent<ParticleSystem>().Play();
			transform.GetComponent<AudioSource>().PlayOneShot(transform.GetComponent<AudioSource>().clip);
			
			GameObject.Find("AudioManager").GetComponent<AudioManager>().playHydrantHitSound();
		}
	}
}
