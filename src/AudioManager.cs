/*
 * Plays music and sound effects from AudioSources indexed by position on this object. Indices 0–3
 * are the win, game, menu and lose songs, index 4 is the finish-level sound, and indices 5–18 each
 * hold an effect clip and also act as a rotating pool of players. Update switches between menu and
 * game music, but only after ChangeScene has flagged a scene change. Character jump and death
 * sounds live on the first and second child objects.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    /// <summary>
    /// Lets Update change the song once per ChangeScene; it stays true until one of the two
    /// matching transitions in Update happens.
    /// </summary>
    bool sceneChanged = true;

    string previousScene;
    string currentScene;

    /// <summary>
    /// Matches the 19 sources used by index: four songs, one finish sound and fourteen effect slots
    /// (5–18).
    /// </summary>
    const int NumberOfSources = 19;

    AudioClip menuMusic;
    AudioClip gameMusic;
    AudioClip gameOverWinMusic;
    AudioClip gameOverLoseMusic;

    AudioClip buttonPress;

    AudioClip jump;
    AudioClip hitGround;
    AudioClip breakGlass;
    AudioClip death;
    AudioClip coinGet;


    private GameObject characterJumpSounds;
    private GameObject characterDeathSounds;

    /// <summary>
    /// The next effect slot to play through; PlaySoundEffect cycles it from 5 to 18 and back.
    /// </summary>
    int soundEffectsPlayerIndex = 5;

    // Use this for initialization
    void Start () {
        characterJumpSounds = transform.GetChild(0).gameObject;
        characterDeathSounds = transform.GetChild(1).gameObject;

        previousScene = Application.loadedLevelName;
        currentScene = Application.loadedLevelName;

        PlayMenuMusic();
    }
	
	// Update is called once per frame
	void Update () {
        currentScene = Application.loadedLevelName;

        // Menu music returns only when going from a level to "MainMenu", and game music starts
        // only when entering a level from a non-level scene. Other transitions leave the current
        // song playing and sceneChanged still true.
        if (currentScene == "MainMenu" && previousScene.Contains("level") && sceneChanged)
        {
            PlayMenuMusic();
            sceneChanged = false;
        }
        if (currentScene.Contains("level") && !previousScene.Contains("level") && sceneChanged)
        {
            PlayGameMusic();
            sceneChanged = false;
        }
        
    }

    //method to help with changing between scenes

    public void ChangeScene()
    {
        // Meant to be called before leaving a scene: previousScene takes the scene Update last
        // saw, so the next Update can compare it with the newly loaded one.
        previousScene = currentScene;
        sceneChanged = true;
    }

    /*
    Different possible sounds to play
    */
    public void PlayMenuMusic()
    {
        // An already-playing song is not restarted; otherwise all four songs are stopped first so
        // that only one song plays at a time.
        if (transform.GetComponents<AudioSource>()[2].isPlaying == false)
        {
            StopAllSongs();
            transform.GetComponents<AudioSource>()[2].Play();
        }

    }

    public void PlayGameMusic()
    {
        if (transform.GetComponents<AudioSource>()[1].isPlaying == false)
        {
            StopAllSongs();
            transform.GetComponents<AudioSource>()[1].Play();
        }
    }

    public void PlayGameOverWinMusic()
    {
        if (transform.GetComponents<AudioSource>()[0].isPlaying == false)
        {
            StopAllSongs();
            transform.GetComponents<AudioSource>()[0].Play();
        }
    }

    public void PlayGameOverLoseMusic()
    {
        if (transform.GetComponents<AudioSource>()[3].isPlaying == false)
        {
            StopAllSongs();
            transform.GetComponents<AudioSource>()[3].Play();
        }
    }
    public void playBoostEnteredSound()
    {
        PlaySoundEffect(18);
    }
    public void playEnemyDeathSound()
    {
        PlaySoundEffect(17);
    }
    public void playIceLollyGetSound()
    {
        PlaySoundEffect(16);
    }
    public void playMissileExplosionSound()
    {
        PlaySoundEffect(15);
    }
    public void playDogDeathSound()
    {
        PlaySoundEffect(14);
    }

    public void playHydrantHitSound()
    {
        PlaySoundEffect(13);
    }

    public void PlayBallJumpSound()
    {
        PlaySoundEffect(12);
    }

    public void PlayCrateHitGroundSound()
    {
        PlaySoundEffect(11);
    }

    public void PlayCrateOpenSound()
    {
        PlaySoundEffect(10);
    }

    public void PlayGetCashSound()
    {
        PlaySoundEffect(9);
    }

    public void PlayButtonPressSound()
    {
        PlaySoundEffect(8);
    }

    public void PlayHitGroundSound()
    {
        PlaySoundEffect(7);
    }

    public void PlayBreakGlassSound()
    {
        PlaySoundEffect(6);
    }

    public void PlayCoinGetSound()
    {
        PlaySoundEffect(5);
    }

    public void PlayFinishLevelSound()
    {
        if (transform.GetComponents<AudioSource>()[4].isPlaying == false)
        {
            transform.GetComponents<AudioSource>()[4].PlayOneShot(transform.GetComponents<AudioSource>()[4].clip);
        }
    }

    /// <summary>
    /// The clip comes from the requested slot, but it is played through the rotating slot so that
    /// overlapping effects do not cut each other off. For example, a slot index of 18 plays the
    /// clip and then rises to 19, which is past 18, so it wraps back to 5.
    /// </summary>
    void PlaySoundEffect(int soundEffect)
    {
        transform.GetComponents<AudioSource>()[soundEffectsPlayerIndex].PlayOneShot(transform.GetComponents<AudioSource>()[soundEffect].clip);

        soundEffectsPlayerIndex++;
        if (soundEffectsPlayerIndex > 18)
        {
            soundEffectsPlayerIndex = 5;
        }
    }

    public void StopAllSounds()
    {
        // Unlike the other methods, this also collects sources on the child objects; entries 4 to
        // 18 of that combined array are stopped, so songs 0–3 keep playing.
        AudioSource[] currentPlayers = transform.GetComponentsInChildren<AudioSource>();

        for (int i = 4; i < NumberOfSources; i++)
        {
            currentPlayers[i].Stop();
        }
    }


    public void StopAllSongs()
    {
        AudioSource[] musicList = transform.GetComponents<AudioSource>();

        // Only the first four sources on this object are stopped; they are the songs.
        for (int i = 0; i < 4; i++)
        {
            musicList[i].Stop();
        }
    }

    public void Mute(bool value)
    {
        // AudioListener.volume is global, so this mutes or restores every sound in the game, not
        // only this manager's.
        if (value == true)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }
    }

    /// <summary>
    /// index picks an AudioSource on the second child, and PlayCharacterJumpSound does the same on
    /// the first child; neither method checks the range.
    /// </summary>
    public void PlayCharacterDeathSound(int index)
    {
        characterDeathSounds.GetComponents<AudioSource>()[index].PlayOneShot(characterDeathSounds.GetComponents<AudioSource>()[index].clip);
    }
    public void PlayCharacterJumpSound(int index)
    {
        characterJumpSounds.GetComponents<AudioSource>()[index].PlayOneShot(characterJumpSounds.GetComponents<AudioSource>()[index].clip);
    }

}
