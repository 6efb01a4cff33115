/*
 * Swings a collectible back and forth about z. When the player's circle collider touches it, it
 * plays an explosion and camera shake sized by its tier, then records the pickup in PlayerPrefs so
 * it stays gone in that level.
 */
using UnityEngine;

public class IceLolly : MonoBehaviour
{

	public float minAngle = 0f;
	public float maxAngle;
	public float rotationSpeed;

	private float angle;
	private float currentAngle;
	private float previousAngle;

	private Vector2 rotationOrigin;
	private Transform thisTransform;

	// Use this for initialization
	void Start()
	{
		angle = rotationSpeed;
		thisTransform = transform;

		// The key is the scene name plus the object name, and 1 means already collected, so the
		// lolly is hidden on load.
		if (PlayerPrefs.GetInt (Application.loadedLevelName + transform.name) == 1) {
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		previousAngle = currentAngle;
		currentAngle = thisTransform.eulerAngles.z;

		// The swing reverses only on the frame z crosses above maxAngle; for example, with
		// maxAngle 30, going from 29 to 31 turns the swing negative.
		if (currentAngle > maxAngle && previousAngle < maxAngle) {
			angle = -rotationSpeed;
		}

		// eulerAngles.z wraps into 0 to 360, so the lower bound is tested as minAngle plus 360.
		// With minAngle -30, the swing turns positive when z drops below 330 after being at or
		// above it.
		if (currentAngle < minAngle + 360 && previousAngle >= minAngle + 360) {
			angle = rotationSpeed;
		}

		thisTransform.Rotate (0, 0, angle * Time.deltaTime, Space.Self);
	}

	void OnTriggerEnter2D (Collider2D other){

		if (PlayerPrefs.GetInt (Application.loadedLevelName + transform.name) == 0) {
			if (other.gameObject.tag == "Player") {
				if (other.GetType() == typeof(CircleCollider2D)){
					// A name containing Basic, then one containing Intermediate, picks the smaller
					// shakes. Any other name gets the Advanced effect and the strongest shake,
					// 0.05.
					if (transform.name.Contains("Basic")) {
						GameObject.Find ("BasicLollyExplosion").transform.position = thisTransform.GetChild(0).transform.position;
						GameObject.Find ("BasicLollyExplosion").GetComponent<ParticleSystem>().Play();
						Camera.main.GetComponent<CameraShake> ().Shake (0.01f, 0.02f);
					} else if (transform.name.Contains("Intermediate")) {
						GameObject.Find ("IntermediateLollyExplosion").transform.position = thisTransform.GetChild(0).transform.position;
						GameObject.Find ("IntermediateLollyExplosion").GetComponent<ParticleSystem>().Play();
						Camera.main.GetComponent<CameraShake> ().Shake (0.025f, 0.02f);
					} else {
						GameObject.Find ("AdvancedLollyExplosion").transform.position = thisTransform.GetChild(0).transform.position;
						GameObject.Find ("AdvancedLollyExplosion").GetComponent<ParticleSystem>().Play();
						Camera.main.GetComponent<CameraShake> ().Shake (0.05f, 0.02f);
					}


					GameObject.Find ("AudioManager").GetComponent<AudioManager> ().playIceLollyGetSound ();
					PlayerPrefs.SetInt(Application.loadedLevelName+transform.name, 1);

					gameObject.SetActive(false);
				}
			}
		}
	}
}
