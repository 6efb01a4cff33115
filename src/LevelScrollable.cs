using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LevelScrollable : MonoBehaviour {

	void Start () {
		// Clicks are forwarded to the wheel, which decides which level is selected.
		UnityAction call = delegate {
			GameObject.Find ("SelectionWheel").GetComponent<LevelSelectionWheel> ().SelectButton ();
		};

		this.transform.GetComponent<Button>().onClick.AddListener(call);
	}

	void Update () {
		
	}
}
