using UnityEngine;
using UnityEngine.UI;

public class LanguageScrollable : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Clicks go to the object named "LanguageSelectionWheel", found at click time.
		transform.GetComponent<Button> ().onClick.AddListener(() => { GameObject.Find("LanguageSelectionWheel").GetComponent<LanguageSelectionWheel>().SelectButton(); } );
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
