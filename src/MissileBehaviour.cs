/*
 * Drives a hidden missile that, once launched, flies left and explodes on contact while a warning
 * marker flashes at the screen's left edge level with it. LaunchMissile turns on the sprite,
 * collider, flame and two sounds and sets launched, which gates all movement in Update. Every
 * impact reuses one shared explosion particle system found by name in Awake.
 */
using UnityEngine;

public class MissileBehaviour : MonoBehaviour
{

	public float speed;
	public GameObject missileFlame;
	public GameObject warningImage;
	public float flashDelay = 0.1f;
	float flashTimer;
	Transform thisTransform;
	SpriteRenderer thisSpriteRenderer;
	BoxCollider2D thisBoxCollider2D;
	GameObject missileExplosion;
	SpriteRenderer warningImageRenderer;
	bool launched;

	public bool Launched {
		get {
			return launched;
		}
		set {
			launched = value;
		}
	}

	// Use this for initialization
	void Awake ()
	{
		thisTransform = transform;
		thisSpriteRenderer = transform.GetComponent<SpriteRenderer> ();
		thisBoxCollider2D = transform.GetComponent<BoxCollider2D> ();
		missileExplosion = GameObject.Find ("MissileExplosion");
		// warningImage must be assigned in the Inspector, or Awake throws here.
		warningImageRenderer = warningImage.GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (launched) {
			thisTransform.position -= new Vector3 (speed * Time.deltaTime, 0);
			if (warningImage) {
				// The marker's x is the world point 5% of the screen width from the left, e.g. 40
				// pixels on an 800-pixel screen; its y tracks the missile.
				Vector3 warningImagePos = new Vector3 (Screen.width * 0.05f, 0, Camera.main.transform.position.z);
				warningImagePos = Camera.main.ScreenToWorldPoint (warningImagePos);
				warningImage.transform.position = new Vector2 (warningImagePos.x, thisTransform.position.y);
				// With flashDelay 0.1 the colour flips roughly ten times a second, one white-red
				// cycle per 0.2 seconds.
				flashTimer += Time.deltaTime;
				if (flashTimer >= flashDelay) {
					FlipWarningImageColour ();
					flashTimer = 0;
				}
			}
		}
	}

	void FlipWarningImageColour ()
	{
		if (warningImageRenderer.color == Color.white) {
			warningImageRenderer.color = Color.red;
		} else {
			warningImageRenderer.color = Color.white;
		}
	}

	/// <summary>
	/// Called by MissileTrigger once it has activated the missile, which runs Awake and caches the
	/// renderer and collider.
	/// </summary>
	public void LaunchMissile ()
	{
		missileFlame.SetActive (true);
		thisSpriteRenderer.enabled = true;
		warningImageRenderer.enabled = true;
		// Once the marker is destroyed a second later, the check on warningImage in Update fails
		// and the flashing stops.
		Destroy (warningImage, 1f);
		thisBoxCollider2D.enabled = true;
		transform.GetComponents<AudioSource> () [0].PlayOneShot (transform.GetComponents<AudioSource> () [0].clip);
		transform.GetComponents<AudioSource> () [1].PlayOneShot (transform.GetComponents<AudioSource> () [1].clip);
		thisTransform.tag = "LaunchedMissile";
		launched = true;
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.transform.tag == "Player" && other.GetType () == typeof(CircleCollider2D)) {
			missileExplosion.transform.position = thisTransform.position;
			missileExplosion.GetComponent<ParticleSystem> ().Play ();
			GameObject.Find ("AudioManager").GetComponent<AudioManager> ().playMissileExplosionSound ();
			// Destroy is deferred to the end of the frame, so the player and level updates below
			// still run.
			Destroy (gameObject);
			GameObject.Find ("Player").GetComponent<PlayerBehaviour> ().alive = false;
			GameObject.Find ("Level").GetComponent<Levelbehaviour> ().StopLevel ();
		} else if (!other.isTrigger) {
			Camera.main.GetComponent<CameraShake> ().Shake (0.05f, 0.02f);
			missileExplosion.transform.position = thisTransform.position;
			missileExplosion.GetComponent<ParticleSystem> ().Play ();
			GameObject.Find ("AudioManager").GetComponent<AudioManager> ().playMissileExplosionSound ();
			Destroy (gameObject);
		}
	}
}
