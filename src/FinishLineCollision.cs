using UnityEngine;

public class FinishLineCollision : MonoBehaviour {

	public bool levelFinished;

	[SerializeField] // A list containing our achievement ID's so we can check if we need to unlock anything
	private string[] _allAchievements = new string[10];

	// Use this for initialization
	void Start () {
		levelFinished = false;
		_allAchievements = new string[]
		{"YOUR_ACHIEVEMENT_ID_01","YOUR_ACHIEVEMENT_ID_02",
			"YOUR_ACHIEVEMENT_ID_03","YOUR_ACHIEVEMENT_ID_04",
			"YOUR_ACHIEVEMENT_ID_05","YOUR_ACHIEVEMENT_ID_06",
			"YOUR_ACHIEVEMENT_ID_07","YOUR_ACHIEVEMENT_ID_08",
			"YOUR_ACHIEVEMENT_ID_09","YOUR_ACHIEVEMENT_ID_10"};
	}

	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter2D(Collider2D other){
		if (!levelFinished) {
			// Exact type match: only the player's CircleCollider2D counts, so the player's other
			// colliders never finish the level.
			if((other.tag == "Player") && (other.GetType() == typeof(CircleCollider2D))){
				AllowAchievementToBeUnlocked();
				GameObject.Find ("Main").GetComponent <Main>().EndGame (true);
				levelFinished = true;
			}

		}
	}

	private void AllowAchievementToBeUnlocked(){
		for (int i = 0; i < _allAchievements.Length; i++) {
			// Scene "level" + i maps to the i-th ID, so level0 uses the first entry and only
			// level0 to level9 can match.
			if (Application.loadedLevelName == "level" + i)
				PlayerPrefs.SetInt (_allAchievements[i],1);
		}
	}

}
