using UnityEngine;
using UnityEngine.UI;

public class CachedObjects : MonoBehaviour {

    public GameObject noInternetPopUp;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
