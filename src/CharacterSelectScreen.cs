/*
 * Hides the character selection UI and records in the CurrentScene preference which context the
 * player returns to: "InGame" from a level scene, otherwise "MainMenu".
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectScreen : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BackButton()
    {
        if (Application.loadedLevelName.Contains("level"))
        {
            PlayerPrefs.SetString("CurrentScene", "InGame");
        }
        else
        {
            PlayerPrefs.SetString("CurrentScene", "MainMenu");
        }

        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();

        MakeInvisible();

    }

    /// <summary>
    /// MakeVisible does not reactivate this object. GetComponentInChildren without includeInactive
    /// skips inactive objects, so the object has to be active before this is called.
    /// </summary>
    public void MakeVisible()
    {
        GameObject.Find("CharacterWheelBackButton").GetComponent<Image>().enabled = true;
        GameObject.Find("CharacterWheelBackButton").GetComponent<Button>().enabled = true;


        transform.GetComponentInChildren<CharacterSelectionWheel>().MakeVisible();
    }
    public void MakeInvisible()
    {
        GameObject.Find("CharacterWheelBackButton").GetComponent<Image>().enabled = false;
        GameObject.Find("CharacterWheelBackButton").GetComponent<Button>().enabled = false;


        // The wheel is hidden before the object is deactivated, because once the object is
        // inactive the GetComponentInChildren call would no longer find it.
        transform.GetComponentInChildren<CharacterSelectionWheel>().MakeInvisible();
        gameObject.SetActive(false);
    }
}
