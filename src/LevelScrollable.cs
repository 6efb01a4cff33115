/*
 * Wires this object's Button click to SelectButton on the SelectionWheel's LevelSelectionWheel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelScrollable : MonoBehaviour {

	void Start () {
		this.transform.GetComponent<Button>().onClick.AddListener(delegate {
			GameObject.Find ("SelectionWheel").GetComponent<LevelSelectionWheel> ().SelectButton ();
		});
	}

	void Update () {
		
	}
}
