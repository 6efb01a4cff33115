using UnityEngine;

public class NoInternetPopUp : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Only hides the popup, so it can be shown again without being rebuilt.
	/// </summary>
	public void Deactivate ()
	{
		gameObject.SetActive (false);
	}
}
