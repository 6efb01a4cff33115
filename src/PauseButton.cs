/*
 * Pauses the game by setting timeScale to 0, showing the pause popup and storing Pause as
 * CurrentScene; UnPause reverses each step.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{

	public GameObject pausePopUp;

	[SerializeField] private bool paused = false;
	private bool minimized = false;

	public bool Paused
	{
		get{ return paused; }
		set{ paused = value; }
	}

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	public void Pause()
	{
		PlayerPrefs.SetString("CurrentScene", "Pause");
		Time.timeScale = 0;

		pausePopUp.SetActive(true);

		paused = true;
	}

	public void UnPause()
	{
		PlayerPrefs.SetString("CurrentScene", "InGame");
		Time.timeScale = 1;

		pausePopUp.SetActive(false);
		paused = false;
	}

	void OnApplicationPause(bool focusStatus)
	{
		// Pause runs on every application pause callback, whether focusStatus is true or false.
		minimized = focusStatus;
		Pause ();
	}


}
