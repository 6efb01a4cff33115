using UnityEngine;

public class PrizeImageAnimation : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	/// <summary>
	/// Plays the cash sound; has no caller in this class.
	/// </summary>
	public void PlayCashNoise(){
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayGetCashSound ();
	}
}
