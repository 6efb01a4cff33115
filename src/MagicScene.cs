using UnityEngine;

/// <summary>
/// Has no behaviour.
/// </summary>
public class MagicScene : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
	}
}
