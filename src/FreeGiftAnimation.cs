/*
 * Passes a cash sound request on to the scene's AudioManager; Start and Update do nothing.
 */
using UnityEngine;

public class FreeGiftAnimation : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void PlayGetCashSound()
	{
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayGetCashSound();
	}
}
