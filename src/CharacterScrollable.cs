using UnityEngine;
using UnityEngine.UI;

public class CharacterScrollable : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Existing listeners are cleared first so this button only calls SelectButton on the
		// wheel, once per click.
		transform.GetComponent<Button>().onClick.RemoveAllListeners();
		transform.GetComponent<Button>().onClick.AddListener(()=>{GameObject.Find("SelectionWheel").GetComponent<CharacterSelectionWheel>().SelectButton();});
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
