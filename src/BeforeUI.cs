/*
 * Shows or hides a character-select overlay by switching individual Image and ScrollRect
 * components on and off, forwards play requests to the Main component, and reports how many
 * characters the selection wheel holds.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BeforeUI : MonoBehaviour {

	/// <summary>
	/// Records whether the overlay is shown; each CharacterSelectButton call flips it, so the first
	/// call after load shows the overlay.
	/// </summary>
	bool InCharacterSelectScreen = false;

	private static Dictionary<string, int> lookupMap;

	// Use this for initialization
    void Start()
    {
    }

    void Update()
    {
    }

	/// <summary>
	/// Main is looked up by name on every call, so an active scene object named exactly Main must
	/// exist.
	/// </summary>
	public void PlayPanel()
    {
		GameObject.Find("Main").GetComponent<Main>().StartGame();
    }

	public void OnCharacterSelect(Button btn) {
		switch (btn.name) {
		case "head_0":
			if (PlayerPrefs.GetInt("Unlockedhead_0") == 1) {
			}
			break;
		case "head_1":
			if (PlayerPrefs.GetInt("Unlockedhead_1") == 1) {
			}
			break;
		case "head_2":
			if (PlayerPrefs.GetInt("Unlockedhead_2") == 1) {
			}
			break;
		case "head_3":
			if (PlayerPrefs.GetInt("Unlockedhead_3") == 1) {
			}
			break;
		case "head_4":
			if (PlayerPrefs.GetInt("Unlockedhead_4") == 1) {
			}
			break;
		case "head_5":
			if (PlayerPrefs.GetInt("Unlockedhead_5") == 1) {
			}
			break;
		case "head_6":
			if (PlayerPrefs.GetInt("Unlockedhead_6") == 1) {
			}
			break;
		case "head_7":
			if (PlayerPrefs.GetInt("Unlockedhead_7") == 1) {
			}
			break;
		case "head_8":
			if (PlayerPrefs.GetInt("Unlockedhead_8") == 1) {
			}
			break;
		case "head_9":
			if (PlayerPrefs.GetInt("Unlockedhead_9") == 1) {
			}
			break;
		}
	}

	/// <summary>
	/// Only components are disabled, not GameObjects, so GameObject.Find, which sees only active
	/// objects, still locates these objects after hiding; a second call reverses the first.
	/// </summary>
	public void CharacterSelectButton() {
		if (InCharacterSelectScreen) {
			InCharacterSelectScreen = false;
			GameObject.Find("CharacterSelectBackground").GetComponent<Image>().enabled = false;
			GameObject.Find("CharacterSelectWheel").GetComponent<Image>().enabled = false;
			GameObject.Find("CharacterSelectWheel").GetComponent<ScrollRect>().enabled = false;
			// Returns the panel's own Image as well as every descendant's, and disabled Image
			// components are still returned, so the show branch re-enables what the hide branch
			// turned off.
			Image[] images = GameObject.Find("CharactersPanel").GetComponentsInChildren<Image>();
			foreach (Image theImage in images) {
				theImage.enabled = false;
			}
		}
		else {
			InCharacterSelectScreen = true;
			GameObject.Find("CharacterSelectBackground").GetComponent<Image>().enabled = true;
			GameObject.Find("CharacterSelectWheel").GetComponent<Image>().enabled = true;
			GameObject.Find("CharacterSelectWheel").GetComponent<ScrollRect>().enabled = true;
			Image[] images = GameObject.Find("CharactersPanel").GetComponentsInChildren<Image>();
			foreach (Image theImage in images) {
				theImage.enabled = true;
			}
		}
	}

	/// <summary>
	/// The count is the length of the wheel's sprites array, so adding a sprite there raises it; a
	/// missing SelectionWheel object makes this throw.
	/// </summary>
	public int GetNumberOfCharacters() {
		return GameObject.Find("SelectionWheel").GetComponent<CharacterSelectionWheel>().sprites.Length;
	}

}
