using UnityEngine;

/// <summary>
/// Called from an animation event to hide the coin once its animation ends.
/// </summary>
public class PlayCoinAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void TurnOffGameobject()
    {
        gameObject.SetActive(false);
    }
}
