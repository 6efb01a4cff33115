using UnityEngine;
using UnityEngine.UI;

public class MoreGames : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// No body; this method does nothing when called.
	/// </summary>
	public void KnucklesButton()
	{
	}

}
