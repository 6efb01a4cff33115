using UnityEngine;

/// <summary>
/// Jitters the transform around where it stood when Shake was called, the shake fading by a fixed
/// amount each frame.
/// </summary>
public class CameraShake : MonoBehaviour {

	private Vector3 originPosition;
	private Quaternion originRotation;
	private float shakeDecay;
	private float shakeIntensity;
	private Transform thisTransform;

	// Use this for initialization
	void Start () {
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if (shakeIntensity > 0) {
			thisTransform.position = originPosition + Random.insideUnitSphere * shakeIntensity;
			// Raw quaternion components are offset, so the result is not normalised.
			thisTransform.rotation = new Quaternion (
				originRotation.x + Random.Range (-shakeIntensity,shakeIntensity) * .2f,
				originRotation.y + Random.Range (-shakeIntensity,shakeIntensity) * .2f,
				originRotation.z + Random.Range (-shakeIntensity,shakeIntensity) * .2f,
				originRotation.w + Random.Range (-shakeIntensity,shakeIntensity) * .2f);
			// Decay is per frame, not per second: 0.05 intensity with 0.02 decay lasts three
			// frames at any frame rate.
			shakeIntensity -= shakeDecay;
			// The last frame of the shake puts the transform back where the shake found it.
			if (shakeIntensity <= 0) {
				thisTransform.position = originPosition;
				thisTransform.rotation = originRotation;
			}
		}
	}

	/// <summary>
	/// Origin is taken at call time, so a new shake mid-shake can start from an already offset
	/// position.
	/// </summary>
	public void Shake(float intensity, float decay)
	{
		originPosition = thisTransform.position;
		originRotation = thisTransform.rotation;
		shakeIntensity = intensity;
		shakeDecay = decay;
	}
}
