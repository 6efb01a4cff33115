using UnityEngine;




public class AchievementManager : MonoBehaviour
{
	private string[] _allAchievements = new string[10];

	// Use this for initialization
	void Start()
	{
		// The body is empty, so this condition has no effect.
		if(PlayerPrefs.GetInt("ConnectedToPlay") == 1 && GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED){
		}
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
