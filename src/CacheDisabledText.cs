using UnityEngine;
using UnityEngine.UI;
public class CacheDisabledText : MonoBehaviour {

    public Text[] cachedText;
    

	// Use this for initialization
	void Start () {

       
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
